// The host's part: registers the three scenes, loads scene 0 and reads one command a line from
// standard input until "quit" or the end of input. Between commands no time passes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main runs Start once, then passes each input line to Execute. Execute drives Host and Input, and
/// keeps the touching list that the physics-step handler reads.
/// </summary>
public static class Program
{
    // The objects the player is touching, sent OnTriggerStay every frame before the Updates.
    static List<GameObject> touching = new List<GameObject>();

    public static void Main()
    {
        // Start must run first, since it registers the scenes and loads scene 0.
        Start();
        string line;
        // Reading stops at the end of input or on a line that trims to "quit", so " quit " also
        // stops.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Execute(line);
    }

    public static void Start()
    {
        Host.RegisterScene(0, "Splash", HomeScenes.Splash);
        Host.RegisterScene(1, "Home", HomeScenes.Home);
        Host.RegisterScene(2, "Game", GameScene.Build);
        Host.PhysicsStep += () =>
        {
            // Destroyed or deactivated objects are dropped without an OnTriggerExit, so
            // OnTriggerStay stops for them.
            touching.RemoveAll(o => o == null || !o.activeInHierarchy);
            // The loop iterates a copy, so the list can change while messages are sent.
            foreach (var o in touching.ToList()) Touch("OnTriggerStay", o);
        };
        Host.LoadScene(0);
    }

    public static void Execute(string line)
    {
        // The line splits at the first space only, so "click A.B 3" gives "click" and "A.B 3".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            // The invariant culture makes "0.5" parse in any locale; a malformed number throws out
            // of Execute and ends Main.
            case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "click": Click(arg); break;
            case "hold": Key(arg, true); break;
            case "release": Key(arg, false); break;
            case "press":
                // The key is held for exactly one step, and only if its name parsed.
                if (Key(arg, true)) { Host.Step(); Key(arg, false); }
                break;
            case "swipe": Swipe(arg); break;
            // Only the x component of acceleration is set; y and z stay 0.
            case "tilt": Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0f, 0f); break;
            case "enter":
                var entered = Active(arg);
                if (entered == null) break;
                // The object is added before OnTriggerEnter is sent, so the next physics step
                // sends OnTriggerStay. Entering the same object twice adds it twice and doubles
                // the Stay messages.
                touching.Add(entered);
                Touch("OnTriggerEnter", entered);
                break;
            case "exit":
                // A touched object is matched first, so one that is now inactive and cannot be
                // found can still be exited.
                var left = touching.FirstOrDefault(o => o != null && (o.name == arg || o.tag == arg)) ?? Active(arg);
                if (left == null) break;
                touching.Remove(left);
                Touch("OnTriggerExit", left);
                break;
            case "crash":
                var car = Active(arg);
                // A crash sends a single collision message and adds nothing to touching.
                if (car != null) Player()?.SendMessage("OnCollisionEnter", new Collision(car));
                break;
            case "pause": Host.SendToAll("OnApplicationPause", true); break;
            case "unpause": Host.SendToAll("OnApplicationPause", false); break;
            case "show": Show(arg); break;
            default: Console.WriteLine("Unknown command: " + words[0]); break;
        }
    }

    static GameObject Player()
    {
        // The first playerController found under any root is used; inactive ones are skipped by
        // GetComponentsInChildren's default.
        var player = Host.Roots().SelectMany(r => r.GetComponentsInChildren<playerController>()).FirstOrDefault();
        if (player == null) Console.WriteLine("No player in this scene");
        return player?.gameObject;
    }

    // The active object of that name, or else of that tag.
    static GameObject Active(string name)
    {
        // GameObject.Find matches active objects by name; otherwise the first object under a root
        // whose tag equals the text is used.
        var found = GameObject.Find(name) ?? Host.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>())
            .Select(t => t.gameObject).FirstOrDefault(o => o.tag == name);
        if (found == null) Console.WriteLine("No active object named " + name);
        return found;
    }

    static void Touch(string message, GameObject other)
    {
        // An object without a collider gets a BoxCollider permanently, so every message carries a
        // Collider.
        var collider = other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>();
        Player()?.SendMessage(message, collider);
    }

    // Calls a public method on the active component of that type, as the button wired to it would.
    static void Click(string arg)
    {
        string[] parts = arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string[] target = parts.Length > 0 ? parts[0].Split('.') : new string[0];
        // Exactly one dot is required, so "A.B.C" is rejected.
        if (target.Length != 2) { Console.WriteLine("Usage: click Type.Method [arg]"); return; }
        var component = Host.Roots().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == target[0] && c.enabled);
        if (component == null) { Console.WriteLine("No active " + target[0]); return; }
        // At most one argument is passed: an int if it parses, otherwise the rest of the line as
        // one string. "5" passes the int 5, and "Cat run" passes the string "Cat run".
        object[] args = parts.Length < 2 ? new object[0]
            : new object[] { int.TryParse(parts[1], out int n) ? n : (object)parts[1] };
        // The method is matched by name and parameter count only, so a mismatched argument type
        // makes Invoke throw.
        var method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == args.Length);
        if (method == null) { Console.WriteLine("No method " + arg); return; }
        // A method that returns IEnumerator is run as a coroutine on the same component.
        if (method.Invoke(component, args) is System.Collections.IEnumerator routine) component.StartCoroutine(routine);
    }

    static bool Key(string name, bool down)
    {
        // The parse is case-sensitive and also accepts numeric strings.
        if (!Enum.TryParse(name, out KeyCode key)) { Console.WriteLine("Unknown key " + name); return false; }
        Input.SetKey(key, down);
        return true;
    }

    // A quick touch: Began, then Ended 100 px away 0.1 s later.
    static void Swipe(string direction)
    {
        var dirs = new Dictionary<string, Vector2> { ["up"] = Vector2.up, ["down"] = -1f * Vector2.up, ["left"] = -1f * Vector2.right, ["right"] = Vector2.right };
        if (!dirs.TryGetValue(direction, out Vector2 dir)) { Console.WriteLine("Unknown swipe " + direction); return; }
        // The swipe spans seven steps: Began, five Stationary, then Ended 100 px away. After that,
        // touches are cleared.
        var start = new Vector2(400f, 300f);
        Input.touches = new[] { new UnityEngine.Touch { phase = TouchPhase.Began, position = start } };
        Host.Step();
        Input.touches = new[] { new UnityEngine.Touch { phase = TouchPhase.Stationary, position = start } };
        for (int i = 0; i < 5; i++) Host.Step();
        Input.touches = new[] { new UnityEngine.Touch { phase = TouchPhase.Ended, position = start + dir * 100f } };
        Host.Step();
        Input.touches = new UnityEngine.Touch[0];
    }

    // Every active object as an indented tree, each UI Text's text after its object's name.
    static void Show(string name)
    {
        // An empty name prints every active root; otherwise the named object is printed, or
        // nothing if it is not found.
        var roots = name == "" ? Host.Roots().Where(r => r.activeSelf) : new[] { Active(name) }.Where(r => r != null);
        foreach (var root in roots) Print(root.transform, 0);
    }

    static void Print(Transform t, int depth)
    {
        var text = t.GetComponent<Text>();
        Console.WriteLine(new string(' ', depth * 2) + t.name + (text != null ? ": " + text.text : ""));
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) Print(child, depth + 1);
    }
}
