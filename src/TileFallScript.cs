using UnityEngine;

public class TileFallScript : MonoBehaviour {
	public float time;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void Fall()
	{
		// Invoke uses scaled time, so a zero timeScale holds the drop.
		Invoke ("TileFall", time);
	}
	void TileFall()
	{
		gameObject.GetComponent<Rigidbody> ().isKinematic = false;
	}
}
