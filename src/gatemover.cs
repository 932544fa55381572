/*
 * Moves this object up and down without end: on Start, iTween moves its y to points over time
 * seconds, then reverses at a constant speed.
 */
using UnityEngine;

public class gatemover : MonoBehaviour
{
    bool start;
    public float points;
    public float time;
    GameObject fortween;
    float prev;

    void Start()
    {
        start = false;
        prev = 1.8f;
        iTween.MoveTo(gameObject, iTween.Hash("y", points, "time", time, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }

    // Update is called once per frame
    void Update()
    {
    }
}
