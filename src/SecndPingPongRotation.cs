using UnityEngine;

/// <summary>
/// Swings about z between 0 and angle degrees and back, at speed degrees per second.
/// </summary>
public class SecndPingPongRotation : MonoBehaviour
{
    public float speed = 45f;
    public float angle = 45f;
    float swing;

    void Update()
    {
        swing += speed * Time.deltaTime;
        transform.eulerAngles = new Vector3(0f, 0f, Mathf.PingPong(swing, angle));
    }
}
