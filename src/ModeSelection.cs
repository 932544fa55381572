using UnityEngine;

/// <summary>
/// Saves the mode picked with ModeDisplayStatic.
/// </summary>
public class ModeSelection : MonoBehaviour
{
    public static ModeSelection Instance;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateModeValues()
    {
        PlayerPrefsManager.CurrentMode = Constants.CurrentMode;
    }
}
