/*
 * Each frame, orbits every child around this object about the world Y axis at rotSpeed degrees per
 * second and pulses each child's _TintColor alpha.
 */
using UnityEngine;

public class SunBeams : MonoBehaviour {
	
	public float radius;
	
	public float rotSpeed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		int count = transform.GetChildCount();
		
		for(int i = 0; i < count; i++)
		{
			Transform child = transform.GetChild(i);
			
			child.RotateAround(transform.position,new Vector3(0,1,0),rotSpeed*Time.deltaTime);
			
			Color tintColor = child.gameObject.renderer.material.GetColor("_TintColor");
			
			
			
			// Child i uses Time.time/(i+1), so child 0 repeats about every 6.3 seconds and child 1
			// about every 12.6 seconds. Alpha swings between -5 and 5.
			tintColor.a = 5*Mathf.Sin(Time.time/(i+1));
			child.gameObject.renderer.material.SetColor("_TintColor", tintColor);
		}
		
		
	}
}
