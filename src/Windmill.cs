/*
 * Spins this object around its Z axis every frame, at a rate scaled by the wind statue's
 * normalized strength while that is positive, and at a fixed idle rate otherwise.
 */
using UnityEngine;

public class Windmill : MonoBehaviour {

    public float windSpeed = 300;
    public float idleSpeed = 30;
    Transform myTransform;
    Wind windScript;
    public GameObject windPig;
    
	void Start () 
    {
        myTransform = transform;
        windScript = windPig.GetComponent<Wind>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        float currentStrength = windScript.getStrength();
        if (currentStrength > 0)
        {
            // With the default windSpeed of 300, a strength of 0.5 turns 150 degrees per second;
            // at zero the rate falls back to idleSpeed, which is 30 by default.
            myTransform.Rotate(0f, 0f, currentStrength * Time.deltaTime * windSpeed);
        }
        else
        {
            myTransform.Rotate(0, 0, idleSpeed * Time.deltaTime);
        }
	}
}
