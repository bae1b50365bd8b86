using UnityEngine;

public class MountainMover : MonoBehaviour {


	// Use this for initialization
	void Start () {
        
	}

    public float speed;
	
	// Update is called once per frame
	void Update () {

        // Moves and turns at the same speed value, one in units and one in degrees per second,
        // both about the local Y axis.
        transform.Translate(new Vector3(0f, speed * Time.deltaTime, 0f));
        transform.Rotate(new Vector3(0f, speed * Time.deltaTime,  0f));
	}
}
