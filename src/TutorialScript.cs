/*
 * Shows a sequence of tutorial textures on this object's material. A touch on the left half of the
 * screen, or the A key, steps back; any other new touch or key steps forward. Stepping forward
 * from the last page destroys the object.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {

    public Texture[] tutorial;
    Renderer thisRend;
    private int iterator;
    int tutorialLength;
    private int halfScreenWidth;
    float z;

	// Use this for initialization
	void Start () {
        thisRend = GetComponent<Renderer>();
        // iterator starts at 0, so tutorial must hold at least one texture.
        thisRend.material.mainTexture = tutorial[iterator];
        tutorialLength = tutorial.Length;
        // Splits the screen into back and forward halves.
        halfScreenWidth = Screen.width / 2;
	}
	
	// Update is called once per frame
	void Update () {
        //IOS Input.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            Touch myTouch = Input.touches[0];
            if (myTouch.position.x < halfScreenWidth)
            {
                // Stepping back stops at the first page rather than wrapping.
                if (iterator > 0) iterator--;
            }
            else
            {
                // On the last page the object is destroyed at the end of the frame; iterator stays
                // where it is, so the texture assignment below still reads a valid index.
                if(iterator == tutorialLength-1)
                {
                    Destroy(gameObject);
                }
                else
                {
                    iterator++;
                }
            }
            thisRend.material.mainTexture = tutorial[iterator];
        }
        //Keyboard Input for Testing
        else if(Input.anyKeyDown)
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                if (iterator > 0) iterator--;
            }
            else
            {
                if(iterator == tutorialLength-1)
                {
                    Destroy(gameObject);
                }
                else
                {
                    iterator++;
                }
            }
            thisRend.material.mainTexture = tutorial[iterator];
        }
	}
}
