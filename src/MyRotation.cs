using UnityEngine;

/// <summary>
/// Turns about its own y axis at speed degrees per second.
/// </summary>
public class MyRotation : MonoBehaviour
{
    public float speed = 90f;

    void Update()
    {
        transform.Rotate(0f, speed * Time.deltaTime, 0f);
    }
}
