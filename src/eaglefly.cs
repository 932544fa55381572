/*
 * Carries the player: when a Player-tagged collider enters the trigger, it is attached to this
 * object's FixedJoint, the HUD is hidden and ourinput's left/Right flags are cleared. Each frame
 * after that, the object moves forward until its x passes the start by points, and then the joint
 * is released.
 */
using UnityEngine;

public class eaglefly : MonoBehaviour
{

    public static bool move;

    Vector3 currentpos;

    public float speed;
    public float points;

    Animator anim;

    GameObject player;

    FixedJoint fixedjoint;

    Transform hand;

    // Start is called before the first frame update
    void Start()
    {
        move = false;

        currentpos.x = transform.position.x;

        anim = GetComponent<Animator>();

        player = GameObject.FindGameObjectWithTag("Player");

        fixedjoint = GetComponent<FixedJoint>();

    }

    // Update is called once per frame
    void Update()
    {

        if (move)
        {
            // Only x is tracked; with a start x of 2 and points of 10, moving stops once x reaches
            // 12.
            if (transform.position.x < currentpos.x + points)
            {
                transform.Translate(Vector3.forward * speed);
                
            }
            else
            {
                move = false;
                fixedjoint.connectedBody = null;
            }
        }


    }
   
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !move)
        {
            move = true;
            player = other.gameObject;
            fixedjoint.connectedBody = player.GetComponent<Rigidbody>();

            GameObject.FindGameObjectWithTag("GameManager").gameObject.SendMessage("HideHudMenu");
            ourinput.left = false;
            ourinput.Right = false;
        }

        

    }

    private void OnTriggerExit(Collider other)
    {
        // Because move is static, the HUD comes back only when the player leaves after the flight
        // has ended.
        if (!move)
        {
            GameObject.FindGameObjectWithTag("GameManager").gameObject.SendMessage("ShowHudMenu");
        }
    }
}
