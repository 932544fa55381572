/*
 * Flashes two lights together, switching them between off and intensity 1.5 every 0.2 seconds.
 * Number serves as a two-state flag: Update applies the state for its current value and starts a
 * coroutine that sets the other value after the delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightsOn : MonoBehaviour {


    // Use this for initialization
    void Start () {
        Number = 1;
        light1.GetComponent<Light>().intensity = 0;
        light2.GetComponent<Light>().intensity = 0;
    }

    // Update is called once per frame
    void Update()
    {

        // A new waiting coroutine starts on every frame of a phase, not just once per phase. Each
        // coroutine sets the flag to its own fixed value when its delay ends.
        if (Number == 1)
        {
            light1.GetComponent<Light>().intensity = 0;
            light2.GetComponent<Light>().intensity = 0;
            StartCoroutine(waitforon());
        }

        if (Number == 2)
        {
            light1.GetComponent<Light>().intensity = 1.5f;

            light2.GetComponent<Light>().intensity = 1.5f;
            StartCoroutine(waitforoff());
        }

    }


    IEnumerator waitforon()
    {

        yield return new WaitForSeconds(0.2f);
        Number = 2;
    }
    IEnumerator waitforoff()
    {

        yield return new WaitForSeconds(0.2f);
        Number = 1;
    }


    public GameObject light1;
    public GameObject light2;
    public float Number=1;
}
