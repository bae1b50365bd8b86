using UnityEngine;

public class SwirlyParticles : MonoBehaviour {
	
	public float rotSpeed;
	public Vector3 rotAxis;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Spins in place about rotAxis in local space, scaled by frame time.
		transform.RotateAroundLocal(rotAxis,rotSpeed*Time.deltaTime);
		
	}
}
