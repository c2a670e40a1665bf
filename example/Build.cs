// Helpers the scene builders share: plain objects, texts, sounds and placeholder clips (missing art).
using UnityEngine;
using UnityEngine.UI;

static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        // Passing false keeps the child's local position, rotation and scale at their defaults
        // rather than keeping its world placement, so a later At call places it relative to the
        // parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        // The object is activated or deactivated only after its parent and tag are set, so an
        // inactive child is built whole before it is hidden.
        go.SetActive(active);
        return go;
    }

    public static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Text(string name, GameObject parent, string text = "", bool active = true)
    {
        var t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    public static GameObject Sound(string name, GameObject parent = null)
    {
        var go = Obj(name, parent);
        go.AddComponent<AudioSource>();
        return go;
    }

    // An Animation with blank clips of a plain length.
    public static Animation Clips(GameObject go, float length, params string[] names)
    {
        // An Animation already on the object is reused, so repeated calls add clips to one
        // component.
        var anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        // Each name gets its own new clip, and every clip in one call has the same length.
        foreach (string n in names) anim.AddClip(new AnimationClip { length = length }, n);
        return anim;
    }

    // A private [SerializeField] field, as the inspector would set it.
    public static void Set(object target, string field, object value)
    {
        // The field is looked up on the runtime type only, so a private field declared in a base
        // class is not found. A name that matches nothing makes GetField return null, and SetValue
        // then throws.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
    }

    public static BoxCollider Trigger(GameObject go)
    {
        var c = go.AddComponent<BoxCollider>();
        // A trigger reports overlaps without physically blocking other colliders.
        c.isTrigger = true;
        return c;
    }
}
