/*
 * Sets the intensity of every light in lights from the squared distance between StatueTest.Trans
 * and this object. Setting LightColor also pushes the colour to each light.
 */
using UnityEngine;

public class LightModifier : IEffect
{

	
	private Transform myTransform;
	
	public float minIntensity;
	public float maxIntensity;
	private float maxIntensityVal;
	
	public float minDist;
	public float maxDist;
	private float minDistSqr;
	private float maxDistSqr;
	private float maxVal;
	
	private float intensity;
	
	public Light[] lights;
	
	private Color color;
	
	public Color LightColor
	{
		get{return color;}
		set
		{
			color = value;
			foreach(Light light in lights)
			{
				light.color = color;
			}
		}
	}
	
	
	
	private void Awake()
	{
		minDistSqr = minDist*minDist;
		maxDistSqr = maxDist*maxDist;
		
		maxVal = maxDistSqr - minDistSqr;
		
		maxIntensityVal = maxIntensity - minIntensity;
		myTransform = transform;
	}
	
	public override void Enter()
	{
		
	}

	public override void Exit()
	{
		
	}

	public override void Effect()
	{
		float sqrDist = Vector3.SqrMagnitude(StatueTest.Trans.position - myTransform.position);
		sqrDist = Mathf.Clamp( sqrDist,minDistSqr,maxDistSqr) - minDistSqr;
		
		// Scales linearly in squared distance, not distance. With minIntensity 1 and maxIntensity
		// 3, a percent of 0.5 gives intensity 2.
		float percent = sqrDist/maxVal;
		
		intensity = minIntensity + maxIntensityVal*percent;
		
		foreach(Light light in lights)
		{
			print(sqrDist);
			light.intensity = intensity;
		}
	}
	
	public float getIntensity()
	{
		// Divides by maxIntensity, not by the range, so the result spans minIntensity/maxIntensity
		// up to 1.
		return intensity/maxIntensity;
	}
}
