/*
 * Once the player first touches it, the boat slides along its local back direction and carries the
 * player by parenting them while they are in contact.
 */
using UnityEngine;

public class boatmove : MonoBehaviour {
    bool move;
    Vector3 currentpos;
    public float speed;
    [Range(-200, 200)]
    public float points;

    GameObject player;
	// Use this for initialization
	void Start () {
        
        move=false;
        // Only x is stored, because the travel limit checks only x.
        currentpos.x = transform.position.x;
        player = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {
		if(move)
        {
            // Moves while x stays at or below start plus points: start 10, points 50 gives x up to
            // 60; speed is distance per frame.
            if(transform.position.x <= currentpos.x + points)
            transform.Translate(Vector3.back *speed);
        }
	}


    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Player" && !move)
        {
            move = true;
        }
        if(other.gameObject.tag == "Player")
        {
            player = other.gameObject;
            // Parenting makes the player ride along as the boat moves.
            player.transform.parent = gameObject.transform;
        }
    }

    void OnCollisionExit(Collision other)
    {
        if(other.gameObject.tag == "Player")
        player.transform.parent = null;
    }
}
