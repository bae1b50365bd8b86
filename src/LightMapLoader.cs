using UnityEngine;

public class LightMapLoader : MonoBehaviour {
	public int mapNumber;
    
    
    
    //Ease percentage
    //Increasing will ease the transitions between sets
   public float percentage;  
    
    
    //locals
    public Texture2D map1;
    public Texture2D map2;
    
    bool load =true;
    WWW www;
	
	// Use this for initialization
	void Start () {
        
        



	}
	
	// Update is called once per frame
	void Update () {
		
		// The texture is requested once, on the first frame; load is cleared once the request is
		// done and the texture set.
		if(load)
		{
			LoadLightmaps();
		}
			
	}
	
	void LoadLightmaps()
	{
		string dirName = Application.dataPath;
		
		// With mapNumber 3 the path ends in Scenes/<level>/Day/Mapset0/LightmapFar-3.exr. Only the
		// Day, Mapset0 folder is read.
		string filename = dirName + "/Scenes/" + Application.loadedLevelName + "/Day/Mapset0/LightmapFar-" + mapNumber + ".exr";

		if (www == null) www = new WWW("file://" + filename);
		if (!www.isDone) return;
		
		renderer.material.SetTexture("_LightMap",www.texture);
		
		
		
		load = false;
	}
}
