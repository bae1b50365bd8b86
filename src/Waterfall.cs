/*
 * Runs the rain-driven water state machine through Off, Piddle, Puddle and Waterfall. States
 * advance while the Clouds singleton reports rain and the rain session grows long, and they step
 * back once rain has been off long enough. On each state change it calls the puddle or waterfall
 * methods of every top waterfall found at Awake. Keys 1 to 4 force a state directly.
 */
using UnityEngine;
using System.Collections.Generic;

public enum FlowState { Off, Piddle, Puddle, Waterfall };
public class Waterfall : MonoBehaviour 
{
    #region Public Variables
    /// <summary>
    /// Instance points to whichever Waterfall ran Awake last.
    /// </summary>
    public static Waterfall Instance { get; private set; }

    public float SessionSecondsToPuddle = 30;
    public float SessionSecondsToWaterFall = 45;

    public float LastSecondsToPuddle = 120;
    public float LastSecondsToPiddle = 60;
    #endregion

    #region Private Variables
    private FlowState prevState;
    private FlowState State; 
    private List<Water> waterfalls;
    private FlowState prevHeldState;
    #endregion

    #region Unity Methods
    // Initialize the Script.
    void Awake()
    {
        Instance = this;
        waterfalls = new List<Water>();
        foreach (Water w in (FindObjectsOfType(typeof(Water)) as Water[]))
        {
            // Only top waterfalls are kept; the segments below them are reached through each one's
            // nextWaterFalls list.
            if (w.TopWaterfall) waterfalls.Add(w);
        }
    }

	// Update every number of frames.
	public void Update () 
    {
        switch (State)
        {
            case FlowState.Off:
                {
                    // Off is left only for Piddle. No case in this switch returns to Off; only key
                    // 1 does.
                    if (Clouds.Instance.RainOn) State = FlowState.Piddle;
                    break;
                }
            case FlowState.Piddle:
                {
                    if (Clouds.Instance.RainOn)
                    {
                        // With the defaults, rain that has lasted past 30 s moves Piddle to
                        // Puddle, and past 45 s moves Puddle to Waterfall.
                        if (Clouds.Instance.RainSession > SessionSecondsToPuddle) State = FlowState.Puddle;
                    }
                    
                    break;
                }
            case FlowState.Puddle:
                {
                    if (Clouds.Instance.RainOn)
                    {
                        if (Clouds.Instance.RainSession > SessionSecondsToWaterFall) State = FlowState.Waterfall;
                    }
                    else
                    {
                        // How long the puddle lingers depends on the stage before it: 60 s after
                        // Piddle, or 60 + 120 = 180 s after Waterfall. Then it drains back to Piddle.
                        if (prevHeldState == FlowState.Piddle)
                        {
                            if (Clouds.Instance.RainLast > LastSecondsToPiddle) State = FlowState.Piddle;
                        }
                        else if (prevHeldState == FlowState.Waterfall)
                        {
                            if (Clouds.Instance.RainLast > LastSecondsToPiddle + LastSecondsToPuddle) State = FlowState.Piddle;
                        }
                    }
                    
                    break;
                }
            case FlowState.Waterfall:
                {
                    if (!Clouds.Instance.RainOn)
                    {
                        // Waterfall falls back to Puddle once rain has been off for longer than
                        // LastSecondsToPuddle, which is 120 s by default.
                        if (Clouds.Instance.RainLast > LastSecondsToPuddle) State = FlowState.Puddle;
                    }
                    break;
                }
            default:
                break;
        }

        if (Input.GetKeyDown(KeyCode.Alpha1)) State = FlowState.Off;
        if (Input.GetKeyDown(KeyCode.Alpha2)) State = FlowState.Piddle;
        if (Input.GetKeyDown(KeyCode.Alpha3)) State = FlowState.Puddle;
        if (Input.GetKeyDown(KeyCode.Alpha4)) State = FlowState.Waterfall;
        if (prevState != State)
        {
            // prevHeldState records the state just left, and that decides how long the Puddle
            // stage waits before draining.
            prevHeldState = prevState;
            switch (State)
            {
                case FlowState.Off:
                    break;
                case FlowState.Piddle:
                    {
                        // Only the step from Puddle to Piddle drains the puddle. Entering Piddle
                        // from Off, or by key from Waterfall, calls nothing.
                        if (prevState == FlowState.Puddle) 
                        { 
                            foreach (Water w in waterfalls) 
                            { 
                                w.DeactivatePuddle(); 
                            } 
                        }
                        break;
                    }
                case FlowState.Puddle:
                    {
                        // Coming from Waterfall, only the child segments exit and the top segments
                        // keep flowing. Coming from Piddle, the top segments start their fade-in.
                        // A jump from Off by key calls nothing.
                        if (prevState == FlowState.Waterfall) 
                        { 
                            foreach (Water w in waterfalls) 
                            { 
                                w.DeactivateWaterfall(); 
                            } 
                        }
                        else if (prevState == FlowState.Piddle) 
                        { 
                            foreach (Water w in waterfalls) 
                            { 
                                w.ActivatePuddle(); 
                            } 
                        }
                        break;
                    }
                case FlowState.Waterfall:
                    {
                        // Waterfall starts the child segments under each top waterfall, whatever
                        // the previous state was.
                        foreach (Water w in waterfalls) { w.ActivateWaterfall(); }
                        break;
                    }
                default:
                    break;
            }
        }

        

        // prevState is updated every frame, so the change block above runs only once per
        // transition.
        prevState = State;
	}
    #endregion
}
