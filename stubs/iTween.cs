// Stand-in for the iTween tweening library: a small working replacement covering MoveBy,
// RotateFrom and ScaleFrom with the "x"/"y"/"z", "time" and "easeType" arguments.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum TweenKind { MoveBy, RotateFrom, ScaleFrom }

    TweenKind kind;
    float duration;
    string easeType;
    float elapsed;
    float lastEased;
    bool finished;

    // MoveBy: amount to move along the object's own axes.
    Vector3 amount;
    // RotateFrom / ScaleFrom: the state set at once and the state returned to.
    Vector3 fromValue;
    Vector3 toValue;

    /// <summary>Builds a Hashtable from key/value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves the target by the given x/y/z amounts along its own axes.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        iTween tween = CreateTween(target, args, TweenKind.MoveBy);
        tween.amount = new Vector3(ReadFloat(args, "x", 0f), ReadFloat(args, "y", 0f), ReadFloat(args, "z", 0f));
    }

    /// <summary>Sets the named local Euler angles at once, then tweens back to the current ones.</summary>
    public static void RotateFrom(GameObject target, Hashtable args)
    {
        iTween tween = CreateTween(target, args, TweenKind.RotateFrom);
        Vector3 current = target.transform.localEulerAngles;
        tween.toValue = current;
        tween.fromValue = ReplaceAxes(current, args);
        target.transform.localEulerAngles = tween.fromValue;
    }

    /// <summary>Sets the named local scale axes at once, then tweens back to the current scale.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        iTween tween = CreateTween(target, args, TweenKind.ScaleFrom);
        Vector3 current = target.transform.localScale;
        tween.toValue = current;
        tween.fromValue = ReplaceAxes(current, args);
        target.transform.localScale = tween.fromValue;
    }

    static iTween CreateTween(GameObject target, Hashtable args, TweenKind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.duration = ReadFloat(args, "time", 1f);
        tween.easeType = args.ContainsKey("easeType") ? Convert.ToString(args["easeType"]) : "linear";
        tween.elapsed = 0f;
        tween.lastEased = 0f;
        tween.finished = false;
        return tween;
    }

    static float ReadFloat(Hashtable args, string key, float fallback)
    {
        if (args == null || !args.ContainsKey(key) || args[key] == null)
            return fallback;
        return Convert.ToSingle(args[key]);
    }

    static Vector3 ReplaceAxes(Vector3 current, Hashtable args)
    {
        return new Vector3(
            ReadFloat(args, "x", current.x),
            ReadFloat(args, "y", current.y),
            ReadFloat(args, "z", current.z));
    }

    static float Ease(string easeType, float t)
    {
        switch (easeType)
        {
            case "easeInQuart":
                return t * t * t * t;
            case "easeOutQuad":
                return 1f - (1f - t) * (1f - t);
            default:
                return t;
        }
    }

    static Vector3 LerpVector(Vector3 from, Vector3 to, float f)
    {
        return new Vector3(
            from.x + (to.x - from.x) * f,
            from.y + (to.y - from.y) * f,
            from.z + (to.z - from.z) * f);
    }

    void Update()
    {
        if (finished)
            return;
        elapsed += Time.deltaTime;
        bool done = duration <= 0f || elapsed >= duration;
        float eased = done ? 1f : Ease(easeType, elapsed / duration);
        ApplyFraction(eased);
        if (done)
        {
            finished = true;
            Destroy(this);
        }
    }

    void ApplyFraction(float eased)
    {
        switch (kind)
        {
            case TweenKind.MoveBy:
                float step = eased - lastEased;
                transform.Translate(new Vector3(amount.x * step, amount.y * step, amount.z * step));
                break;
            case TweenKind.RotateFrom:
                transform.localEulerAngles = eased >= 1f ? toValue : LerpVector(fromValue, toValue, eased);
                break;
            case TweenKind.ScaleFrom:
                transform.localScale = eased >= 1f ? toValue : LerpVector(fromValue, toValue, eased);
                break;
        }
        lastEased = eased;
    }
}
