using UnityEngine;

public class groundmover : MonoBehaviour
{
    bool start;
    public float points;
    public float time;
    GameObject fortween;
    GameObject player;
    float prev;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        start = false;
        prev = 1.8f;
        iTween.MoveTo(gameObject, iTween.Hash("y", points, "time", time, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The player's contact parents the player to this platform so it rides along with the tween.
    /// </summary>
    private void OnCollisionStay(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            player = other.gameObject;
            player.transform.parent = gameObject.transform;
        }
    }

    /// <summary>
    /// The player leaving this platform unparents the player.
    /// </summary>
    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            player.transform.parent = null;
        }
    }
}
