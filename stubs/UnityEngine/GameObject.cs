// Stand-in for the Unity engine: GameObjects, their components and the scene that holds them.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Every GameObject of the scene, in creation order. Prefab assets are not in it.
        /// </summary>
        internal static readonly List<GameObject> Scene = new List<GameObject>();

        readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Any string is accepted here, while Unity throws for a tag that the project does not
        /// define.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any number is kept here; Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// The one scene the stand-in holds.
        /// </summary>
        public SceneManagement.Scene scene => new SceneManagement.Scene();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Transform()) { }

        GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            transform.gameObject = this;
            components.Add(transform);
            Scene.Add(this);
        }

        /// <summary>
        /// Active GameObjects only, as in Unity.
        /// </summary>
        public static GameObject Find(string name) => Scene.FirstOrDefault(z => z.name == name && z.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => Scene.FirstOrDefault(z => z.tag == tag && z.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Also adds the components that the type's RequireComponent attributes name.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(require.type) == null)
                    AddComponent(require.type);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Wake();
            return component;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(z => type.IsInstanceOfType(z) && !z.destroyed);

        public T[] GetComponents<T>() => components.Where(z => !z.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        /// <summary>
        /// This object and its descendants, depth first; inactive ones only when asked for.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(z => z.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects on the way up are searched too, whereas Unity's
            // GetComponentInParent without includeInactive skips them.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool wasActive = activeInHierarchy;
            List<MonoBehaviour> awake = GetComponentsInChildren<MonoBehaviour>(true).Where(z => z.awake && z.enabled && z.gameObject.Reaches(this)).ToList();
            activeSelf = value;
            if (wasActive != activeInHierarchy)
                foreach (MonoBehaviour behaviour in awake)
                    behaviour.Send(value ? "OnEnable" : "OnDisable");
            if (value) WakeTree();
        }

        /// <summary>
        /// True when nothing between this object and the given ancestor is inactive itself.
        /// </summary>
        bool Reaches(GameObject ancestor) => this == ancestor || activeSelf && transform.parent.gameObject.Reaches(ancestor);

        internal void WakeTree()
        {
            foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
                behaviour.Wake();
        }

        /// <summary>
        /// GameObjects, or the components of type T, of this object alone.
        /// </summary>
        internal IEnumerable<T> Objects<T>() where T : Object => this is T self ? new[] { self } : GetComponents<T>();

        internal GameObject Clone(Transform parent)
        {
            var clone = new GameObject(name, (Transform)transform.CloneTo(null)) { tag = tag, layer = layer, activeSelf = activeSelf };
            clone.transform.SetParent(parent, false);
            foreach (Component component in components.Skip(1).Where(z => !z.destroyed))
            {
                Component copy = component.CloneTo(clone);
                if (copy is MonoBehaviour mb) mb.awake = mb.started = false;
                clone.components.Add(copy);
            }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Clone(clone.transform);
            return clone;
        }

        /// <summary>
        /// Removes the object, its components and its children from the scene.
        /// </summary>
        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList())
                child.gameObject.DestroyNow();
            // Only OnDestroy is sent; Unity first calls OnDisable on the enabled behaviours of an
            // active object.
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                if (behaviour.awake) behaviour.Send("OnDestroy");
            foreach (Component component in components)
                component.destroyed = true;
            destroyed = true;
            transform.parent?.children.Remove(transform);
            Scene.Remove(this);
        }

        internal void DestroyComponent(Component component)
        {
            // Destroying a Transform is ignored silently here, where Unity refuses it with an
            // error.
            if (component is Transform) return;
            if (component is MonoBehaviour behaviour && behaviour.awake) behaviour.Send("OnDestroy");
            component.destroyed = true;
            components.Remove(component);
        }
    }
}
