using UnityEngine;

/// <summary>
/// Pushes every rigidbody along the statue's facing, with strength scaled by distance.
/// </summary>
public class Wind : IEffect {

    public float transSpeed = 2f;
    public float minStrength = 20f;
    public float maxStrength = 35f;
    public float minDist = 5f;
    public float maxDist = 40f;
    public float MaxDirectionalVelocity = 25;
    private float strengthMod;

    private float maxVal;
    private float minDistSqr;
    private float maxDistSqr;

    private Vector3 currentVelocity;
    private float strength;
    private float lerpStrength;

    private Transform myTransform;
    private Vector3 clampVector;


    public float Strength
    {
        get
        {
            return strength;
        }
    }

    void Awake()
    {
        minDistSqr = minDist * minDist;
        maxDistSqr = maxDist * maxDist;
        // Length of the squared-distance range; defaults give 1600 - 25 = 1575.
        maxVal = maxDistSqr - minDistSqr;
        strengthMod = maxStrength-minStrength;
        myTransform = transform;
    }

    public override void Enter()
    {
        
    }

    public override void Exit()
    {
        
    }

    public override void Effect()
    {
        //Calculate distance between statue and windmill.
        float mag = Vector3.SqrMagnitude(StatueTest.Trans.position - myTransform.position);
        mag = Mathf.Clamp(mag, minDistSqr, maxDistSqr);
        // Moves the clamped distance so it starts at 0; at 20 units, 400 - 25 = 375, percent about
        // 0.24, target strength about 22.4.
        mag = mag - minDistSqr;

        //Get the percentage of the distance from min to max.
        float percent = mag / maxVal;

        //Scale the calculated percentage to the strengthMod.
        lerpStrength = minStrength + (strengthMod * percent);

        //Lerp our wind strength to the new strength;
        strength = Mathf.Lerp(strength, lerpStrength, Time.deltaTime * transSpeed);

        //Get an array of all objects in the scene that has a rigidbody.
        Rigidbody[] rigidbodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];


        // Scans the whole scene every frame, and the force is applied before the velocity clamp.
        foreach (Rigidbody rig in rigidbodies)
        {
            //Add force in the direction that the statue is facing.
            rig.AddForce(StatueTest.Trans.forward * strength);

            // Grab the current velocity.
            clampVector = rig.velocity;

            // Clamp the directional velocity so that it doesn't really fast from one direction.
            clampVector.x = Mathf.Clamp(clampVector.x, -MaxDirectionalVelocity, MaxDirectionalVelocity);
            // Each axis is clamped separately, so diagonal speed can still reach about 1.73 times
            // the limit.
            clampVector.y = Mathf.Clamp(clampVector.y, -MaxDirectionalVelocity, MaxDirectionalVelocity);
            clampVector.z = Mathf.Clamp(clampVector.z, -MaxDirectionalVelocity, MaxDirectionalVelocity);

            // Set new velocity.
            rig.velocity = clampVector;

            //Get new velocity.
            currentVelocity = rig.velocity;
        }
    }

    //Returns a value between 0 and 1 where 1 is the max strength, and 0 is no wind.
    public float getStrength()
    {
        // Starts at 0 and approaches at most 1 as strength eases toward its target.
        return strength / maxStrength;
    }

    public Vector3 getVelocity()
    {
        return currentVelocity;
    }
}
