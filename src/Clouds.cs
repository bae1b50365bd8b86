/*
 * Sets how many cloud objects are active, and whether it rains, from the position read from
 * StatueTest.Trans. Awake precomputes squared distance bounds and collects the tagged rain
 * objects, and Enter records a starting position. Effect enables a share of the clouds that grows
 * with horizontal distance and flips rain on or off when the position swings to the opposite side
 * of this object. ToggleRain starts or stops the sounds and particles, while Update lets keys 1
 * and 2 force rain and advances the timers and wetness.
 */
using UnityEngine;

public class Clouds : IEffect
{
	/// <summary>
	/// Assigned in Awake, so it is null until an instance has woken.
	/// </summary>
	public static Clouds Instance {get; private set;}
	
	/// <summary>
	/// Lower indices are switched on first as the cloud share grows.
	/// </summary>
	public GameObject[] clouds;
    private GameObject[] rainSplatter;
    /// <summary>
    /// Public, but Awake replaces it with every object tagged RainSheet.
    /// </summary>
    public GameObject[] rainSheet;
	
	
	public float minDist;
	public float maxDist;
	private float minDistSqr;
	private float maxDistSqr;
	/// <summary>
	/// Width of the squared distance range used to scale to 0..1: minDist 10 and maxDist 50 give
	/// 100..2500 and maxVal 2400.
	/// </summary>
	private float maxVal;

	int currentNum;
	int lastNum;
	
	Transform myTransform;
	
    public bool RainOn = false;
	
    public float maxRainAlpha = 0.45f;
    
    
    Vector3 activationPosition;
    
    public float RainSession = 0;
	public float RainAmount = 0;
    public float RainLast = 0;
    
    public float Wetness = 0;
    /// <summary>
    /// Wetness rises by one per second of rain and falls by one per second without, and it is held
    /// within 0..20.
    /// </summary>
    private float maxWetness = 20;
    
    public GameObject WindStatue;
    
    
    private float percent;
    
    /// <summary>
    /// A dot product below -0.95 means the two directions are more than about 162 degrees apart.
    /// </summary>
    public float dotThreshold = -0.95f;
    public float transSpeed = 2;
    
    public float Percent
    {
        get { return percent; }
    }
    
	private float lerpPercent;
 	private Vector3 clampVector;
	
    public AudioSource thunder;
    
    private GameObject[] rainSounds;
    
	private void Awake()
	{
		Instance = this;
		minDistSqr = minDist*minDist;
		maxDistSqr = maxDist*maxDist;
		maxVal = maxDistSqr - minDistSqr;
		myTransform = transform;
        rainSplatter = GameObject.FindGameObjectsWithTag("RainSplater");
        rainSheet = GameObject.FindGameObjectsWithTag("RainSheet");
        rainSounds = GameObject.FindGameObjectsWithTag("RainSoundEffect");
	}
	
	public override void Enter()
	{
        activationPosition = StatueTest.Trans.position;
	}
	
	public override void Exit()
	{
		
	}
	
	public void Update()
	{
		// The keys set rain directly and leave activationPosition and both timers as they are.
		if(Input.GetKeyDown("1"))
		{
            RainOn = true;
            ToggleRain(RainOn);


		}
		
		if(Input.GetKeyDown("2"))
		{
            RainOn = false;
            ToggleRain(RainOn);
		}
		
		if(RainOn)
		{
			// RainSession counts time while raining and RainLast counts time while dry. Only a
			// flip in Effect resets them.
			RainSession += Time.deltaTime;
			Wetness += Time.deltaTime;
		}
		else
		{
			RainLast += Time.deltaTime;
			Wetness -= Time.deltaTime;
		}
		
		Wetness = Mathf.Clamp(Wetness, 0, maxWetness);
	}
	
