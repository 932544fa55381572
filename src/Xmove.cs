using UnityEngine;

/// <summary>
/// Moves along world x at speed units per second.
/// </summary>
public class Xmove : MonoBehaviour
{
    public float speed = 1f;

    void Update()
    {
        transform.position = transform.position + new Vector3(speed * Time.deltaTime, 0f, 0f);
    }
}
