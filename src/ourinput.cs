/*
 * Tracks whether A and B are held via ControlFreak2's CF2Input, exposing static flags left and
 * Right that any script can read.
 */
using UnityEngine;
using ControlFreak2;
public class ourinput : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Static, so every instance writes the same flag.
    /// </summary>
    public static bool left= false;
    public static bool Right = false;

    // Update is called once per frame
    void Update()
    {
        if (CF2Input.GetKeyDown(KeyCode.A))
        {
            Debug.Log ("Left");
            left = true;
        }
        // Cleared only on key-up, so the flag stays true for every frame the key is held.
        if (CF2Input.GetKeyUp(KeyCode.A))
        {
            left = false;
        }
        if (CF2Input.GetKeyDown(KeyCode.B))
        {
            Debug.Log("RIGHT");
            Right = true;
        }
        if (CF2Input.GetKeyUp(KeyCode.B))
        {
            Right = false;
        }
    }
}
