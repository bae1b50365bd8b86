using UnityEngine;

public class DayNightCycle : MonoBehaviour {
	
	
	
	//public sets
   

    //**Update BEFORE play!** 
    //How many sets of LightMaps separated into folders
   public int numOfLightMaps;
   public string overallFolder;
    
    //Ease percentage
    //Increasing will ease the transitions between sets
   public float percentage;  
    
    
    //locals
    private enum mapSets  {Day,Dusk,Night };

    public Texture2D map1;
    public Texture2D map2;
    
    
	// Use this for initialization
	void Start () {
        
        



	}
	
	// Update is called once per frame
	void Update () {
		
	
	}
    
    
    void SwapLightMaps(int stage)
    {
        
        
    }
    
    
    
    
    
    
}
