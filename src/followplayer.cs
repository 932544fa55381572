using UnityEngine;

/// <summary>
/// Moves toward the object tagged Player, speed being the share of the gap closed per second.
/// </summary>
public class followplayer : MonoBehaviour
{
    public float speed = 5f;

    void Update()
    {
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        transform.position = Vector3.Lerp(transform.position, player.position, speed * Time.deltaTime);
    }
}
