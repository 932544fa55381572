/*
 * When an object tagged "col" enters this trigger, turns on three motion scripts on each object in
 * P1.
 */
using UnityEngine;

public class Scriptall : MonoBehaviour 
{
	public GameObject[] P1;
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="col")
		{
		foreach(GameObject part in P1)
		{
			
			// Each script is tried on its own, so a part missing one component still gets its
			// others enabled.
			try{
				part.GetComponent<MyRotation>().enabled=true;
			}catch{ 
			}
			try{
				part.GetComponent<Xmove>().enabled=true;
			}catch{ 
			}
				try
				{
				part.GetComponent<SecndPingPongRotation>().enabled=true;
				}
				catch
				{
				}
			}

		}
	}
}
