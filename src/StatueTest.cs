/*
 * Handles taps or clicks that select statues. Awake publishes the instance and its transform for
 * the static accessors, and Start collects every loaded Statue. A press raycasts from the main
 * camera up to singDistance on the mask. Hitting a statue toggles it and deactivates every other
 * statue, while a miss deactivates them all.
 */
using UnityEngine;

public class StatueTest : MonoBehaviour
{
	public static StatueTest instance;
	public GameObject completionSound;
	private AudioSource completionSource;
	
	private Camera ARCam;
	public LayerMask mask;
	private Transform myTransform;
	private Statue activeStatue;
	private Statue[] allStatues;
	public float singDistance = 500;
	
	public static Transform Trans
	{
		get { return instance.myTransform; }
	}

	public static float SingDist
	{
		get { return instance.singDistance; }
	}
	
	public Statue ActiveStatue
	{
		get { return activeStatue; }
	}
	
	void Awake()
	{
		instance = this;
		myTransform = transform;
	}
	
	void Start()
	{
		// FindObjectsOfTypeAll also returns inactive objects, so statues that are disabled at
		// start are included.
		allStatues = Resources.FindObjectsOfTypeAll(typeof(Statue)) as Statue[];
		completionSource = completionSound.GetComponent<AudioSource>();
		ARCam = GameObject.Find("ARCamera").GetComponent<Camera>();
	}
	
	void Update()
	{
		if ((Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = new Ray();
			if (Input.touches.Length > 0)
			{
				ray = Camera.mainCamera.ScreenPointToRay(Input.touches[0].position);
			}
			// Checked after touch, so the mouse position wins when both happen in the same frame.
			if (Input.GetMouseButtonDown(0))
			{
				ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			}
			if (Physics.Raycast(ray, out hit, singDistance, mask))
			{
				foreach (Statue statue in allStatues)
				{
					if (hit.collider == statue.myCollider)
					{
						if (statue.IsActive)
						{
							statue.Deactivate();
							activeStatue = null;
						}
						else
						{
							statue.Activate();
							activeStatue = statue;
							// The sound plays only on activation, not when a tap turns a statue
							// off.
							completionSource.Play();
						}					
					}
					
					else
					{
						statue.Deactivate();
					}
				}
			}
			else
			{
				foreach (Statue statue in allStatues)
				{
					statue.Deactivate();
					activeStatue = null;
				}
			}
		}
	}
}
