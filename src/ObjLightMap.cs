using UnityEngine;

/// <summary>
/// Holds a lightmap number set in the Inspector.
/// </summary>
public class ObjLightMap : MonoBehaviour {


	public float lightMapNumber;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
