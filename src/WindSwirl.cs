using UnityEngine;

public class WindSwirl : MonoBehaviour {
	
	public int numObjs;
	public GameObject windObj;
	private GameObject[] windObjects;
	
	// Use this for initialization
	void Start () 
	{
		// The array holds only empty slots; no objects are created here.
		windObjects = new GameObject[numObjs];
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
