using UnityEngine;

public class CenterPositioning : MonoBehaviour {
    private float z;
	// Use this for initialization
	void Start () {
	    // Depth from the camera is fixed at start as this object's z plus 17.
	    z = transform.position.z+17;
        
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, z ));
		
	}
}
