/*
 * Makes a one-time scene change once another script calls setReadyToMove(true). It moves the
 * tutorial statue, its blocker and its collider to a marker's position, destroys the tutorial
 * shelf and deactivates every object in blockTurnOff. The objects are looked up by name in Start,
 * so they must exist in the scene by then.
 */
using UnityEngine;

public class LandmassesMover : MonoBehaviour {

    private bool readyToMove;

    public bool isReadyToMove()
    {
        return readyToMove;
    }

    public void setReadyToMove(bool state)
    {
        readyToMove = state;
    }

    private bool done;

    Transform statue;
    Transform statueBlocker;
    Transform statueCollider;
    Transform moveToLocation;
    GameObject tutorialShelf;

    public GameObject[] blockTurnOff;

	// Use this for initialization
	void Start () {

        statue = GameObject.Find("TutorialPigStatue").transform;
        statueBlocker = GameObject.Find("TutorialPigBlocker").transform;
        statueCollider = GameObject.Find("TutorialPigCollider").transform;
        moveToLocation = GameObject.Find("TutorialPigStatue_Location").transform;
        tutorialShelf = GameObject.Find("DD_TutorialShelf");
	}
	
	// Update is called once per frame
	void Update () {
        // Setting done first confines the change to a single frame, even if readyToMove stays
        // true.
        if (readyToMove && !done)
        {
            done = true;
            statue.position = new Vector3(moveToLocation.position.x, moveToLocation.position.y, moveToLocation.position.z);
            statueBlocker.position = new Vector3(moveToLocation.position.x, moveToLocation.position.y, moveToLocation.position.z);
            statueCollider.position = new Vector3(moveToLocation.position.x, moveToLocation.position.y, moveToLocation.position.z);

            Destroy(tutorialShelf);

            for(int i = 0; i < blockTurnOff.Length; i++)
            {
                blockTurnOff[i].active = false;
            }
        }
	}
}
