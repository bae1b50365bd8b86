/*
 * Drives three Ribbon meshes from the game's light, cloud and wind readings. Start builds all
 * three with the shared shape settings and publishes this instance. Each Update then serves one
 * ribbon in turn, setting its length from its source and calling Animate.
 */
using UnityEngine;

public class RibbonController : MonoBehaviour
{
	public Ribbon cloudRibbon;
	public Ribbon windRibbon;
	public Ribbon lightRibbon;
	
	public GameObject LightStatue;
	public GameObject WindStatue; 
	public GameObject CloudStatue;
	
	public float lightDial;
	public float windDial;
	public float cloudDial;
	
	
	public int ribbonSegments = 20;
	public float ribbonRadius = 135.0f;
	public float ribbonWidth = 10.0f;
	public float ribbonHeight = 10.0f;
	public float bulgeHeight = 50.0f;
	public float bulgeWidth = 0.25f;
	
	public float fanOutSpeed = 0.75f;
	public float bounceIntensity = 5.0f;
	public float bounceFrequency = 5.0f;
	
	
	/// <summary>
	/// Assigned in Start, so Instance returns null before then.
	/// </summary>
	private static RibbonController me;
	public static RibbonController Instance
	{
		get
		{return me;}
	}
	
	private int whoseTurn;
	
	void Start()
	{	
		me = this;
		cloudRibbon.Create(ribbonSegments,ribbonRadius,ribbonWidth, ribbonHeight, bulgeHeight, bulgeWidth);
		windRibbon.Create(ribbonSegments,ribbonRadius,ribbonWidth, ribbonHeight, bulgeHeight, bulgeWidth);
		lightRibbon.Create(ribbonSegments,ribbonRadius,ribbonWidth, ribbonHeight, bulgeHeight, bulgeWidth);
		whoseTurn = 0;
	}
	
	void Update()
	{
		// Incremented before the switch, so the first frame serves the cloud ribbon. Each ribbon
		// is animated only every third frame with that single frame's deltaTime, so it fans out at
		// roughly a third of fanOutSpeed per second.
		whoseTurn++;
		
		switch(whoseTurn % 3)
		
		{
		case 0: 
			// The reading divided by 100 becomes the length fraction, where 1 means a 120 degree
			// arc. The cloud value below is passed on without scaling.
			lightRibbon.RibbonLength = LightStatue.GetComponent<LightMapManager>().percent/100.0f;
			lightRibbon.Animate(Time.deltaTime, fanOutSpeed, bounceIntensity, bounceFrequency);
			break;
			
		case 1: 
			cloudRibbon.RibbonLength = Clouds.Instance.Percent;
			cloudRibbon.Animate(Time.deltaTime, fanOutSpeed, bounceIntensity, bounceFrequency);
			break;
			
		case 2: 
			windRibbon.RibbonLength = WindStatue.GetComponent<Wind>().Strength/100.0f;
			windRibbon.Animate(Time.deltaTime, fanOutSpeed, bounceIntensity, bounceFrequency);
			break;
		
		default: Debug.LogError("U RAPPIN AWFUL"); break;
		
		}
	}
}
