/*
 * Holds the HUD heart objects behind a static Instance set in Awake; resetHealth reactivates every
 * heart.
 */
using UnityEngine;

/// <summary>
/// The hearts on the HUD.
/// </summary>
public class HealthHearts : MonoBehaviour
{
    public static HealthHearts Instance;
    public GameObject[] hearts;

    void Awake()
    {
        Instance = this;
    }

    public void resetHealth()
    {
        foreach (GameObject heart in hearts)
        {
            heart.SetActive(true);
        }
    }
}
