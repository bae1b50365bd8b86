/*
 * Controls one bird statue. Each frame it decides whether the AR camera is aiming at it, mirrors
 * its active state into four day and night music sources, runs its attached effects while active,
 * and turns toward a target or back to its starting pose. Activation goes through IsActive, whose
 * setter calls Enter or Exit on every IEffect component, but only when the value actually changes.
 * Start must run before Update, since it finds the fire particles, the light manager and the
 * camera by name.
 */
using UnityEngine;

public class Statue : MonoBehaviour {

    //Public Variables
    public enum StatueType
    {
        LIGHT_STATUE, 
        WIND_STATUE, 
        WATERFALL_STATUE,
        TUTORIAL_STATUE,
        NOT_A_STATUE
    };
    public StatueType type = StatueType.NOT_A_STATUE;
    public GameObject halo;

	public float RotationSpeed = 2.0f;
    public float FadeInRate = 1.0f;
    public float FadeOutRate = 2.0f;
    public float targetingPrecision = 0.98f;
    public float maxSound;
    public LayerMask mask;
    public Collider myCollider;

    public bool IsActive { 
        get {
            return isActive;
        }
        private set {
            // Setting the value it already has fires no Enter or Exit, so the false assigned in
            // Start calls nothing because isActive already defaults to false.
            if (isActive != value) {
                if (value) {
                    foreach (IEffect e in effects) {
                        e.Enter();
                    }
                } else {
                    foreach (IEffect e in effects) {
                        e.Exit();
                    }
                }
            }
            isActive = value;
        } 
    }
    public bool IsVisible { get { return isVisible; } }
    public bool Singing { get; private set; }

    public AudioSource onDayMusic;
    public AudioSource offDayMusic;
    public AudioSource onNightMusic;
    public AudioSource offNightMusic;

    //Private Variables
    private Material haloMat;
    private Color col;
    private Transform myTransform;
    private GameObject ARCam;
    private bool isActive;
    private bool isVisible;
    private Animation anim;
    private Quaternion originalRotation;

    public bool isDay;

    private LightMapManager lightMapManager;
    private ParticleSystem fire;
    IEffect[] effects;

	// Use this for initialization
	void Start () {
        IsActive = false;
        Singing = false;
        effects = GetComponents<IEffect>();
        fire = transform.FindChild("Fire").GetComponent<ParticleSystem>();
        fire.Stop();
        fire.Clear();
        myTransform = transform;
        originalRotation = myTransform.rotation;
        anim = GetComponentInChildren<Animation>();
        lightMapManager = GameObject.Find("TutorialPigStatue").GetComponent<LightMapManager>();
        ARCam = GameObject.Find("ARCamera");
    }
    
    /// <summary>
    /// Activate and Deactivate also start and stop this object's own AudioSource, while the
    /// LeftShift toggle in Update changes only IsActive.
    /// </summary>
    public void Activate() {
        IsActive = true;
        audio.Play();
    }

    public void Deactivate() {
        IsActive = false;
        audio.Stop();
    }

    void Update () 
    {
        Quaternion lookingRotation;
        //Calculate if the Statue is close enough to be sensed.
        Quaternion currentRotation = myTransform.rotation;
        Vector3 camPos = ARCam.transform.position;
        Vector3 camDir = ARCam.transform.forward;
        Vector3 statueDir = (transform.position - camPos).normalized;
        RaycastHit info;
        float rayLength = 500;
        // The dot product of two unit vectors is the cosine of the angle between them, so 0.98
        // accepts about 11 degrees off the camera's forward axis. The raycast then checks whether
        // the first thing on mask along that line is this statue's collider.
        if (Vector3.Dot(camDir, statueDir) > targetingPrecision)
        {
            Physics.Raycast(camPos, statueDir, out info, rayLength, mask);
            // A missed ray leaves info.collider null, so the statue counts as not visible.
            isVisible = info.collider == myCollider;
        }
        else
        {
            isVisible = false;
        }

        if (Input.GetKeyDown(KeyCode.LeftShift)) {
            IsActive = !IsActive;
        }

        // A time of day of 0 or more counts as day, the same split MusicManager uses for its
        // crickets.
        if (lightMapManager.getTimeOfDay() >= 0) 
        {
            isDay = true;
        }
        else
        {
            isDay = false;
        }

        
        // The current period's pair follows activation; the other period's pair is muted.
        if (isDay) 
        {
            onDayMusic.mute = !IsActive;
            offDayMusic.mute = IsActive;
            onNightMusic.mute = offNightMusic.mute = true;
        } 
        else 
        {
            onNightMusic.mute = !IsActive;
            offNightMusic.mute = IsActive;
            onDayMusic.mute = offDayMusic.mute = true;
        }
        

        //Special Effects for active states.
        if (IsActive) {
            if (isDay)
            {
                onDayMusic.priority = 255;
                offDayMusic.priority = 0;
            }
            else
            {
                onNightMusic.priority = 255;
                offNightMusic.priority = 0;
            }
            fire.Play();
            foreach (IEffect e in effects) {
                e.Effect();
            }
        } else {
            if (isDay)
            {
                onDayMusic.priority = 0;
                offDayMusic.priority = 255;
            }
            else
            {
                onNightMusic.priority = 0;
                offNightMusic.priority = 255;
            }
            fire.Stop();
            fire.Clear();
        }

        //Calculate beak and rotation
        if (isVisible || isActive) {
            anim.CrossFade("beak_open");
            // Volume rises only while the statue is visible and below maxSound; otherwise it fades
            // at FadeOutRate, even when the statue is only active. For example, FadeInRate 1 takes
            // a silent source to 0.5 in half a second.
            if (isVisible && audio.volume < maxSound) {
                audio.volume += FadeInRate * Time.deltaTime;
            } else {
                audio.volume -= FadeOutRate * Time.deltaTime;
            }
            // LookAt snaps the transform here only to read the target rotation; the rotation is
            // restored below before easing.
            myTransform.LookAt(StatueTest.Trans);
            lookingRotation = myTransform.rotation;
        } else {
            anim.CrossFade("beak_close");
            audio.volume -= FadeOutRate * Time.deltaTime;
            lookingRotation = originalRotation;
        }

        //Apply calculated rotation.
        myTransform.rotation = currentRotation;
        // Slerp with deltaTime times RotationSpeed covers a fraction of the remaining angle each
        // frame, so the turn slows as it nears lookingRotation.
        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, lookingRotation, Time.deltaTime * RotationSpeed);
    }
}
