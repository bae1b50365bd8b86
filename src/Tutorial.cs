/*
 * Runs an on-screen tutorial as a chain of coroutines. Start looks up scene objects by name, waits
 * beginningWait seconds and starts the chain. Each step shows its screen through TextureTransition
 * and waits for a player action: finding, approaching, tapping or walking around the statue. It
 * then plays the completion sound and starts the next step, so the steps nest inside one another.
 * stateOfTutorial and previousStateOfTutorial record the current step and the step that called
 * TutorialTap, which chooses where Tap continues. The last step destroys this object.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {
	
	public int closeDistance;
	public int outDistance;
	public int findDistance;
	public int beginningWait;
	public int strength;
	public int cloudsLife;
	public float endOpacity;
	public float timeToFade;
	public float waitForSeconds;
	public float reiteration;
    
	public Texture[] PositiveFeedback;
	public Texture[] TutorialScreens;
	public GameObject[] TutorialClouds;
	
	public GUITexture tutorialObject;
	private GameObject TutorialStatue;
	private GameObject player;
	private GameObject CloudStatue;
	private Plane[] planes;
	private Statue statueScript;
	private TutorialState stateOfTutorial;
	private TutorialState previousStateOfTutorial;
	private LandmassesMover landMassMover;
	private AudioSource completionSound;
	private Vector3 activationPosition;
	private Vegetation vegetationScript;
	private Dust dustScript;
	
	/// <summary>
	/// Cosine limit for TutorialRotate. A dot product below -0.9 means the camera has moved more
	/// than about 154 degrees around the statue from the recorded activation spot.
	/// </summary>
	private float dotThreshold = -0.9f;
	
	/// <summary>
	/// Each value is used as an index into TutorialScreens, so that array needs one texture per
	/// value, 15 in all, in this order.
	/// </summary>
	private enum TutorialState
	{
		LookAtMarker,
		Find,
		Close, CloseInformation,
		Tap, TapInformation,
		Out, OutInformation,
		Rotate, RotateInformation,
		PleasuredOne,
		PleasureAll,
		MakeItRain,
		GrowPlantLife,
		Dust
	}
	
	IEnumerator Start()
	{
		// These objects are looked up once here, and every step below depends on the fields being
		// set.
		TutorialStatue = GameObject.Find("TutorialPigStatue");
		player = GameObject.Find("ARCamera");
		statueScript = TutorialStatue.GetComponent<Statue>();
		landMassMover = GameObject.Find("TutorialPigStatue_Location").GetComponent<LandmassesMover>();
		completionSound = GameObject.Find("CompletionSound").GetComponent<AudioSource>();
		CloudStatue = GameObject.Find("CloudPigStatue");
		vegetationScript = GameObject.Find("VegEvolution").GetComponent<Vegetation>();
		dustScript = GameObject.Find("DustContainer").GetComponent<Dust>();
		
		yield return new WaitForSeconds(beginningWait);
		// Waits for the whole nested chain, since each step yields on the next one.
		yield return StartCoroutine("TutorialLoop");
		print("Done with tutorial!");
		// Destroys only the GUITexture component, not the GameObject that holds it.
		Destroy(tutorialObject);
	}
	
	IEnumerator TutorialLoop()
	{
		Debug.Log("Tutorial Loop");
		yield return StartCoroutine("LookAtMarker");
		yield break;
	}
	
	IEnumerator LookAtMarker()
	{
		Debug.Log("Put on Table and Look at Marker");
		previousStateOfTutorial = stateOfTutorial;
		stateOfTutorial = TutorialState.LookAtMarker;
		// Fades the screen in and then back out; each call also holds and pauses as
		// TextureTransition sets.
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
		yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));

		yield return StartCoroutine("TutorialFind");

		yield break;
	}
	
	IEnumerator TutorialClose()
	{
		float distance = float.MaxValue;
		previousStateOfTutorial = stateOfTutorial;
		stateOfTutorial = TutorialState.Close;
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
		// Polls every frame until the AR camera is within closeDistance of the statue.
		while (distance > closeDistance)
		{
			distance = Vector3.Distance(player.transform.position, TutorialStatue.transform.position);
			yield return null;
		}
		
		this.playTutorialSound();

		yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));

		// Reaches TutorialTap with previous state Close, which sends Tap on to TutorialOut after
		// its information screens.
		yield return StartCoroutine("TutorialTap");
		
		yield break;
	}
	
	IEnumerator TutorialOut()
	{
		bool outEnough = false;
		float distance = float.MaxValue;
		previousStateOfTutorial = stateOfTutorial;
		stateOfTutorial = TutorialState.Out;
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
		while (!outEnough)
		{
			distance = Vector3.Distance(player.transform.position, TutorialStatue.transform.position);
			// Checked every frame. If the statue has gone inactive, the player is sent back
			// through TutorialTap first.
			if (distance >= outDistance)
			{
				outEnough = true;
			}
			
			// check for tap
			if (!statueScript.IsActive)
			{
				// With previous state Out, TutorialTap starts a new TutorialOut, so this loop
				// resumes only after that nested run finishes.
				yield return StartCoroutine("TutorialTap");
			}
			
			yield return null;
		}
		
		this.playTutorialSound();

		yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, TutorialState.OutInformation));
		yield return StartCoroutine(TextureTransition(0.0f, timeToFade, TutorialState.OutInformation));

		yield return StartCoroutine("TutorialRotate");
		
		yield break;
	}

	IEnumerator TutorialRotate()
	{
		bool completeRotation = false;
		bool rotated = false;
		
		previousStateOfTutorial = stateOfTutorial;
		stateOfTutorial = TutorialState.Rotate;		
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
		while (!completeRotation)
		{
			
			if(!statueScript.IsActive)
			{
				yield return StartCoroutine("TutorialTap");
			}
			
			
			// Both vectors are flattened onto the horizontal plane around the statue, so only
			// walking around it counts, not changes in height.
			Vector3 fromCamVector = StatueTest.Trans.position - TutorialStatue.transform.position;
			fromCamVector.y = 0.0f;
			Vector3 fromActivationVector = activationPosition - TutorialStatue.transform.position;
			fromActivationVector.y = 0.0f;
			float dot = Vector3.Dot(fromCamVector.normalized, fromActivationVector.normalized);
			// Passing the threshold sets rotated and resets the reference to the camera's current
			// spot.
			if (dot < dotThreshold)
			{
				rotated = true;
				activationPosition = StatueTest.Trans.position;
			}
			
			// Finishes only when the statue is active and the player has walked round. The
			// reference spot starts as the one TutorialTap recorded.
			if(statueScript.IsActive && rotated)
			{
				completeRotation = true;
			}
			
			else if (statueScript.IsActive && !rotated)
			{
			}
						
			yield return null;
		}
		
		this.playTutorialSound();

			yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));
			yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, TutorialState.RotateInformation));
			yield return StartCoroutine(TextureTransition(0.0f, timeToFade, TutorialState.RotateInformation));

		yield return StartCoroutine("MoveClouds");
		
		yield break;
	}
	
	IEnumerator TutorialTap()
	{
		bool done = false;
		
		previousStateOfTutorial = stateOfTutorial;
		stateOfTutorial = TutorialState.Tap;		
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
		while (!done)
		{			
			if (statueScript.IsActive)
			{
				done = true;
				// Records where the camera stood at activation; TutorialRotate measures the walk
				// around the statue from this point.
				activationPosition = StatueTest.Trans.position;
			}
			
			yield return null;
		}
	
		// The next step depends on which step called this one. From Close, it shows the tap and
		// close information screens and moves on to TutorialOut. From Out or Rotate, it starts a
		// fresh run of that step. Any other caller only logs.
		switch (previousStateOfTutorial)
		{		
			case TutorialState.Close:
				this.playTutorialSound();

				yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));
				yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, TutorialState.TapInformation));
				yield return StartCoroutine(TextureTransition(0.0f, timeToFade, TutorialState.TapInformation));
				yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, TutorialState.CloseInformation));
				yield return StartCoroutine(TextureTransition(0.0f, timeToFade, TutorialState.CloseInformation));

				yield return StartCoroutine("TutorialOut");
				break;
			
			case TutorialState.Out:
				this.playTutorialSound();

				yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));

				yield return StartCoroutine("TutorialOut");
				break;
			
			case TutorialState.Rotate:
				this.playTutorialSound();

				yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));

				yield return StartCoroutine("TutorialRotate");
				break;
			
			default:
				Debug.Log("Default");
				break;
		}
		yield break;
	}
	
	IEnumerator TutorialFind()
	{
		
		stateOfTutorial = TutorialState.Find;
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
		while (!TutorialStatue.GetComponent<Statue>().IsVisible)
		{
			yield return null;
		}
		
		this.playTutorialSound();

		yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));

		yield return StartCoroutine("TutorialClose");

		yield break;
	}
	
	IEnumerator MoveClouds()
	{
		float cloudsTimer = 0;
		bool cloudsGone = false;

		// The statue is turned off before the clouds are pushed.
		TutorialStatue.GetComponent<Statue>().Deactivate();
		
		previousStateOfTutorial = stateOfTutorial;
		stateOfTutorial = TutorialState.PleasuredOne;
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
		yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));
		
		foreach (GameObject body in TutorialClouds)
		{
			// Apply strength
			Rigidbody rigid = body.GetComponent<Rigidbody>();
			// Pushes each cloud along the camera's forward direction, scaled by strength.
			rigid.AddForce(StatueTest.Trans.forward*strength);
		}
		
		landMassMover.setReadyToMove(true);
			
		while(!cloudsGone)
		{
			// Counts seconds. Once cloudsLife seconds have passed, every tutorial cloud is
			// destroyed and the loop ends.
			cloudsTimer += Time.deltaTime;
			if(cloudsTimer >= cloudsLife)
			{
				foreach (GameObject body in TutorialClouds)
				{
					Destroy(body);
				}
				cloudsGone = true;
			}
			yield return null;
		}

		previousStateOfTutorial = stateOfTutorial;
		stateOfTutorial = TutorialState.PleasureAll;
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
		yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));
		Destroy(landMassMover.gameObject);

		yield return StartCoroutine("TutorialMakeItRain");
	}
	
	IEnumerator TutorialMakeItRain()
	{
		Clouds cloudScript = CloudStatue.GetComponent<Clouds>();
		float rainTimer = 0;

		previousStateOfTutorial = stateOfTutorial;
		stateOfTutorial = TutorialState.MakeItRain;
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
		yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));
		
		// Polls until rain starts, and shows the prompt again after every reiteration seconds of
		// waiting. Time spent in the repeated fade is not added to the timer, because the fade
		// runs inside the yield.
		while(!cloudScript.isRainActive())
		{
			Debug.Log("Rain is not active");
			rainTimer += Time.deltaTime;
			if(rainTimer >= reiteration)
			{
				rainTimer = 0.0f;
				yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
				yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));	
			}
			yield return null;
		}

		yield return StartCoroutine("TutorialMakePlantLife");
	}
	
	IEnumerator TutorialMakePlantLife()
	{
		Clouds cloudScript = CloudStatue.GetComponent<Clouds>();
		GameObject[] shrubs = vegetationScript.getShrubObjects();
		// Only the first shrub is watched, and the step ends once its idle animation is playing.
		GameObject shrub = shrubs[0]; 

		float plantTimer = 0;

		previousStateOfTutorial = stateOfTutorial;
		stateOfTutorial = TutorialState.GrowPlantLife;
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
		yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));
		
		while(!shrub.animation.IsPlaying("idle"))
		{
			Debug.Log("Idle is not playing");
			plantTimer += Time.deltaTime;
			if(plantTimer >= reiteration)
			{
				plantTimer = 0.0f;
				yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
				yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));	
			}
			yield return null;
		}
		yield return StartCoroutine("TutorialCreateDust");
	}
	
	IEnumerator TutorialCreateDust()
	{
		GameObject[] dusts = dustScript.getDustArray();
		// Only the first dust object is watched, and the tutorial ends once its particle system
		// plays.
		GameObject dust = dusts[0];
		ParticleSystem dustParticle = dust.GetComponent<ParticleSystem>();
		
		float dustTimer = 0;
		
		previousStateOfTutorial = stateOfTutorial;
		stateOfTutorial = TutorialState.Dust;
		yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
		yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));
		
		while(!dustParticle.isPlaying)
		{
			Debug.Log("Dust is not playing");
			dustTimer += Time.deltaTime;
			if(dustTimer >= reiteration)
			{
				dustTimer = 0.0f;
				yield return StartCoroutine(TextureTransition(endOpacity, timeToFade, stateOfTutorial));
				yield return StartCoroutine(TextureTransition(0.0f, timeToFade, stateOfTutorial));	
			}
			yield return null;
		}
		// Destroying this object removes the tutorial component itself.
		Destroy(this.gameObject);
		yield return null;
	}
	
	IEnumerator TextureTransition(float aValue, float aTime, TutorialState state)
	{
		// The enum value of the state selects the screen texture.
		tutorialObject.texture = TutorialScreens[(int)state];
        // The fade starts from whatever alpha is showing now, so chained fades do not jump.
        float alpha = tutorialObject.color.a;
        // t runs to 2 while Lerp clamps at 1, so the fade completes in aTime seconds and the final
        // alpha holds for another aTime. The waitForSeconds pause follows. With aTime 1 and
        // waitForSeconds 2, one call lasts about 4 seconds.
        for (float t = 0.0f; t <= 2.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            tutorialObject.color = newColor;
			yield return null;
        }
		
		yield return new WaitForSeconds(this.waitForSeconds);
		yield break;
	}
	
	private void playTutorialSound()
	{
		completionSound.Play();
	}
	
	
}
