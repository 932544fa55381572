/*
 * After the player enters its trigger, moves forward each frame until x passes start x plus
 * points, carrying the player as a child while inside.
 */
using UnityEngine;

public class rhinomove : MonoBehaviour 
{
	private bool move;
	private Vector3 currentpos;
	public float speed,points;
	private Animator anim;
	private GameObject player;
	void Start ()
	{
		move=false;
		// Only x is recorded; the other components of currentpos are never read.
		currentpos.x=transform.position.x;
		player=GameObject.FindGameObjectWithTag("Player");
	}

	// Update is called once per frame
	void Update () 
	{
		if(move==true)
		{
			if (transform.position.x <= currentpos.x + points) 
			{
				// Moves speed units along local forward every frame, not scaled by frame time.
				transform.Translate (Vector3.forward*speed);
			}
		}
	}

	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag=="Player"&&move==false)
		{
				move=true;
		}
		if(other.gameObject.tag=="Player")
		{
			player=other.gameObject;
			player.transform.parent=gameObject.transform;
		}

	}
	void OnTriggerExit(Collider other)
	{
		// Clears the parent that OnTriggerStay set.
		if(other.gameObject.tag=="Player")
		player.transform.parent=null;
	}
}
