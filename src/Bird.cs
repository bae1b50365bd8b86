using UnityEngine;

public class Bird : MonoBehaviour {

    Transform myTransform;

    public float flySpeed;
    public float NodeThreshold;
    public float turnSpeed;
    public Node[] nodes;
    Node currentNode;

	// Use this for initialization
	void Start () 
    {
        myTransform = transform;
        // nodes must have at least one entry.
        currentNode = nodes[0];
	}

    // Update is called once per frame
    void Update()
    {
        // Stops moving once it reaches, within NodeThreshold, a node with no next node.
        if (currentNode.hasNextNode() || Vector3.Distance(myTransform.position, currentNode.transform.position) > NodeThreshold)
        {
            //Calculate distance between bird and currentNode.
            float dist = Vector3.Distance(myTransform.position, currentNode.transform.position);

            //If close enough, set it's next node to currentNode.
            if (dist <= NodeThreshold)
            {
                currentNode = currentNode.nextNode;
                dist = Vector3.Distance(myTransform.position, currentNode.transform.position);
            }

            //Slerp towards current node.
            Vector3 relativePos = currentNode.transform.position - myTransform.position;
            Quaternion rotation = Quaternion.LookRotation(relativePos);
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rotation, Time.deltaTime * turnSpeed);

            //Lerp towards current node.
            myTransform.position = Vector3.Lerp(myTransform.position, currentNode.transform.position, Time.deltaTime * flySpeed / dist);
            
        }
    }
}
