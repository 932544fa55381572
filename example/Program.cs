/*
 * Drives the game from text commands. Main starts a fresh world through Start, then hands each
 * input line to Run until input ends or Host.quit is set. Run turns a command into frames, key
 * presses, messages or contacts, finding objects by name among the active ones. touching remembers
 * which objects were last met as triggers, so that "leave" sends the matching exit message.
 * Contact plays both sides of a meeting between the Player-tagged object and a named object, and
 * Show prints the active tree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: registers the layouts, loads scene 0 and plays the host's part, one command a line
/// from standard input, until its end or Application.Quit.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame's time: "frames 60" advances one second.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// Names met by "touch"; "hit" and "leave" remove them, so the kind of the last contact decides
    /// which exit message is sent.
    /// </summary>
    static readonly HashSet<string> touching = new HashSet<string>();

    public static void Main()
    {
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            // A typo, an unknown key or a bad number is told, and the session goes on.
            try { Run(line); }
            catch (Exception e) when (e is ArgumentException || e is FormatException) { Console.WriteLine(e.Message); }
        }
    }

    /// <summary>A fresh start: the world and PlayerPrefs emptied, then scene 0 loaded.</summary>
    public static void Start()
    {
        Layouts.Register();
        Host.Reset();
        // touching is cleared along with the world, so no trigger contact carries over into the
        // fresh start.
        touching.Clear();
        SceneManager.LoadScene(0);
    }

    public static void Run(string command)
    {
        // Runs of spaces collapse, and a blank line does nothing.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "frames":
                // Stops early once the game quits; a count that is not a number throws
                // FormatException, which Main reports.
                for (int i = int.Parse(words[1]); i > 0 && !Host.quit; i--) Host.Frame(FrameTime);
                break;
            case "click":
                GameObject button = Find(words[1]);
                // The button becomes the current selection before the message goes out.
                // SendMessageUpwards delivers the method named by the third word to the button and
                // each of its parents, so a handler on the menu root receives it.
                EventSystem.current.SetSelectedGameObject(button);
                button.SendMessageUpwards(words[2]);
                break;
            case "touch":
                touching.Add(words[1]);
                Contact(words[1], true, "OnTriggerEnter", "OnTriggerStay");
                break;
            case "hit":
                touching.Remove(words[1]);
                Contact(words[1], false, "OnCollisionEnter", "OnCollisionStay");
                break;
            case "leave":
                // trigger is whether the name was still in touching: after "touch Coin", "leave
                // Coin" sends OnTriggerExit, and after "hit Log", "leave Log" sends
                // OnCollisionExit.
                bool trigger = touching.Remove(words[1]);
                Contact(words[1], trigger, trigger ? "OnTriggerExit" : "OnCollisionExit");
                break;
            case "key":
                // An unknown key name throws ArgumentException, which Main reports; one frame then
                // runs so the press is seen.
                Host.Press(Enum.Parse<KeyCode>(words[1]));
                Host.Frame(FrameTime);
                break;
            case "send":
                // A fourth word goes through Argument: "3" is sent as an int, "0.5" as a float and
                // any other word as a string.
                if (words.Length > 3) Find(words[1]).SendMessage(words[2], Argument(words[3]));
                else Find(words[1]).SendMessage(words[2]);
                break;
            case "show":
                Console.WriteLine("== screen ==");
                foreach (GameObject root in Host.Roots()) Show(root, "");
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        // GameObject.Find skips inactive objects, so a hidden object counts as missing here.
        if (found == null) throw new ArgumentException("no active object named " + name);
        return found;
    }

    static object Argument(string word)
    {
        // The int test comes first, so "3" stays an int; the invariant culture reads "0.5" with a
        // dot whatever the machine's locale.
        if (int.TryParse(word, out int number)) return number;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float real)) return real;
        return word;
    }

    /// <summary>The player and the named object meet: each side's scripts get the message with the
    /// other's collider, the named object once for each of the player's colliders. A switched-off
    /// collider meets nothing.</summary>
    static void Contact(string name, bool trigger, params string[] messages)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player"), other = Find(name);
        Collider otherCollider = other.GetComponent<Collider>();
        // Enabled colliders on the player and every descendant. With the hand, that is the capsule
        // and the hand's collider, so the other side gets each message twice.
        List<Collider> playerColliders = Colliders(player.transform).Where(c => c.enabled).ToList();
        // Only the player's root collider is checked here, not the hand's.
        if (!otherCollider.enabled || !player.GetComponent<Collider>().enabled) return;
        foreach (string message in messages)
        {
            player.SendMessage(message, Touch(otherCollider, trigger), SendMessageOptions.DontRequireReceiver);
            foreach (Collider own in playerColliders)
                if (other) other.SendMessage(message, Touch(own, trigger), SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Triggers pass the Collider itself, and collisions pass a new Collision built from it.
    /// </summary>
    static object Touch(Collider collider, bool trigger) { return trigger ? collider : (object)new Collision(collider); }

    static IEnumerable<Collider> Colliders(Transform t)
    {
        Collider own = t.GetComponent<Collider>();
        // Depth first, each object before its children.
        if (own != null) yield return own;
        for (int i = 0; i < t.childCount; i++)
            foreach (Collider c in Colliders(t.GetChild(i))) yield return c;
    }

    /// <summary>The active objects with their tags, texts and shown images.</summary>
    static void Show(GameObject g, string indent)
    {
        // An inactive object hides its whole subtree. A line shows the tag unless it is Untagged,
        // any text in quotes and an enabled image's sprite in brackets, so the HUD's first heart
        // prints as "  Heart1 [Heart]".
        if (!g.activeSelf) return;
        Text text = g.GetComponent<Text>();
        Image image = g.GetComponent<Image>();
        Console.WriteLine(indent + g.name + (g.tag != "Untagged" ? " #" + g.tag : "")
            + (text != null ? " \"" + text.text + "\"" : "")
            + (image != null && image.enabled && image.sprite != null ? " [" + image.sprite.name + "]" : ""));
        for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, indent + "  ");
    }
}
