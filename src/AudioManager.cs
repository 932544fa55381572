using UnityEngine;

/// <summary>
/// Music and sound effects by clip name, following the stored music and sfx statuses. Kept across
/// scene loads; the music plays on a child named "Music", which MainMenuHandler looks for.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    public AudioClip[] clips;
    AudioSource music;
    AudioSource sfx;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        sfx = gameObject.AddComponent<AudioSource>();
    }

    public void playMusic(string clipName)
    {
        if (music == null)
        {
            GameObject musicObject = new GameObject("Music");
            musicObject.transform.SetParent(transform);
            music = musicObject.AddComponent<AudioSource>();
            music.loop = true;
        }
        music.clip = FindClip(clipName);
        music.Stop();
        UpdateAudioStatus();
    }

    public void playSFX(string clipName)
    {
        if (PlayerPrefsManager.GetSfxStatus())
        {
            sfx.PlayOneShot(FindClip(clipName));
        }
    }

    public void UpdateAudioStatus()
    {
        if (music == null)
        {
            return;
        }
        if (!PlayerPrefsManager.GetMusicStatus())
        {
            music.Stop();
        }
        else if (!music.isPlaying)
        {
            music.Play();
        }
    }

    AudioClip FindClip(string clipName)
    {
        return System.Array.Find(clips, c => c.name == clipName);
    }
}
