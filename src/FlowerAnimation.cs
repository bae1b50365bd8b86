using UnityEngine;

public class FlowerAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Needs an Animation containing a clip named "birth".
        animation.Play("birth");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
