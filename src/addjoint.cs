using UnityEngine;

//This script allows the player to go from rope to rope, simplyfying the controls.
//All of this is done with hingejoints, creating a realistic rope physic.
//Hingejoints are created when contact is established with the ropes.
//After two seconds, they are destroyed, allow the player to go from rope to rope.
public class addjoint : MonoBehaviour {

    HingeJoint Myhinge;
    bool forinvoke = false;
    /// <summary>
    /// Static, so all addjoint instances share once and destroy, and Start on any instance resets
    /// both.
    /// </summary>
    public static bool once = false;
    public static bool destroy = false;
    GameObject myother;

    // at beginning, once = true and destroy = false
    void Start()
    {
        once = true;
        destroy = false;
    }

    void Update()
    {
        //destroy the hinge, with DestroyHinge
        if (once == false && destroy == false)
        {
            // Queues one release per grab, so the grip ends two seconds after it starts.
            Invoke("DestroyHinge", 2);
            destroy = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        //if the player walks in contact with the sphere on the right of the rope, it will create the hinge
        //if once (thus already true), and if the tag is rope
        if (other.gameObject.tag == "rope" && once == true)
        {
            Debug.Log("rope");
            myother = other.gameObject;
            Myhinge = gameObject.AddComponent<HingeJoint>();
            Myhinge.connectedBody = other.GetComponent<Rigidbody>();
            Myhinge.useLimits = true;
            // Moves the player onto this object so the swing starts from the hinge point.
            GameObject.FindGameObjectWithTag("Player").transform.position = gameObject.transform.position;
            // Blocks a second hinge until DestroyHinge sets once back to true.
            once = false;
        }
        //if the tag is hinge, the hinge will be destroyed
        if (other.gameObject.tag == "hinge")
        {
            Destroy(Myhinge);

        }
    }
    /// <summary>
    /// Destroy the hinge
    /// </summary>
    void DestroyHinge()
    {
        Debug.Log("destroyhinge");
        Destroy(Myhinge);
        // Removes the grabbed rope object so it cannot be caught again.
        Destroy(myother.gameObject);
        once = true;
        destroy = false;
    }

}
