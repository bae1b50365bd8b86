/*
 * Spins this object around its Y axis every frame, at a rate scaled by the wind statue's
 * normalized strength while that is positive, and at a fixed idle rate otherwise.
 */
using UnityEngine;

public class BrokenWindmill : MonoBehaviour
{
    public float windSpeed;
    public float idleSpeed;
    Transform myTransform;
    Wind windScript;
    public GameObject windPig;

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        windScript = windPig.GetComponent<Wind>();
    }

    // Update is called once per frame
    void Update()
    {
        float currentStrength = windScript.getStrength();

        if (currentStrength > 0)
        {
            // The spin rate is strength times windSpeed in degrees per second, so a strength of
            // 0.5 with windSpeed 100 gives 50.
            myTransform.Rotate(0, currentStrength * Time.deltaTime * windSpeed, 0f);
        }
        else
        {
            myTransform.Rotate(0, idleSpeed * Time.deltaTime, 0);
        }
    }
}
