// Stand-in for the iTween tweening library: a small working replacement covering MoveBy,
// RotateFrom and ScaleFrom with the "x"/"y"/"z", "time" and "easeType" arguments.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float duration, elapsed, lastEased;
    string easeType;
    // MoveBy: the amount to move along the object's own axes.
    Vector3 amount;
    // RotateFrom / ScaleFrom: applies the in-between state; from is set at once, to is the current one.
    Action<Vector3> apply;
    Vector3 from, to;

    /// <summary>Builds a Hashtable from key/value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves the target by the given x/y/z amounts along its own axes.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Create(target, args).amount = new Vector3(Read(args, "x", 0f), Read(args, "y", 0f), Read(args, "z", 0f));
    }

    /// <summary>Sets the named local Euler angles at once, then tweens back to the current ones.</summary>
    public static void RotateFrom(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        From(Create(target, args), args, t.localEulerAngles, v => t.localEulerAngles = v);
    }

    /// <summary>Sets the named local scale axes at once, then tweens back to the current scale.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        From(Create(target, args), args, t.localScale, v => t.localScale = v);
    }

    static void From(iTween tween, Hashtable args, Vector3 current, Action<Vector3> apply)
    {
        tween.to = current;
        tween.from = new Vector3(Read(args, "x", current.x), Read(args, "y", current.y), Read(args, "z", current.z));
        tween.apply = apply;
        apply(tween.from);
    }

    static iTween Create(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.duration = Read(args, "time", 1f);
        tween.easeType = Convert.ToString(args["easeType"]);
        return tween;
    }

    static float Read(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    // easeInQuart and easeOutQuad; any other ease is linear.
    static float Ease(string easeType, float t)
    {
        switch (easeType)
        {
            case "easeInQuart": return t * t * t * t;
            case "easeOutQuad": return 1f - (1f - t) * (1f - t);
            default: return t;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        bool done = elapsed >= duration;
        float eased = done ? 1f : Ease(easeType, elapsed / duration);
        if (apply != null)
            apply(Vector3.Lerp(from, to, eased));
        else
            transform.Translate(amount * (eased - lastEased));
        lastEased = eased;
        if (done)
            Destroy(this);
    }
}
