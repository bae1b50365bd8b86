/*
 * Draws an editor marker for the selected object: a white unit cube at its position, plus 2-unit
 * lines along its local up (green), forward (blue) and right (red).
 */
using UnityEngine;

public class VegGizmo : MonoBehaviour 
{	
	void Start () 
	{
	
	}
		
	void Update () 
	{
	
	}
	
	void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawCube(transform.position, new Vector3(1, 1, 1));
		 
		// Green Line
		Gizmos.color = Color.green;
		Gizmos.DrawLine(transform.position, transform.position + transform.up*2);
		
		// Blue Line
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(transform.position, transform.position + transform.forward*2);
		
		// Red Line
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, transform.position + transform.right*2);
	}
	
}
