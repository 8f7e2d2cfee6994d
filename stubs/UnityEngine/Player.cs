// Part of the Unity engine stand-in: the player loop, scenes, cloning, and the Host API that drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>The player's state: the scene, the clock, pending invokes, destroys and loads.</summary>
    internal static class Engine
    {
        /// <summary>
        /// Every frame advances the clock by a fixed 0.1 s in this stub, unlike Unity, where the
        /// time between frames follows the real elapsed time.
        /// </summary>
        internal const double FrameSeconds = 0.1;
        const double Epsilon = 1e-6;
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        sealed class Timer
        {
            public Object target;
            public string method;
            public double due;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>(); // creation order
        static readonly List<GameObject> prefabs = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<Timer> destroys = new List<Timer>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        static string pendingScene;
        static int busy;        // depth of frames and host calls in progress
        static bool building;   // a scene builder is running: no Awake yet
        internal static long frames;
        internal static bool hasQuit;

        internal static double Now => frames * FrameSeconds;

        // ---- calls from the host -------------------------------------------------------------

        /// <summary>Runs a frame or host call; loads and destroys it asked for happen at its end.</summary>
        internal static void HostCall(Action action)
        {
            busy++;
            try
            {
                action();
            }
            finally
            {
                busy--;
            }
            if (busy == 0)
                EndOfCall();
        }

        static void EndOfCall()
        {
            busy++;
            try
            {
                RunDueDestroys();
            }
            finally
            {
                busy--;
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                HostCall(() => LoadNow(name));
            }
        }

        internal static void Frame()
        {
            frames++;
            keysNow = keysNext;
            keysNext = new HashSet<KeyCode>();
            List<Behaviour> all = AllBehaviours();
            foreach (Behaviour b in all)
            {
                if (!b.started && b.enabledState && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in all)
                if (b.started && b.enabledState && Live(b))
                    Send(b, "Update");
            RunDueInvokes();
            keysNow.Clear();
        }

        internal static void Broadcast(string message, params object[] args)
        {
            foreach (Behaviour b in AllBehaviours())
                if (b.awoken && Live(b) && b.owner.activeInHierarchy)
                    Send(b, message, args);
        }

        internal static void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            hasQuit = true;
        }

        internal static void Reset(Assembly[] domain)
        {
            foreach (GameObject go in scene.Concat(prefabs).ToArray())
                if (!go.destroyed)
                    MarkDestroyed(go.transform);
            scene.Clear();
            prefabs.Clear();
            invokes.Clear();
            destroys.Clear();
            keysNow.Clear();
            keysNext.Clear();
            pendingScene = null;
            busy = 0;
            building = false;
            frames = 0;
            hasQuit = false;
            Advertisement.TestResult = null;
            PlayerPrefs.Reload();
            ResetStatics(domain ?? new Assembly[0]);
        }

        // ---- scenes ----------------------------------------------------------------------

        internal static void RegisterScene(string name, Action build) => builders[name] = build;

        internal static void RequestScene(string name)
        {
            // An unregistered scene name throws here, while Unity logs an error and loads nothing.
            if (!builders.ContainsKey(name))
                throw new ArgumentException("Scene '" + name + "' was not registered with Host.RegisterScene.");
            // During a frame or host call the load waits until that call ends, and outside any
            // call it finishes before LoadScene returns; Unity never finishes a LoadScene before
            // the next frame.
            if (busy > 0)
                pendingScene = name;
            else
                HostCall(() => LoadNow(name));
        }

        static void LoadNow(string name)
        {
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed && go.transform.parentTransform == null && !go.keepOnLoad)
                    DestroyNow(go);

            building = true;
            try
            {
                builders[name]();
            }
            finally
            {
                building = false;
            }

            GameObject[] objects = scene.ToArray();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b && !b.awoken && Live(b) && go.activeInHierarchy)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                }
            }
            foreach (GameObject go in objects)
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b)
                        RefreshEnabled(b);
        }

        // ---- lifecycle -------------------------------------------------------------------

        static bool Live(Component c) =>
            !c.destroyed && (object)c.owner != null && !c.owner.destroyed && !c.owner.isPrefab;

        static List<Behaviour> AllBehaviours()
        {
            List<Behaviour> all = new List<Behaviour>();
            foreach (GameObject go in scene.ToArray())
                foreach (Component c in go.components)
                    if (c is Behaviour b)
                        all.Add(b);
            return all;
        }

        static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            void Visit(Transform t)
            {
                list.Add(t.owner);
                foreach (Transform child in t.children)
                    Visit(child);
            }
            Visit(root.transform);
            return list;
        }

        static List<Behaviour> SubtreeBehaviours(GameObject root)
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in Subtree(root))
                foreach (Component c in go.components)
                    if (c is Behaviour b)
                        list.Add(b);
            return list;
        }

        /// <summary>After a change of activity: Awake the newly active (unless a builder runs),
        /// then OnEnable/OnDisable where the enabled state changed.</summary>
        internal static void Refresh(GameObject root)
        {
            List<Behaviour> list = SubtreeBehaviours(root);
            if (!building)
            {
                foreach (Behaviour b in list)
                {
                    if (!b.awoken && Live(b) && b.owner.activeInHierarchy)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                }
            }
            foreach (Behaviour b in list)
                RefreshEnabled(b);
        }

        internal static void RefreshEnabled(Behaviour b)
        {
            bool wanted = b.awoken && Live(b) && b.enabledFlag && b.owner.activeInHierarchy;
            if (wanted == b.enabledState)
                return;
            b.enabledState = wanted;
            Send(b, wanted ? "OnEnable" : "OnDisable");
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b && !building && Live(b) && b.owner.activeInHierarchy)
            {
                b.awoken = true;
                Send(b, "Awake");
                RefreshEnabled(b);
            }
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            if (parent == t.parentTransform)
                return;
            for (Transform p = parent; p != null; p = p.parentTransform)
                if (p == t)
                    throw new InvalidOperationException("Cannot parent a transform under itself.");
            bool wasActive = t.owner.activeInHierarchy;
            t.parentTransform?.children.Remove(t);
            t.parentTransform = parent;
            parent?.children.Add(t);
            if (wasActive != t.owner.activeInHierarchy)
                Refresh(t.owner);
        }

        internal static void MakePrefab(GameObject go)
        {
            go.transform.parentTransform?.children.Remove(go.transform);
            go.transform.parentTransform = null;
            foreach (GameObject o in Subtree(go))
            {
                o.isPrefab = true;
                scene.Remove(o);
            }
            prefabs.Add(go);
            foreach (Behaviour b in SubtreeBehaviours(go))
                RefreshEnabled(b);
        }

        // ---- messages --------------------------------------------------------------------

        /// <summary>The most derived method of that name and parameter count, private ones and
        /// base classes included.</summary>
        static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            (Type, string, int) key = (type, name, parameterCount);
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(AnyInstance))
                    if (m.Name == name && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
            methods[key] = found;
            return found;
        }

        static void Send(Behaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m != null)
                Call(m, b, args);
        }

        /// <summary>As in Unity, an exception from a script is logged and the player goes on.</summary>
        static void Call(MethodInfo m, Object target, object[] args)
        {
            try
            {
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        // ---- invokes and destroys --------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour target, string method, float seconds) =>
            invokes.Add(new Timer { target = target, method = method, due = Now + seconds });

        internal static void CancelInvokes(MonoBehaviour target, string method) =>
            invokes.RemoveAll(i => ReferenceEquals(i.target, target) && i.method == method);

        static void RunDueInvokes()
        {
            List<Timer> due = invokes.Where(i => i.due <= Now + Epsilon).OrderBy(i => i.due).ToList();
            foreach (Timer timer in due)
            {
                if (!invokes.Remove(timer) || timer.target.destroyed)
                    continue;
                MethodInfo m = FindMethod(timer.target.GetType(), timer.method, 0);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + timer.target.GetType().Name + "." + timer.method + " couldn't be called.");
                else
                    Call(m, timer.target, null);
            }
        }

        internal static void ScheduleDestroy(Object obj, float seconds)
        {
            destroys.Add(new Timer { target = obj, due = Now + seconds });
            if (busy == 0 && seconds <= 0f)
                EndOfCall();
        }

        static void RunDueDestroys()
        {
            while (true)
            {
                List<Timer> due = destroys.Where(d => d.due <= Now + Epsilon).ToList();
                if (due.Count == 0)
                    return;
                destroys.RemoveAll(due.Contains);
                foreach (Timer d in due)
                    DestroyNow(d.target);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                List<Behaviour> list = SubtreeBehaviours(go);
                foreach (Behaviour b in list)
                    Disable(b);
                foreach (Behaviour b in list)
                    if (b.awoken && !b.destroyed)
                        Send(b, "OnDestroy");
                go.transform.parentTransform?.children.Remove(go.transform);
                MarkDestroyed(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                    return; // a transform goes only with its game object
                if (c is Behaviour b)
                {
                    Disable(b);
                    if (b.awoken)
                        Send(b, "OnDestroy");
                }
                c.owner.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
            invokes.RemoveAll(i => i.target.destroyed);
        }

        static void Disable(Behaviour b)
        {
            if (!b.enabledState)
                return;
            b.enabledState = false;
            Send(b, "OnDisable");
        }

        static void MarkDestroyed(Transform t)
        {
            foreach (Transform child in t.children)
                MarkDestroyed(child);
            scene.Remove(t.owner); // before marking: a destroyed object equals every other one
            t.owner.destroyed = true;
            foreach (Component c in t.owner.components)
                c.destroyed = true;
        }

        // ---- Instantiate -----------------------------------------------------------------

        static readonly HashSet<Type> engineBases = new HashSet<Type>
        {
            typeof(Component), typeof(Behaviour), typeof(MonoBehaviour)
        };

        static readonly HashSet<FieldInfo> hierarchyFields = new HashSet<FieldInfo>
        {
            typeof(Transform).GetField(nameof(Transform.parentTransform), AnyInstance),
            typeof(Transform).GetField(nameof(Transform.children), AnyInstance),
        };

        internal static Object Clone(Object original)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go)
                return CloneHierarchy(go, out _);
            if (original is Component c)
            {
                CloneHierarchy(c.owner, out Dictionary<object, Object> map);
                return map[c];
            }
            Object copy = original.CopyAsset();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CloneHierarchy(GameObject original, out Dictionary<object, Object> map)
        {
            map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject root = CopyObject(original, null, map, sources);
            root.name = original.name + "(Clone)";
            foreach (Component source in sources)
                CopyFields(source, (Component)map[source], map);
            if (!building && root.activeInHierarchy)
                Refresh(root);
            return root;
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, Object> map, List<Component> sources)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeFlag = source.activeFlag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            sources.Add(source.transform);
            for (int i = 1; i < source.components.Count; i++)
            {
                Component from = source.components[i];
                Component to = (Component)Activator.CreateInstance(from.GetType(), true);
                to.owner = copy;
                copy.components.Add(to);
                map[from] = to;
                sources.Add(from);
            }
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            foreach (Transform child in source.transform.children)
                CopyObject(child.owner, copy.transform, map, sources);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, Object> map)
        {
            for (Type t = from.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                    if (!hierarchyFields.Contains(f))
                        f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour fb)
                ((Behaviour)to).enabledFlag = fb.enabledFlag;
        }

        /// <summary>A field's value for the clone: references into the copied hierarchy point at
        /// the copies, events start empty, arrays and lists are copied.</summary>
        static object Remap(object value, Dictionary<object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case UnityEventBase e:
                    // A UnityEvent field starts with no listeners in the clone, while Unity's
                    // Instantiate copies the persistent listeners serialized on it.
                    return Activator.CreateInstance(e.GetType());
                case Delegate _:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a when a.Rank == 1:
                    Array newArray = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < newArray.Length; i++)
                            newArray.SetValue(Remap(newArray.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        newList.Add(Remap(item, map));
                    return newList;
                default:
                    return value;
            }
        }

        // ---- Reset of the game's statics -------------------------------------------------

        static void ResetStatics(Assembly[] domain)
        {
            HashSet<Assembly> assemblies = new HashSet<Assembly>(domain.Where(a => a != null && a != typeof(Engine).Assembly));
            List<Type> types = new List<Type>();
            HashSet<Type> closed = new HashSet<Type>();
            foreach (Assembly assembly in assemblies)
            {
                Type[] found;
                try
                {
                    found = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    found = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type t in found)
                {
                    if (!t.ContainsGenericParameters)
                        types.Add(t);
                    for (Type b = t.BaseType; b != null; b = b.BaseType)
                        if (b.IsConstructedGenericType && !b.ContainsGenericParameters
                            && assemblies.Contains(b.GetGenericTypeDefinition().Assembly) && closed.Add(b))
                            types.Add(b);
                }
            }
            foreach (Type t in types)
            {
                if (t.Name.StartsWith("<PrivateImplementationDetails>", StringComparison.Ordinal))
                    continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsByRefLike && !f.FieldType.IsPointer)
                        f.SetValue(null, null); // null gives a value type its default
                RunTypeInitializer(t);
            }
        }

        /// <summary>Runs the static constructor again. Reflection's Invoke would skip a type
        /// already initialized, so a small emitted method calls it directly.</summary>
        static void RunTypeInitializer(Type t)
        {
            ConstructorInfo initializer = t.TypeInitializer;
            if (initializer == null)
                return;
            DynamicMethod method = new DynamicMethod("Rerun" + t.Name, null, Type.EmptyTypes, typeof(Engine).Module, true);
            ILGenerator il = method.GetILGenerator();
            il.Emit(OpCodes.Call, initializer);
            il.Emit(OpCodes.Ret);
            ((Action)method.CreateDelegate(typeof(Action)))();
        }

        // ---- the text screen -------------------------------------------------------------

        /// <summary>Scene objects depth first with their depth; visibleOnly skips inactive and
        /// off-screen objects together with their children.</summary>
        internal static IEnumerable<(GameObject go, int depth)> Walk(bool visibleOnly)
        {
            List<(GameObject, int)> list = new List<(GameObject, int)>();
            void Visit(Transform t, int depth)
            {
                if (visibleOnly && (!t.owner.activeFlag || Math.Abs(t.localPosition.x) >= Screen.width))
                    return;
                list.Add((t.owner, depth));
                foreach (Transform child in t.children)
                    Visit(child, depth + 1);
            }
            foreach (GameObject go in scene.ToArray())
                if (go.transform.parentTransform == null)
                    Visit(go.transform, 0);
            return list;
        }

        internal static string Describe(GameObject go)
        {
            StringBuilder line = new StringBuilder(go.name);
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled)
                line.Append(" \"").Append(OneLine(text.text)).Append('"');
            Button button = go.GetComponent<Button>();
            if (button != null)
                line.Append(button.interactable && button.enabled ? " [button]" : " [button, not tappable]");
            Scrollbar bar = go.GetComponent<Scrollbar>();
            if (bar != null)
                line.Append(" [bar ").Append(bar.size.ToString("0.00", CultureInfo.InvariantCulture)).Append(']');
            InputField input = go.GetComponent<InputField>();
            if (input != null)
                line.Append(" [input \"").Append(OneLine(input.text)).Append("\"]");
            Image image = go.GetComponent<Image>();
            Color32 colour = image != null ? image.color : Color.white;
            if (colour.r != 255 || colour.g != 255 || colour.b != 255)
                line.Append($" [colour {colour.r:X2}{colour.g:X2}{colour.b:X2}]");
            // What the game blinks (its XTweenBlink, which this assembly doesn't know) shows highlighted.
            if (go.components.Any(c => c is Behaviour b && b.enabled && c.GetType().Name == "XTweenBlink"))
                line.Append(" [highlighted]");
            return line.ToString();
        }

        static string OneLine(string s) => (s ?? "").Replace("\r", "").Replace("\n", "\\n");

        /// <summary>A tap: every enabled click handler of the object, or of its nearest ancestor
        /// that has one.</summary>
        internal static void Click(GameObject go)
        {
            if (Object.IsNull(go) || go.isPrefab || !go.activeInHierarchy)
                return;
            for (Transform t = go.transform; t != null; t = t.parentTransform)
            {
                List<IPointerClickHandler> handlers = t.owner.components
                    .Where(c => c is IPointerClickHandler && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    .Cast<IPointerClickHandler>().ToList();
                if (handlers.Count == 0)
                    continue;
                PointerEventData data = new PointerEventData();
                foreach (IPointerClickHandler handler in handlers)
                    handler.OnPointerClick(data);
                return;
            }
        }
    }

    /// <summary>What a console host or a test uses to drive the player.</summary>
    public static class Host
    {
        /// <summary>Registers the code that builds a scene (new GameObject, AddComponent, fields).</summary>
        public static void RegisterScene(string name, Action build) => Engine.RegisterScene(name, build);

        /// <summary>A fresh player session: no objects, clock at 0, PlayerPrefs reloaded, and the
        /// statics of the given assemblies back to their initial values.</summary>
        public static void Reset(params Assembly[] domain) => Engine.Reset(domain);

        /// <summary>Runs frames of 0.1 s until the seconds have passed (at least one frame).</summary>
        public static void Step(float seconds)
        {
            int count = Math.Max(1, (int)Math.Ceiling(seconds / Engine.FrameSeconds - 1e-4));
            for (int i = 0; i < count; i++)
                Engine.HostCall(Engine.Frame);
        }

        /// <summary>Taps the object: its click handlers, or those of its nearest ancestor that has some.</summary>
        public static void Tap(GameObject go) => Engine.HostCall(() => Engine.Click(go));

        /// <summary>Input.GetKeyUp(key) is true during the next frame only.</summary>
        public static void KeyUp(KeyCode key) => Engine.keysNext.Add(key);

        public static void Pause(bool paused) => Engine.HostCall(() =>
        {
            Engine.Broadcast("OnApplicationPause", paused);
            if (paused)
                PlayerPrefs.Save();
        });

        public static void Quit() => Engine.HostCall(Application.Quit);

        public static bool HasQuit => Engine.hasQuit;

        /// <summary>The visible objects, one a line, indented two spaces per depth.</summary>
        public static string Print()
        {
            StringBuilder screen = new StringBuilder();
            foreach ((GameObject go, int depth) in Engine.Walk(true))
                screen.Append(' ', depth * 2).Append(Engine.Describe(go)).Append('\n');
            return screen.ToString();
        }

        /// <summary>The first visible object of that name (as Print shows them), or null.</summary>
        public static GameObject Find(string name) =>
            Engine.Walk(true).Select(e => e.go).FirstOrDefault(go => go.name == name);

        /// <summary>The first object of that name in the scene, active or not, or null.</summary>
        public static GameObject FindAny(string name) =>
            Engine.Walk(false).Select(e => e.go).FirstOrDefault(go => go.name == name);

        /// <summary>Takes the object and its children out of the scene, to be cloned later.</summary>
        public static void MakePrefab(GameObject go) => Engine.MakePrefab(go);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at once, or at the end of the frame or host call in progress.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}
