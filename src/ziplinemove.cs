/*
 * Moves the object by a fixed local downward step each frame once the player enters its trigger,
 * continuing only while world x stays at or below its starting x plus points.
 */
using UnityEngine;

public class ziplinemove : MonoBehaviour {
	bool move;
	public float speed;
	public float points;
	Vector3 currentpos ;
	// Use this for initialization
	void Start () {
		move = false;
		currentpos.x = transform.position.x; 
	}
	
	// Update is called once per frame
	void Update () {
		if (move == true) {
			if (transform.position.x <= currentpos.x + points) {
				transform.Translate (Vector3.down * speed);	
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player" && move == false) {
			move = true;
		}
	}
}
