using UnityEngine;

public class Node : MonoBehaviour {

    public Node nextNode;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Returns false at the end of the chain, which stops Bird from moving on.
    /// </summary>
    public bool hasNextNode()
    {
        if (nextNode == null) return false;
        return true;
    }
}
