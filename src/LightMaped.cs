using UnityEngine;

public class LightMaped : MonoBehaviour {

	public int mapNumber;
	public LightMapManager manager;
	public Material shader;
	public GameObject activeStatue;
	
	public Vector2 mapNums;
	StatueTest statueScript;
	
	// Use this for initialization
	void Start () {
	
		// The baked lightmap index of this renderer picks its texture within each stage.
		mapNumber = renderer.lightmapIndex;
		shader = renderer.materials[0];	
		// The shader is loaded by name and must sit under a Resources folder.
		shader.shader = Resources.Load("DiffuseLightMapBlendingCut") as Shader;
		// All map data comes from the LightMapManager on the object named TutorialPigStatue.
		manager = GameObject.Find("TutorialPigStatue").GetComponent<LightMapManager>();
	}
	
	// Update is called once per frame
	void Update () {
		// With no active statue, activeStatue is null and clipping is switched off below.
		if(StatueTest.instance.ActiveStatue)
			activeStatue = StatueTest.instance.ActiveStatue.gameObject;	
		else
			activeStatue = null;
		
	
				mapNums.x = (int)manager.currentMaps.x * manager.numberOfMaps + mapNumber;
				mapNums.y = (int)manager.currentMaps.y * manager.numberOfMaps + mapNumber;
			
			// With 4 maps per stage, stages 2 and 3 and mapNumber 1 give indices 9 and 13.
			// _BlendVal mixes the two, and mapNums holds the same indices.
			shader.SetTexture("_LightMap",manager.maps[((int)manager.currentMaps.x)*manager.numberOfMaps+mapNumber]);
			shader.SetTexture("_LightMap2",manager.maps[((int)manager.currentMaps.y)*manager.numberOfMaps+mapNumber]);
			shader.SetFloat("_BlendVal",manager.percentBetween);
			shader.SetFloat("_Intensity",manager.intensity);
		
		
		
		//if there is a statue fade out the lighting relative to the player as well as the distance of the players point of camera from the light
		
		if(activeStatue != null)
		{
			
			Debug.DrawRay( Camera.mainCamera.transform.position, (activeStatue.transform.position - Camera.mainCamera.transform.position) );
			shader.SetVector("_CamPos",Camera.mainCamera.transform.position);
			shader.SetVector("_CamToStatueVec",(activeStatue.transform.position - Camera.mainCamera.transform.position).normalized );
			shader.SetFloat("_CamToStatueDistance",(activeStatue.transform.position - Camera.mainCamera.transform.position).magnitude );
			shader.SetFloat("_CutRadius",(15));
			shader.SetFloat("_DoClip",1);
		}
		else
			shader.SetFloat("_DoClip",0);
		
		
		
	}
}
