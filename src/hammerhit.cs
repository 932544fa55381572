/*
 * Swings this object back and forth: iTween rotates it by points about y over time seconds, then
 * reverses, endlessly.
 */
using UnityEngine;

public class hammerhit : MonoBehaviour
{
    public float points;
    public float time;

    void Start()
    {
        iTween.RotateBy(gameObject, iTween.Hash("y", points, "time", time, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }
    void Update()
    {
    }
}
