/*
 * Each frame, gives the Cloud child's material this object's position in the main camera's local
 * axes, and keeps the object near worldCenter by moving it across once its horizontal distance
 * grows too far.
 */
using UnityEngine;

public class CloudShadow : MonoBehaviour {
	public Transform worldCenter;
	/// <summary>
	/// Compared with a squared distance, so a limit of 100 units is entered as 10000.
	/// </summary>
	public float wrapDistanceSquared;
	
	private bool jumped;
	
	private Transform myTransform;
	private Transform cameraTransform;
	
	public ParticleSystem rain;

	private Material mat;
	
	
	private void Awake()
	{
		myTransform = transform;
		cameraTransform = Camera.main.transform;
		mat = myTransform.FindChild("Cloud").renderer.material;
	}
	
	private void Update()
	{
		Vector3 centerPoint = cameraTransform.InverseTransformDirection(myTransform.position - cameraTransform.position);
		mat.SetVector("_CenterPoint", centerPoint);
		
		Vector3 dif = (worldCenter.position - myTransform.position);
		dif.y = 0;
		float dist = dif.sqrMagnitude;
		
		if(dist > wrapDistanceSquared && !jumped)
		{
			// Adding twice the offset mirrors the position through worldCenter on the ground
			// plane: 30 units east becomes 30 units west. The jumped flag stops a jump on two
			// frames in a row.
			myTransform.position += dif * 2;
			jumped = true;
		}
		else
			jumped = false;
	}
}
