// Stand-in for the rest of UnityEngine the scripts call: time, input, prefs, logging, resources,
// application and the plain components (no physics, rendering or audio: they keep the values set,
// and what a person would see or hear is printed as one line).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public enum KeyCode { A, B, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        /// <summary>A key pressed by the host is down for one frame and up in the next.</summary>
        internal static void NextFrame()
        {
            up = down;
            down = new HashSet<KeyCode>(queued);
            queued.Clear();
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this process's memory and are never written to disk, unlike Unity's
        /// PlayerPrefs; reading a key with a getter of another type throws an invalid cast here,
        /// where Unity gives the default value.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>The developer log goes to standard error; standard output is the screen.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("[log] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[error] " + message); }
    }

    public static class Resources
    {
        /// <summary>The prefab the host registered for path, else a text file from the game's Resources folder.</summary>
        public static Object Load(string path)
        {
            if (Host.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            foreach (string ext in new[] { ".txt", ".csv" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            return null;
        }

        /// <summary>
        /// Nothing is unloaded here and the operation is already done on return; Unity frees the
        /// unused assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(null); }
    }

    public static class Application
    {
        /// <summary>
        /// A fixed id here; Unity reports the bundle identifier set in the player settings.
        /// </summary>
        public static string identifier = "com.example.stuntgame";
        public static void OpenURL(string url) { Host.Print("[url] " + url); }

        public static void Quit()
        {
            Host.quit = true;
            Host.Print("[quit]");
        }

        public static AsyncOperation LoadLevelAsync(int index) { return SceneManager.LoadSceneAsync(index); }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }

    public class Collider : Component { public bool enabled = true; }
    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public readonly Collider collider;
        public Collision(Collider collider) { this.collider = collider; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Rigidbody : Component { public bool isKinematic; }

    public class Joint : Component { public Rigidbody connectedBody; }
    public class HingeJoint : Joint { public bool useLimits; }
    public class FixedJoint : Joint { }

    public class Animator : Behaviour
    {
        public void Play(string stateName) { Host.Print("[animation] " + name + ": " + stateName); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;

        public void Play()
        {
            isPlaying = true;
            Host.Print("[sound] " + (clip ? clip.name : name) + (loop ? " (looped)" : ""));
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip sound) { Host.Print("[sound] " + sound.name); }
    }

    public class Light : Behaviour { public float intensity = 1f; }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g ? g.GetComponent<Camera>() : null;
            }
        }

        /// <summary>One pixel a world unit, the camera's position at the centre of the screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Rotation, field of view and perspective are ignored here, unlike Unity; e.g. a point
            // 10 units right of the camera maps to x 10 + 640 = 650 on the 1280-wide screen.
            Vector3 d = position - transform.position;
            return new Vector3(d.x + Screen.width / 2f, d.y + Screen.height / 2f, d.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        /// <summary>
        /// Does nothing here; Unity brings the layout of every canvas up to date.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float fillAmount = 1f;
        /// <summary>
        /// Leaves the image unchanged here; Unity resizes it to the pixel size of its sprite.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class ScrollRect : Behaviour { public RectTransform content; }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }

        void Awake() { current = this; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}
