// Stand-in for the iTween animation library: MoveTo (absolute x/y/z) and RotateBy (full turns) over
// "time" seconds after "delay", with the ease and loop types the scripts name, driven by
// Time.deltaTime. Keys are read in either case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none, pingPong }
    public enum EaseType { linear, easeInOutQuad, easeInOutBack }

    Hashtable args;
    bool move, running, forward = true;
    float duration, delay, elapsed;
    LoopType loopType;
    EaseType easeType;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, true); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, false); }

    static void Launch(GameObject target, Hashtable args, bool move)
    {
        iTween tween = target.AddComponent<iTween>();
        // Only time, delay, looptype, easetype and x/y/z are read; iTween also honours keys such
        // as speed, islocal and oncomplete, which have no effect here.
        tween.args = args;
        tween.move = move;
        tween.duration = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        Enum.TryParse(Convert.ToString(args["looptype"]), out tween.loopType);
        // A missing or unknown ease name leaves linear here, while iTween's default ease is
        // easeOutExpo.
        Enum.TryParse(Convert.ToString(args["easetype"]), out tween.easeType);
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    void Update()
    {
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            running = true;
            from = move ? transform.position : transform.eulerAngles;
            to = move
                ? new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z))
                : from + new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f)) * 360f;
        }
        elapsed += Time.deltaTime;
        float p = Mathf.Clamp(elapsed / duration, 0f, 1f);
        Vector3 value = from + (to - from) * Ease(forward ? p : 1f - p);
        if (move) transform.position = value;
        else transform.eulerAngles = value;
        if (p < 1f) return;
        elapsed = 0f;
        if (loopType == LoopType.pingPong) forward = !forward;
        else Destroy(this);
    }

    float Ease(float p)
    {
        switch (easeType)
        {
            case EaseType.easeInOutQuad:
                return p < 0.5f ? 2f * p * p : 1f - (2f - 2f * p) * (2f - 2f * p) / 2f;
            case EaseType.easeInOutBack:
                const float s = 1.70158f * 1.525f;
                float q = 2f * p;
                return q < 1f ? q * q * ((s + 1f) * q - s) / 2f : ((q - 2f) * (q - 2f) * ((s + 1f) * (q - 2f) + s) + 2f) / 2f;
            default:
                return p;
        }
    }
}
