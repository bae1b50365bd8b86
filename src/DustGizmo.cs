using UnityEngine;

public class DustGizmo : MonoBehaviour {

	/// <summary>
	/// Shown only when selected: a green 12-unit line along up, and blue forward and red right
	/// lines of length 2.
	/// </summary>
	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawLine(transform.position - transform.up * 6, transform.position + transform.up * 6);
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(transform.position,transform.position + transform.forward * 2);
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position,transform.position + transform.right * 2);
	}
}
