using UnityEngine;

public class Dust : IEffect
{
    public GameObject windPig, lightPig, cloudPig;
	
	int currentNum;
    
    private Wind windScript;
    private LightMapManager lightScript;
    private Clouds cloudsScript;
    
    private float percent;
    public float transSpeed = 2;
    
	
	private float lerpPercent;
    
	GameObject[] dustClouds;
	
	private void Awake()
	{
		// Start runs after every Awake, so the array is filled before the cleanup below.
		dustClouds = GameObject.FindGameObjectsWithTag("Dust");
	}
	
	private void Start()
	{
		windScript = windPig.GetComponent<Wind>();
        lightScript = lightPig.GetComponent<LightMapManager>();
        cloudsScript = cloudPig.GetComponent<Clouds>();
		//turn off dust now in case it turned on in a previous session in editor mode		
			for (int i = dustClouds.Length - 1; i >= 0; i--)
			{
				ParticleSystem ps = dustClouds[i].GetComponent<ParticleSystem>();
				ps.Stop();
				// its possible that some particles remain running after
				// .Stop() has been called. To ensure nothing is visible when
				// we disable them we call Clear() which makes sure to remove
				// all active particles.
				ps.Clear();
			
			}
		
		//randomize
		int swapIndex = 0;
		// Shuffles the order so a different set of dust clouds starts first each session.
		for (int i = dustClouds.Length - 1; i >= 0; i--)
		{
			// Random.Range with ints excludes i, so the swap partner is always below i. When i is
			// 0 it returns 0.
			swapIndex = Random.Range(0,i);
			
			GameObject t = dustClouds[swapIndex];
			dustClouds[swapIndex] = dustClouds[i];
			dustClouds[i] = t; 
		}
	}
	
	public override void Enter()
	{
		
	}

	public override void Exit()
	{
		
	}

	public override void Effect()
	{
		
		
	}
	
	private void Update()
	{
		
		// With wind 0.8, intensity 0.6 and cloud density 0.2 the result is 1.2/2 = 0.6. A negative
		// result leaves currentNum at 0.
		lerpPercent = (windScript.getStrength() + lightScript.getIntensity() - cloudsScript.getDensity() )/2;
		
        
		percent = Mathf.Lerp(percent,lerpPercent,Time.deltaTime*transSpeed);
       
        
        currentNum = (int)(dustClouds.Length * percent);
        for (int i = dustClouds.Length - 1; i >= 0; i--)
		{
			// Rain stops every dust cloud, whatever the density.
			if(i < currentNum && !(cloudsScript.isRainActive()))
				
				dustClouds[i].GetComponent<ParticleSystem>().Play();
            	
			else
				dustClouds[i].GetComponent<ParticleSystem>().Stop();
		}
	}
	
	public float getDensity()
	{
		return percent;
	}
	
	public GameObject[] getDustArray()
	{
		return dustClouds;
	}
}
