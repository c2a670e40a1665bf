// Stands in for the Unity engine's player loop: scenes, frames, the life of behaviours, coroutines,
// invokes, Destroy and Instantiate, plus Application and Time. Host is what the host program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side: it registers the scenes, starts one and runs frames.
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        // Sent each frame after the Starts and before the Updates, as the physics engine would.
        public static event Action PhysicsStep;

        public static void RegisterScene(int index, string name, Action build)
        {
            Engine.scenes[index] = new Engine.Scene { name = name, build = build };
        }

        public static void LoadScene(int index) { Engine.Load(index, false); }

        // A prefab asset: in no scene, so it gets no calls and Find does not see it.
        public static GameObject MakeAsset(GameObject go)
        {
            go.isAsset = true;
            Engine.objects.Remove(go);
            foreach (Transform child in go.transform.Children()) MakeAsset(child.gameObject);
            return go;
        }

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds * 60f); i > 0; i--) Step();
        }

        public static void Step()
        {
            Time.frameCount++;
            // deltaTime is always one sixtieth of a second times timeScale, whereas in Unity it is
            // the measured length of the last frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Engine.RunStarts();
            // Physics runs exactly once per frame here; in Unity it runs on a fixed timestep, so
            // zero, one or several times per frame.
            PhysicsStep?.Invoke();
            // Only Update is sent each frame; unlike Unity, FixedUpdate and LateUpdate are never
            // called.
            foreach (var mb in Engine.behaviours.ToList())
                if (mb.started && mb.running) Engine.Call(mb, "Update", null);
            foreach (var inv in Engine.invokes.ToList())
            {
                if (inv.owner.destroyed || Time.time < inv.at || !Engine.invokes.Contains(inv)) continue;
                if (inv.rate > 0f) inv.at += inv.rate; else Engine.invokes.Remove(inv);
                Engine.Call(inv.owner, inv.method, null);
            }
            Engine.ResumeCoroutines(false);
            Engine.ResumeCoroutines(true);
            foreach (var d in Engine.destroys.Where(d => d.at <= Time.time).ToList())
            {
                Engine.destroys.Remove(d);
                Engine.DestroyNow(d.obj);
            }
            while (Engine.loads.Count > 0)
            {
                var load = Engine.loads[0];
                Engine.loads.RemoveAt(0);
                Engine.Load(load.index, load.additive);
                // Every queued load finishes at the end of the frame that requested it, async or
                // not. An async load takes no further frames here, while in Unity it may run over
                // several frames.
                load.op.isDone = true;
            }
            Input.EndFrame();
        }

        // A message to every active behaviour, as the engine sends OnApplicationPause.
        public static void SendToAll(string message, object arg)
        {
            foreach (var mb in Engine.behaviours.ToList())
                if (mb.running) Engine.Call(mb, message, arg);
        }

        // The root objects of the loaded scenes.
        public static IEnumerable<GameObject> Roots()
        {
            return Engine.objects.Where(o => o.live && o.transform.parent == null).ToList();
        }
    }

    internal static class Engine
    {
        internal class Scene { public string name; public Action build; }
        internal class LoadRequest { public int index; public bool additive; public AsyncOperation op; }
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }
        internal class Pending { public Object obj; public float at; }

        internal static Dictionary<int, Scene> scenes = new Dictionary<int, Scene>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Pending> destroys = new List<Pending>();
        internal static List<LoadRequest> loads = new List<LoadRequest>();
        internal static bool building;
        internal static int loadedLevel = -1;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Message methods are found by name whatever their access, through the base classes.
        internal static object Call(MonoBehaviour mb, string name, object arg)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                        .OrderByDescending(x => x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault();
                methods[key] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(mb.GetType().Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }

        static void Message(MonoBehaviour mb, string name)
        {
            if (Call(mb, name, null) is IEnumerator routine) StartCoroutine(mb, routine);
        }

        internal static void WakeOne(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake");
            }
            if (mb.isEnabled && !mb.onEnabled && mb.running)
            {
                mb.onEnabled = true;
                Message(mb, "OnEnable");
            }
        }

        // The object has just become active in the hierarchy.
        internal static void Wake(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (go.activeInHierarchy && !mb.destroyed) WakeOne(mb);
            foreach (Transform child in go.transform.Children())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Wake(child.gameObject);
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            Message(mb, "OnDisable");
        }

        // The object has just become inactive in the hierarchy: OnDisable, and its coroutines stop.
        internal static void Sleep(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                Disable(mb);
                coroutines.RemoveAll(c => c.owner == mb);
            }
            foreach (Transform child in go.transform.Children())
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
        }

        internal static void RunStarts()
        {
            while (true)
            {
                var due = behaviours.Where(mb => !mb.started && mb.awoken && mb.running).ToList();
                if (due.Count == 0) return;
                foreach (var mb in due)
                {
                    if (mb.started || !mb.running) continue;
                    mb.started = true;
                    Message(mb, "Start");
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.live || !owner.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because " + owner.name + " is inactive");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Console.Error.WriteLine(co.owner.GetType().Name + " coroutine: " + e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.waitingFor = co.routine.Current;
            co.frame = Time.frameCount + 1;
            if (co.waitingFor is WaitForSeconds w) co.until = Time.time + w.seconds;
        }

        internal static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (!coroutines.Contains(co) || (co.waitingFor is WaitForEndOfFrame) != endOfFrame) continue;
                bool ready = co.waitingFor switch
                {
                    WaitForSeconds _ => Time.time >= co.until,
                    WaitForEndOfFrame _ => co.frame == Time.frameCount + 1,
                    Coroutine other => other.done,
                    AsyncOperation op => op.isDone,
                    _ => Time.frameCount >= co.frame,
                };
                if (ready) Advance(co);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new Pending { obj = obj, at = Time.time + t });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.live && go.activeInHierarchy) Sleep(go);
                foreach (Transform child in go.transform.Children()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                go.destroyed = true;
                objects.Remove(go);
                go.transform.DetachFromParent();
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken) Message(mb, "OnDestroy");
                    behaviours.Remove(mb);
                    coroutines.RemoveAll(x => x.owner == mb);
                    invokes.RemoveAll(x => x.owner == mb);
                }
                c.destroyed = true;
                // A Transform passed on its own is marked destroyed but stays on its object; Unity
                // instead refuses to destroy a Transform and logs an error.
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        internal static AsyncOperation RequestLoad(int index, bool additive)
        {
            var op = new AsyncOperation();
            loads.Add(new LoadRequest { index = index, additive = additive, op = op });
            return op;
        }

        internal static int IndexOf(string name)
        {
            foreach (var s in scenes) if (s.Value.name == name) return s.Key;
            Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded: it is not registered");
            return -1;
        }

        // Single destroys every root not kept by DontDestroyOnLoad, then builds the scene.
        internal static void Load(int index, bool additive)
        {
            if (!scenes.TryGetValue(index, out Scene scene)) return;
            if (!additive)
                foreach (var root in Host.Roots())
                    if (!root.keep) DestroyNow(root);
            loadedLevel = index;
            int before = objects.Count;
            building = true;
            try { scene.build(); }
            finally { building = false; }
            foreach (var go in objects.Skip(before).ToList())
                if (go.transform.parent == null && go.live && go.activeSelf) Wake(go);
        }

        // A deep copy of a GameObject with its children and components; references inside the
        // copied tree point at the copies. The copy keeps the original's active state and is placed
        // (at the original's place unless one is given) before it wakes.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            building = true;
            GameObject copy;
            try { copy = CopyTree(source, map); }
            finally { building = false; }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (copy.activeSelf) Wake(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            map[source] = go;
            map[source.transform] = go.transform;
            go.SetActive(source.activeSelf);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.Children())
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParentLocal(go.transform);
            }
            return go;
        }

        // Scripts keep their serialized fields (public or [SerializeField]); engine components keep all.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
            bool script = from.GetType().Assembly != typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (script && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    // Values other than Objects and Object arrays are copied by reference, so a
                    // List or a non-Object array field ends up shared between original and copy. A
                    // Dictionary field is shared the same way. Unity's serialization gives the
                    // copy its own list and does not copy a Dictionary at all.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object c)) return c;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }

        public static string loadedLevelName
        {
            get { return Engine.scenes.TryGetValue(Engine.loadedLevel, out var s) ? s.name : ""; }
        }

        public static int levelCount { get { return Engine.scenes.Count; } }

        public static void LoadLevel(int index) { Engine.RequestLoad(index, false); }

        public static void LoadLevel(string name) { LoadLevel(Engine.IndexOf(name)); }

        public static void LoadLevelAdditive(int index) { Engine.RequestLoad(index, true); }

        public static void LoadLevelAdditive(string name) { LoadLevelAdditive(Engine.IndexOf(name)); }

        public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoad(index, false); }

        public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(Engine.IndexOf(name)); }

        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Engine.RequestLoad(index, true); }

        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return LoadLevelAdditiveAsync(Engine.IndexOf(name)); }

        // No network here: the URL is printed.
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }
}
