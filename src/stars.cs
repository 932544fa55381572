/*
 * On first touch by Player or bikebody, eases up to y = Distance over Speed seconds, plays the
 * toucher's sound, and enables followplayer 2 s later.
 */
using UnityEngine;

public class stars : MonoBehaviour 
{
	public float Speed=2, Distance=3;
	/// <summary>
	/// Cleared after the first touch, so later touches do nothing.
	/// </summary>
	private bool once = true;
	private AudioSource myaudio;
	void Start () {
		myaudio= GameObject.FindGameObjectWithTag("Player").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnTriggerEnter(Collider other)
	{if(once==true)
		{
		if(other.gameObject.tag=="Player" ||other.gameObject.tag=="bikebody")
		{
				iTween.MoveTo(gameObject,iTween.Hash("y",Distance,"time",Speed,"loopType","once","easeType","easeInOutQuad"));
				Invoke("Enablethis",2f);
				// Replaces the AudioSource found in Start with the touching object's own.
				myaudio=other.gameObject.GetComponent<AudioSource>();
				myaudio.Play();
				once=false;
		}

	}
	}
	void Enablethis()
	{
		GetComponent<followplayer>().enabled=true;
	}
}
