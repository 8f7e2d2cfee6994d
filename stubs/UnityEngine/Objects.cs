// Part of the Unity engine stand-in: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns. A destroyed object compares equal to null.</summary>
    public class Object
    {
        static int lastId;

        internal int instanceId = ++lastId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other)
        {
            if (other == null)
                return destroyed;
            return other is Object o && this == o;
        }

        public override int GetHashCode() => instanceId;

        internal Object CopyAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = ++lastId;
            copy.destroyed = false;
            return copy;
        }

        /// <summary>Destroys the object at the end of the current frame (or host call).</summary>
        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Destroys the object once t seconds of game clock have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if ((object)obj != null)
                Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component c)
                go = c.owner;
            if ((object)go == null)
                return;
            Transform root = go.transform;
            while (root.parentTransform != null)
                root = root.parentTransform;
            root.owner.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);

        /// <summary>Components (or game objects) of the type on active objects of the scene.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.scene.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        found.Add(c);
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] found = FindObjectsOfType(typeof(T));
            T[] typed = new T[found.Length];
            Array.Copy(found, typed, found.Length);
            return typed;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            Object[] found = FindObjectsOfType(typeof(T));
            return found.Length > 0 ? (T)found[0] : null;
        }
    }

    /// <summary>A node of the scene: a name, a tag, an active flag and a list of components.
    /// Its first component is always its RectTransform.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool isPrefab;
        internal bool keepOnLoad;
        string tagValue = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            RectTransform rt = new RectTransform();
            rt.owner = this;
            components.Add(rt);
            Engine.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public string tag
        {
            get { return tagValue; }
            set { tagValue = value; }
        }

        public bool activeSelf => activeFlag;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentTransform)
                    if (!t.owner.activeFlag)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value)
                return;
            bool wasActive = activeInHierarchy;
            activeFlag = value;
            if (wasActive != activeInHierarchy)
                Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
                return transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default(T);
        }

        /// <summary>Depth first, this object included; inactive objects only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in go.transform.children)
                Collect(child.owner, includeInactive, found);
        }

        /// <summary>The first active object in the scene with the tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.scene)
                if (!go.destroyed && go.tagValue == tag && go.activeInHierarchy)
                    return go;
            return null;
        }
    }

    /// <summary>A part of a game object.</summary>
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public override string name
        {
            get { return (object)owner == null ? base.name : owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
    }

    /// <summary>A component that can be switched on and off.</summary>
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool awoken;       // Awake has been called
        internal bool started;      // Start has been called
        internal bool enabledState; // OnEnable has been called more recently than OnDisable

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                    return;
                enabledFlag = value;
                Engine.RefreshEnabled(this);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && (object)owner != null && owner.activeInHierarchy;
    }

    /// <summary>Base of the game's scripts. Messages (Awake, Start, Update...) are found by name.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method of that name after the given seconds of game clock.</summary>
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);

        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
    }

    /// <summary>Place of an object in the hierarchy. Layout is inert: nothing moves on its own.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent => parentTransform;

        public void SetParent(Transform parent) => Engine.Reparent(this, parent);

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
                throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            return children[index];
        }

        /// <summary>A direct child by name ("a/b" walks down), active or not; null if none.</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        public Transform FindChild(string n) => Find(n);

        public void SetAsFirstSibling()
        {
            List<Transform> siblings = parentTransform?.children;
            if (siblings != null)
            {
                siblings.Remove(this);
                siblings.Insert(0, this);
            }
            else if (Engine.scene.Remove(owner))
            {
                Engine.scene.Insert(0, owner);
            }
        }

        /// <summary>Enumerates a copy of the children, so destroying while iterating is safe.</summary>
        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    }

    /// <summary>The transform of every game object: a size and a few stored offsets.</summary>
    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Top }

        public Vector2 sizeDelta { get; set; }

        public Vector2 offsetMin { get; set; }

        public Vector2 offsetMax { get; set; }

        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);

        /// <summary>Stores the size along the edge's axis; the inset is ignored and nothing moves.</summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            if (edge == Edge.Left)
                sizeDelta = new Vector2(size, sizeDelta.y);
            else
                sizeDelta = new Vector2(sizeDelta.x, size);
        }
    }
}
