using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short messages over every screen. Lives on the MessageSystem prefab and is kept across scene
/// loads.
/// </summary>
public class InfoPopup : MonoBehaviour
{
    public static InfoPopup instance;
    public Text messageText;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // The message is hidden after showTime + fadeTime, with no fade; a new message starts that time
    // again.
    public void ShowMessage(string message, float showTime, float fadeTime)
    {
        messageText.text = message;
        messageText.gameObject.SetActive(true);
        CancelInvoke("HideMessage");
        Invoke("HideMessage", showTime + fadeTime);
    }

    void HideMessage()
    {
        messageText.gameObject.SetActive(false);
    }
}
