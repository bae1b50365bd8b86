/*
 * Hides this object's renderer 0.1 seconds after Awake by means of a coroutine. An object with no
 * renderer is left unchanged.
 */
using UnityEngine;
using System.Collections;

public class DelayedDisable : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        StartCoroutine(Disable());
	
	}
    IEnumerator Disable()
    {
        yield return new WaitForSeconds(0.1f);
        if(renderer != null)
            renderer.enabled = false;
    }
}
