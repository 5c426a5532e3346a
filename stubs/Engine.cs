// Stand-in for Unity's player loop and its services: Time, Application, Debug, Input, Resources.
// Engine is the host's side: it registers scene builders, runs one frame per Step and loads levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double at; public int frame; }
        class Pending { public Object target; public string method; public double at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Pending> invokes = new List<Pending>(), destroys = new List<Pending>();
        internal static string levelToLoad;
        static double now;
        static int frame;

        public static void Reset()
        {
            foreach (GameObject g in objects)
                foreach (Object o in g.components.Prepend<Object>(g))
                    o.destroyed = true;
            objects.Clear(); scenes.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
            Resources.assets.Clear();
            Physics2D.Reset();
            Input.EndFrame();
            Input.axes.Clear();
            now = 0; frame = 0; Time.time = 0;
            levelToLoad = null;
            Application.hasQuit = false;
        }

        // One frame: Awake/OnEnable and Start, FixedUpdate, physics, Update, coroutines, Invoke, destroys, level load.
        public static void Step(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.time = (float)now;
            Time.deltaTime = deltaTime;
            bool again = true;
            while (again)
            {
                WakeAll();
                Behaviour[] toStart = Live().Where(b => !b.started && b.enabled).ToArray();
                foreach (Behaviour b in toStart) { b.started = true; Send(b, "Start"); }
                again = toStart.Length > 0;
            }
            // FixedUpdate runs exactly once per step with the frame's deltaTime, unlike Unity,
            // which runs it zero or more times per frame on a fixed timestep.
            SendAll("FixedUpdate");
            Physics2D.Step(deltaTime);
            SendAll("Update");
            // A coroutine stops here only when its owner is destroyed; Unity also stops it when
            // the owner's GameObject is deactivated.
            foreach (Routine r in routines.ToArray())
                if (!r.owner) routines.Remove(r);
                else if (r.frame < frame && now + 1e-6 >= r.at) Advance(r);
            foreach (Pending p in Due(invokes))
                if (p.target) Send((Component)p.target, p.method);
            foreach (Pending p in Due(destroys))
                Kill(p.target);
            Input.EndFrame();
            string level = levelToLoad;
            levelToLoad = null;
            if (level != null) Load(level);
        }

        static void Load(string level)
        {
            foreach (GameObject g in objects.ToArray())
                if (!Kept(g)) Kill(g);
            Action build;
            if (scenes.TryGetValue(level, out build)) build();
            else Debug.LogError("Level '" + level + "' is not registered");
            WakeAll();
        }

        static bool Kept(GameObject g) { return g.kept || (g.transform.parent != null && Kept(g.transform.parent.gameObject)); }

        static IEnumerable<Behaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToArray();
        }

        static void WakeAll()
        {
            foreach (Behaviour b in Live().Where(b => !b.awoken)) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
            // OnEnable is sent even to a behaviour whose enabled is false, unlike Unity, which
            // calls it only on enabled components.
            Send(b, "OnEnable");
        }

        internal static void Enable(GameObject g)
        {
            foreach (Behaviour b in g.GetComponents<Behaviour>())
                if (b.awoken) Send(b, "OnEnable"); else Wake(b);
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) Enable(child.gameObject);
        }

        static void SendAll(string method)
        {
            foreach (Behaviour b in Live())
                if (b.started && b.enabled && b) Send(b, method);
        }

        internal static void Send(Component target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.at = now + (wait == null ? 0 : wait.seconds);
            r.frame = frame;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Pending { target = owner, method = method, at = now + delay });
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj) destroys.Add(new Pending { target = obj, at = now + delay });
        }

        static Pending[] Due(List<Pending> list)
        {
            Pending[] due = list.Where(p => now + 1e-6 >= p.at).ToArray();
            list.RemoveAll(due.Contains);
            return due;
        }

        static void Kill(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                // Only OnDestroy is sent; Unity calls OnDisable first on an enabled, active
                // component.
                if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            if (!(obj is GameObject g)) return;
            foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component k in g.components.ToArray()) Kill(k);
            g.transform.parent = null;
            objects.Remove(g);
        }

        // Instantiate: copies the hierarchy and its components' fields, pointing references inside it at the copies.
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = f.GetValue(c) as Object, mapped;
                        if (!ReferenceEquals(value, null) && map.TryGetValue(value, out mapped)) f.SetValue(c, mapped);
                    }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(original.name);
            g.SetActive(original.activeSelf);
            g.transform.parent = parent;
            map[original] = g;
            map[original.transform] = g.transform;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localScale = original.transform.localScale;
            g.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private ones too, and shares lists and
                // dictionaries with the original; Unity's Instantiate copies only serialized
                // fields and gives the clone its own lists.
                Component k = (Component)c.Clone();
                Behaviour b = k as Behaviour;
                // The clone's Awake waits for the next step or level load, whereas Unity runs it
                // inside Instantiate when the clone is active.
                if (b != null) b.awoken = b.started = false;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, g.transform, map);
            return g;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static bool hasQuit { get; internal set; }
        public static void LoadLevel(string name) { Engine.levelToLoad = name; }
        public static void Quit() { hasQuit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// An unknown axis or button reads as 0 or false here; Unity throws ArgumentException for
        /// one not set up in the input manager.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        // The host's side: an axis keeps its value; a button or key is down for the next frame.
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void PressButton(string buttonName) { buttons.Add(buttonName); }
        public static void PressKey(KeyCode key) { keys.Add(key); }
        internal static void EndFrame() { buttons.Clear(); keys.Clear(); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { Object o; return path != null && assets.TryGetValue(path, out o) ? o : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        // The host's side: an asset is taken out of the scene, so it gets no messages.
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            GameObject g = asset as GameObject;
            if (g != null) RemoveFromScene(g);
        }

        static void RemoveFromScene(GameObject g)
        {
            Engine.objects.Remove(g);
            foreach (Transform child in g.transform.children) RemoveFromScene(child.gameObject);
        }
    }
}