	public override void Effect()
	{
		
		Vector3 c1 = StatueTest.Trans.position - myTransform.position;
		// Height is dropped so that only horizontal directions and distance are compared.
		c1.y = 0;
		Vector3 c2 = activationPosition - myTransform.position;
		c2.y = 0;
		
	
		
		float dotAngle = Vector3.Dot(c1.normalized,c2.normalized);
	
		
		// Rain flips when the position has swung to the far side of this object. Taking the new
		// position as the reference means a second flip needs another half turn.
		if(dotAngle < dotThreshold)
		{
			RainOn = !RainOn;
			ToggleRain(RainOn);
			
            activationPosition = StatueTest.Trans.position;
			RainSession = 0;
			RainLast = 0;
		}
		
		
		float sqrDist = Vector3.SqrMagnitude(c1);
		
		// With minDist 10 and maxDist 50, a distance of 30 gives 900 - 100 = 800, and 800 / 2400 =
		// 0.33.
		sqrDist = Mathf.Clamp( sqrDist,minDistSqr,maxDistSqr) - minDistSqr;
		
		lerpPercent = sqrDist / maxVal;
        
		
		// percent eases toward the target rather than jumping to it. At 60 frames per second and
		// transSpeed 2, each frame closes 1/30 of the gap.
		percent = Mathf.Lerp(percent,lerpPercent,Time.deltaTime*transSpeed);
        
        
		// Truncates: with 10 clouds and percent 0.37, indices 0 to 2 are active.
		currentNum = (int)(clouds.Length * percent );
		
    
        RainAmount = 0;
		for (int i = clouds.Length - 1; i >= 0; i--)
		{
			if(i < currentNum)
			{
				clouds[i].gameObject.SetActiveRecursively(true);
		
				// A moving cloud has each velocity axis held within -25..25. Every cloud object
				// needs a rigidbody here.
				if(clouds[i].gameObject.rigidbody.velocity != Vector3.zero)
				{
					clampVector = clouds[i].gameObject.rigidbody.velocity;
					clampVector.x = Mathf.Clamp(clampVector.x,-25,25);
					clampVector.y = Mathf.Clamp(clampVector.y,-25,25);
					clampVector.z = Mathf.Clamp(clampVector.z,-25,25);
					
					clouds[i].gameObject.rigidbody.velocity = clampVector;
					
				}
			}
			else
				clouds[i].gameObject.SetActiveRecursively(false);
			
		}
		
      

        // Sheet alpha drifts toward maxRainAlpha while raining and toward 0 otherwise, one Lerp
        // step per frame.
        if(RainOn)
        {
            for (int i = 0; i < rainSheet.Length; i++)
            {
                Color sheetColor = rainSheet[i].renderer.material.color;
                
                sheetColor.a = Mathf.Lerp(sheetColor.a, maxRainAlpha, Time.deltaTime);
                rainSheet[i].renderer.material.color = sheetColor;
            }
        }
        else
        {
            for (int i = 0; i < rainSheet.Length; i++)
            {
                Color sheetColor = rainSheet[i].renderer.material.color;
				
				sheetColor.a = Mathf.Lerp(sheetColor.a, 0, Time.deltaTime);
				rainSheet[i].renderer.material.color = sheetColor;
				
			}
        }
    }
	
    /// <summary>
    /// Thunder plays only when rain starts. Each tagged object needs an AudioSource or a
    /// ParticleSystem.
    /// </summary>
    private void ToggleRain(bool on)
    {
    	if(on == true)
        {
            thunder.Play();
		   
           
            for (int i = 0; i < rainSounds.Length; i++)
            {
                rainSounds[i].GetComponent<AudioSource>().Play();

            }
                

            for (int i = 0; i < rainSplatter.Length; i++)
            {
                ParticleSystem ps = rainSplatter[i].GetComponent<ParticleSystem>();
                ps.Play();
            }
        }
        else
        {
            for (int i = 0; i < rainSounds.Length; i++)
            {
                rainSounds[i].GetComponent<AudioSource>().Stop();

            }
            
            
            for (int i = 0; i < rainSplatter.Length; i++)
            {
                ParticleSystem ps = rainSplatter[i].GetComponent<ParticleSystem>();
                ps.Stop();
            }
        }
    }
    
    public bool isRainActive()
    {
        return RainOn;
    }
    
    /// <summary>
    /// Returns the eased cloud share in 0..1.
    /// </summary>
    public float getDensity()
    {
        return percent;
    }
}
