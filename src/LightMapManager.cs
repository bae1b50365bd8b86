/*
 * Picks two lightmap stages, a blend between them, and the fog, ambient and light shaft colours
 * from the position read from StatueTest.Trans. Awake loads every Texture2D under Lightmaps/ plus
 * the level name into maps and precomputes distance bounds. Enter records a reference position,
 * and Effect derives timeOfDayDot from the horizontal direction change and eases percent toward
 * 0..100 from distance. Update turns both values into the map indices and render settings.
 */
using UnityEngine;

public class LightMapManager : IEffect 
{
	private Transform myTransform;

	public float intensity;
	
	public float minDist;
	public float maxDist;
	private float minDistSqr;
	private float maxDistSqr;
	private float maxVal;
	
	/// <summary>
	/// maps is read in blocks of numberOfMaps per stage, at index stage * numberOfMaps + the
	/// object's map number.
	/// </summary>
	public int numberOfMaps;
	public int numberOfSets;
	
	public Texture2D[] maps;
	
	public Color[] ambientColor;
	public Color[] fogColor;
	
	public float percent;
	public float transSpeed = 2;
	
	public float lightShaftMaxA;
	public Color lightShaftColor;
	public Material lightShaftMat;
	
	/// <summary>
	/// Starting at 1 gives full weight to fogColor[2] and a shaft alpha of 0 until Effect first
	/// runs.
	/// </summary>
	private float timeOfDayDot = 1;
	
	private float lerpPercent;
	public float adjustedPercent;
	
	public float percentBetween;
	public Vector2 currentMaps;
	bool loadMaps = true;
	
	Vector3 activationPosition;
	
	private void Start()
	{
		UpdateMaps();
	}
	
	private void Update()
	{
		
		
		// Maps percent 0..100 onto map indices, reversed. With numberOfSets 2 there are 6 maps:
		// percent 40 gives 0.6*6-1 = 2.6, so maps 2 and 3 with blend 0.6. Between -1 and 0 the floor
		// gives x -1 and y 0; x is clamped to 0 below, so both are map 0 with a blend within 0..1.
		adjustedPercent = ((100-percent)/100) * (numberOfSets*3) - 1;
		
		percentBetween = adjustedPercent - Mathf.Floor(adjustedPercent);
		
		currentMaps.x = Mathf.Floor(adjustedPercent);
		
		currentMaps.y = currentMaps.x + 1;
		
		// At the top end, y is held at the last stage and the blend is fixed at 0.9. For example,
		// with numberOfSets 2 and percent 0, adjustedPercent is 5 and y would be 6, so y becomes
		// 5.
		if(currentMaps.y > (numberOfSets*3) - 1)
		{
			percentBetween = 0.9f;
			currentMaps.y= (numberOfSets*3) - 1;
		}
			
		
		if(currentMaps.x < 0)
		{
			currentMaps.x = 0;
		}
		
		Color lsc = lightShaftColor;
		
		// Once the position has passed perpendicular to the reference (dot 0 or below), colours
		// move toward index 1, and shaft alpha falls to a third of lightShaftMaxA at dot -1.
		// Otherwise they move toward index 2, and alpha reaches 0 at dot 1. fogColor and
		// ambientColor need at least three entries.
		if(timeOfDayDot <= 0)
		{
			lsc.a = Mathf.Lerp(lightShaftMaxA,lightShaftMaxA/3,-timeOfDayDot);
			lightShaftMat.SetColor("_TintColor",lsc);
			
			RenderSettings.fogColor = Vector4.Lerp(fogColor[0],fogColor[1],-timeOfDayDot);
			RenderSettings.ambientLight = Vector4.Lerp(ambientColor[0],ambientColor[1],-timeOfDayDot);
		}
		else
		{
			lsc.a = Mathf.Lerp(lightShaftMaxA,0,timeOfDayDot);
			lightShaftMat.SetColor("_TintColor",lsc);
			
			RenderSettings.fogColor = Vector4.Lerp(fogColor[0],fogColor[2],timeOfDayDot);
			RenderSettings.ambientLight = Vector4.Lerp(ambientColor[0],ambientColor[2],timeOfDayDot);
		}
		
		// percent is public, so this keeps it in 0..100 for the next frame.
		percent = Mathf.Clamp(percent,0,100);
	}
	
	private void UpdateMaps()
	{
	}
	
	private void Awake()
	{
		loadMaps = false;
		
		string lightmapsPath = "Lightmaps/" + Application.loadedLevelName;
		// The order that LoadAll returns sets each texture's index in maps.
		Object[] textures = Resources.LoadAll(lightmapsPath,typeof(Texture2D));
		
		var mapsList = new System.Collections.Generic.List<Texture2D>();
		
		for(int i = 0; i < textures.Length; i++)
			mapsList.Add( (Texture2D)textures[i] );
		
		maps = mapsList.ToArray();
		
		minDistSqr = minDist*minDist;
		maxDistSqr = maxDist*maxDist;
		maxVal = maxDistSqr - minDistSqr;
		
		myTransform = transform;
	}
	
	public override void Enter(){ activationPosition = StatueTest.Trans.position; }
	
	public override void Exit(){}
	
	public override void Effect()
	{
		Vector3 c1 = StatueTest.Trans.position - myTransform.position;
		c1.y = 0;
		Vector3 c2 = activationPosition - myTransform.position;
		c2.y = 0;
		
		timeOfDayDot = Vector3.Dot(c1.normalized,c2.normalized);
		
		// Unlike the direction test, this distance includes height.
		float sqrDist = Vector3.SqrMagnitude(StatueTest.Trans.position - myTransform.position);
		
		sqrDist = Mathf.Clamp(sqrDist,minDistSqr,maxDistSqr) - minDistSqr;
		
		// With minDist 10 and maxDist 50, a distance of 30 gives 800 / 2400 * 100 = 33.3.
		lerpPercent = (sqrDist / maxVal)*100;
		lerpPercent = Mathf.Clamp(lerpPercent,0,100);
		
		
		percent = Mathf.Lerp(percent,lerpPercent,Time.deltaTime*transSpeed);
	}
	
	public float getIntensity()
	{
		// Scales percent to 0..1.
		return percent/100;
	}
	
	public float getPercentage()
	{
		return percent;
	}
	
	public float getTimeOfDay()
	{
		// Ranges from 1, the reference direction, to -1, the opposite side.
		return timeOfDayDot;
	}
}
