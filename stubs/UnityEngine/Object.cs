// Stand-in for the Unity engine: the base object, components and behaviours. Objects that are
// destroyed compare equal to null, as in Unity.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object obj) => !IsNull(obj);

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : (object)a == b;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        static bool IsNull(Object obj) => (object)obj == null || obj.destroyed;

        /// <summary>
        /// The object goes at the end of the frame, or once t seconds of game time have passed.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Frames.Destroy(obj, Time.time + t);

        /// <summary>
        /// Keeps the object's root through SceneManager.LoadScene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.keptOnLoad = true;
        }

        /// <summary>
        /// Clones a GameObject (or a component's GameObject) with its children into the scene.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            if (original is Component component)
                return Instantiate(component.gameObject, parent).GetComponent(original.GetType()) as T;
            GameObject source = original as GameObject;
            GameObject clone = source.Clone(parent);
            clone.name = source.name + "(Clone)";
            clone.WakeTree();
            return clone as T;
        }

        /// <summary>
        /// Active objects of the scene only, as in Unity.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.Scene.Where(z => z.activeInHierarchy).SelectMany(z => z.Objects<T>()).ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal virtual Component CloneTo(GameObject owner)
        {
            // Field values are copied as they are; references to other objects are not remapped.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awake && gameObject.activeInHierarchy)
                    mb.Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    /// <summary>
    /// Unity's messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationQuit)
    /// are found by name on the script, public or not, and called by the frame driver.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Frames.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => Frames.Invoke(this, methodName, Time.time + time);

        internal void Send(string message)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method == null) continue;
                // As in Unity, an exception in a script is logged and the frame goes on.
                try { method.Invoke(this, null); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
        }

        /// <summary>
        /// Awake and OnEnable, once, when the behaviour is first active.
        /// </summary>
        internal void Wake()
        {
            if (awake || !gameObject.activeInHierarchy) return;
            awake = true;
            Send("Awake");
            if (enabled) Send("OnEnable");
        }
    }

    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal float resumeAt;
        internal Coroutine waitFor;
        internal bool done;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
