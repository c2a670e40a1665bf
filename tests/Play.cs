// Starts the example's game afresh for each test, as a new process would: every static field of
// the game, the stand-ins and the example is set back to its first value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // Every static field as it stands before anything has run.
    static readonly List<(FieldInfo field, object value)> first = new List<(FieldInfo, object)>();

    static Play()
    {
        foreach (var type in new[] { typeof(Program), typeof(playerController), typeof(GameObject) }
                     .SelectMany(a => a.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters))
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) first.Add((f, f.GetValue(null)));
        }
    }

    public static void Fresh(int seed = 1)
    {
        // Arrays are copied; the static collections all start empty.
        foreach (var (field, value) in first)
            field.SetValue(null, value is Array a ? a.Clone() : value is IEnumerable && !(value is string) ? Activator.CreateInstance(value.GetType()) : value);
        UnityEngine.Random.InitState(seed);
        Program.Start();
    }

    // Runs the commands and returns what the game printed.
    public static string Do(params string[] commands)
    {
        var output = new StringWriter();
        var saved = Console.Out;
        Console.SetOut(output);
        try { foreach (string c in commands) Program.Execute(c); }
        finally { Console.SetOut(saved); }
        return output.ToString();
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
