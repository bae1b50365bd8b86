/*
 * Each frame, passes this object's material the main camera position, the unit direction and
 * distance from the camera to the object named WaterfallPigStatue, a cut radius of 15 and a clip
 * flag of 1.
 */
using UnityEngine;

public class BayzrLazr : MonoBehaviour {
	
	public Material shader;
	public GameObject activeStatue;
	
	// Use this for initialization
	void Start () {
		
		activeStatue = GameObject.Find("WaterfallPigStatue");
		// renderer.material gives this renderer its own material instance, so the values set in
		// Update reach only this object.
		shader = this.renderer.material;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		shader.SetVector("_CamPos",Camera.mainCamera.transform.position);
		shader.SetVector("_CamToStatueVec",(activeStatue.transform.position - Camera.mainCamera.transform.position).normalized );
		shader.SetFloat("_CamToStatueDistance",(activeStatue.transform.position - Camera.mainCamera.transform.position).magnitude );
		shader.SetFloat("_CutRadius",(15));
		shader.SetFloat("_DoClip",1);
		
		
	}
}
