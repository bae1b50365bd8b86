/*
 * Animates one waterfall segment through a cycle of fading in, flowing, fading out and stopped,
 * writing two shader parameters every frame. ChangeState resets min and max on entry. Update
 * counts min down during Enter and max down during Exit, and when a value reaches zero it moves to
 * the next state and, for segments that are not top waterfalls, passes Enter or Exit on to the
 * segments in nextWaterFalls. The sound objects tagged for waterfalls are shared by all segments:
 * a flowing segment starts them, and a stopped segment halts them only when no segment is flowing.
 */
using UnityEngine;
using System.Collections.Generic;

public enum WaterfallState {Enter, Flowing, Exit, Stopped};
public class Water : MonoBehaviour 
{
    /// <summary>
    /// distSqr is recomputed every frame, so inspector changes to distToActivate take effect; a
    /// distance of 10 gives 100.
    /// </summary>
    public float distSqr { get; private set; }

    #region Public Variables
    [HideInInspector]
    public WaterfallState State = WaterfallState.Stopped;
    public bool TopWaterfall = true;
    public float distToActivate = 10f;
    // The next waterfalls in the chain right below this waterfall. 
    public List<Water> nextWaterFalls;
    // Color of the Waterfall.
    public Color color = new Color(0f, 0.49803922f, 0.6711111f, 0.77254903f);
    #endregion

    #region Private Variables
    private float min = 1f;
    private float max = 1f;
    public float speed = 1f;
    // The Unity Material.
    private Material mat;
    private GameObject[] waterSoundEffects;
    private Water[] waters;
    #endregion

    
    #region Unity Methods
	// Initialize the Script.
	void Awake () 
    {
        mat = renderer.material;
        distSqr = distToActivate * distToActivate;
        waterSoundEffects = GameObject.FindGameObjectsWithTag("WaterFallSoundEffect");
        // waters lists every Water in the scene as of Awake and is used to check whether any
        // segment is still flowing.
        waters = FindObjectsOfType(typeof(Water)) as Water[];
	}
	
	// Update every number of frames.
	void Update () 
    {
        distSqr = distToActivate * distToActivate;
        switch (State)
        {
            case WaterfallState.Enter:
                {
                    // min falls by one unit per second from the 1 set by ChangeState, so the
                    // fade-in lasts about one second.
                    min = Mathf.Clamp(min - Time.deltaTime, 0, 1f);
                    if (min <= 0) 
                    {
                        ChangeState(WaterfallState.Flowing);
                        // Top waterfalls do not pass the change down from here; their child
                        // segments are started and stopped through ActivateWaterfall and
                        // DeactivateWaterfall.
                        if (!TopWaterfall)
                        {
                            foreach (Water w in nextWaterFalls)
                            {
                                if (w != null) w.ChangeState(WaterfallState.Enter);
                            }
                        }
                    }
                    break;
                }
            case WaterfallState.Flowing:
                {
                    // The tagged sound array must not be empty, since its first source is read
                    // here and in the Stopped case.
                    if (!waterSoundEffects[0].GetComponent<AudioSource>().isPlaying)
                    {
                        for (int i = 0; i < waterSoundEffects.Length; i++)
                        {
                            waterSoundEffects[i].GetComponent<AudioSource>().Play();
                        }
                    }
                    
                    break;
                }
            case WaterfallState.Exit:
                {
                    max = Mathf.Clamp(max - Time.deltaTime, 0, 1f);
                    if (max <= 0)
                    {
                        ChangeState(WaterfallState.Stopped);
                        if (!TopWaterfall)
                        {
                           foreach (Water w in nextWaterFalls)
                           {
                               if (w != null) w.ChangeState(WaterfallState.Exit);
                           }
                        }
                    }
                    break;
                }
            case WaterfallState.Stopped:
                {
                    // The sounds are shared, so they stop only once no water flows.
                    if (waterSoundEffects[0].GetComponent<AudioSource>().isPlaying &&
                        !System.Array.Exists(waters, w => w.State == WaterfallState.Flowing))
                    {
                        for (int i = 0; i < waterSoundEffects.Length; i++)
                        {
                            waterSoundEffects[i].GetComponent<AudioSource>().Stop();
                        }
                    }
                    break;
                }
            default:
                break;
        }

        UpdateShader();
	}
    #endregion
    
    #region Private Methods
    // Updates the material to account for Water variables.
    private void UpdateShader()
    {
        // Wrapping the offset back to zero once y reaches 1 keeps the texture offset between 0 and
        // 1.
        if (mat.mainTextureOffset.y >= 1)
        {
            mat.mainTextureOffset = Vector2.zero;
        }

        mat.color = color;
        mat.SetFloat("_Min", min);
        mat.SetFloat("_Max", max);
    }
    #endregion

	#region Public Methods
    /// <summary>
    /// ActivateWaterfall leaves this segment's own state alone and only sends Enter to the segments
    /// below it, whereas ActivatePuddle changes this segment's state.
    /// </summary>
    public void ActivateWaterfall ()
    {
        foreach (Water w in nextWaterFalls)
        {
            if (w != null) w.ChangeState(WaterfallState.Enter);
        }
    }

    public void ActivatePuddle()
    {
        ChangeState(WaterfallState.Enter);
    }

    public void DeactivateWaterfall()
    {
        foreach (Water w in nextWaterFalls)
        {
            if (w != null) w.ChangeState(WaterfallState.Exit);
        }
    }

    public void DeactivatePuddle()
    {
        ChangeState(WaterfallState.Exit);
    }

    public void ChangeState(WaterfallState newState)
    {
        // Requesting the current state is ignored, so a segment already in Enter keeps its fade
        // progress instead of restarting it.
        if (newState == State) return;
        switch (newState)
        {
            case WaterfallState.Enter:
                min = 1;
                max = 1;
                break;
            case WaterfallState.Flowing:
                break;
            case WaterfallState.Exit:
                // Exit sets min to 0, the value Enter leaves it at, and restarts max at 1 for its
                // one-second countdown.
                min = 0;
                max = 1;
                break;
            case WaterfallState.Stopped:
                break;
            default:
                break;
        }
        State = newState;
    }
    #endregion
}
