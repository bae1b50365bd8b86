/*
 * Draws guide lines around the Statue on the same object while that statue is active. On the first
 * active frame it plays a particle effect and fixes a target direction opposite the camera's
 * horizontal offset. Every active frame after that, it redraws an ellipse and a line toward the
 * camera. When the statue goes inactive, Clear runs once and collapses the lines. The init flag
 * makes setup and teardown each happen once per activation.
 */
using UnityEngine;

public class StatueRing : MonoBehaviour {
	
	private Vector3 intialCamPos;
	private Vector3 cameraPos;
	private Vector3 target;
	public ParticleSystem goToTarget; 
	
	
	public float lineToCamLength;
	public float TargetLength;
	
	public int segments;
	public float xradius;
	public float zradius;
		
	private LineRenderer circle;
	private bool active;
	private bool init;
	public LineRenderer lineToCam;
	public LineRenderer lineToTarget;
	
	Statue attachedStatue;
	
	// Use this for initialization
	void Start () 
	{
		attachedStatue = gameObject.GetComponent<Statue>();
		circle = gameObject.GetComponent<LineRenderer>();
		
		// One extra point lets the last point repeat the first and close the ellipse, with
		// positions local to the object.
		circle.SetVertexCount(segments + 1);
		circle.useWorldSpace = false;
			
		lineToCam.SetVertexCount(2);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(attachedStatue.IsActive)
		{
			active = true;
		}
		else
		{
			active = false;
		}
		
		if(active)
		{
			if(!init)
			{
				goToTarget.Play();
				
				// get intial camera position
				intialCamPos = Camera.mainCamera.transform.position - transform.position;
			
				init = true;
				
				// take intial camera position, and flip x and z direction
				target.x = -intialCamPos.x;
				target.z = -intialCamPos.z;
				target.y = 120.0f;
				
				target.Normalize();
				
				lineToTarget.SetPosition(0,transform.position);
				lineToTarget.SetPosition(1,transform.position+target*TargetLength);
			}
			
			// Keeps the emitter at the target point every frame, so it follows the statue if the
			// statue moves.
			goToTarget.transform.position = transform.position + target*TargetLength;
			
			
			Draw();
		}		
		else
		{
			if(init)
			{
				Clear();
			}
			init = false;
		}
	}
	
	void Clear()
	{		
		
		goToTarget.Stop();		
		goToTarget.Clear();
		
		// Moving every point to the origin hides the lines while the renderers stay enabled.
		lineToTarget.SetPosition(0,new Vector3(0,0,0));
		lineToTarget.SetPosition(1,new Vector3(0,0,0));
		lineToCam.SetPosition(0,new Vector3(0,0,0));
		lineToCam.SetPosition(1,new Vector3(0,0,0));
		for(int i =0; i < segments + 1; i ++)
		{
			circle.SetPosition(i,new Vector3(0,0,0));
		}
		
	}
	
	void Draw()
	{
		float x;
		
		float y=0.0f;
		float z;
		
		// Starts at 20 degrees and steps by 360 / segments, so the last point returns to where the
		// first point is. For example, 36 segments step 10 degrees.
		float angle = 20;
			
		for (int i = 0; i < (segments + 1); i++)
		{
			
			x = 	Mathf.Sin (Mathf.Deg2Rad * angle) * xradius;
			z = 	Mathf.Cos (Mathf.Deg2Rad * angle) * zradius;
		
			
			circle.SetPosition(i,new Vector3(x,y,z));
			
			angle += (360.0f / segments);
		}
		
		// Aims 5 units below the camera, and the length is capped. A camera 50 units away with
		// lineToCamLength 20 gets a 20-unit line.
		Vector3 directionToDraw = (Camera.mainCamera.transform.position - new Vector3(0,5.0f,0)) - transform.position;
		
		float distance = directionToDraw.magnitude;
		directionToDraw.Normalize();
		directionToDraw *= Mathf.Clamp(distance,0,lineToCamLength);
		
		lineToCam.SetPosition(0,transform.position);
		lineToCam.SetPosition(1,transform.position + directionToDraw);
		
	}
}
