using Renlavex.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;

namespace Renlavex.Extensions {
    /// <summary>
    /// Scene-tree search helpers. The tree searches are breadth-first, so shallower matches are
    /// found before deeper ones, and every search includes the starting object itself.
    /// </summary>
    public static class GameObjectExtension {
        /// <summary>
        /// search with breadth-first
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static List<GameObject> FindTag(this GameObject gameObject, string tag) {
            // Holds every match in the order the search reaches it: depth by depth, siblings in
            // child order.
            List<GameObject> taggedObject = new List<GameObject>();
            Queue<Transform> q = new Queue<Transform>();  //references all transform components for BFS
            q.Enqueue(gameObject.transform);

            while (q.Count > 0) {
                Transform t = q.Dequeue();  //retrieve the first in the queue
                if (t.tag.Equals(tag)) taggedObject.Add(t.gameObject);  //gets the object if it has the same tag

                //მივდიოთ ცალონშივე გვერდითა განშტოებებშე
                for (int i = 0; i < t.childCount; i++) q.Enqueue(t.GetChild(i));
            }

            return taggedObject;
        }

        /// <summary>
        /// does a breadth-first search if object includes given ame.
        /// </summary>
        /// <param name="gameobject">current object</param>
        /// <param name="name">given name</param> only wildcard inclushion
        public static GameObject FindRecursive(this GameObject gameobject, string name) {
            Queue<Transform> q = new Queue<Transform>();
            q.Enqueue(gameobject.transform);

            // Placeholder that is always replaced by one of the two branches below.
            Func<string, bool> match = x => false;

            // Every '*' is removed and the rest is matched as a substring, so "*hand*" matches
            // "hand_l" and "my_hand". A name made only of '*' matches every object, so the start
            // object is returned.
            if (name.Contains('*')) match = x => x.Contains(name.Replace("*", string.Empty));  //for inclusion of the given key inside the name
            else match = x => x == name;   //only the exact one

            while (q.Count > 0) {
                Transform t = q.Dequeue();  //retrieve the first in the queue
                // The start object is tested first, so it wins when its own name matches.
                if (match(t.name)) return t.gameObject;

                for (int i = 0; i < t.childCount; i++) q.Enqueue(t.GetChild(i));
            }
            
            return null;
        }

        /// <summary>
        /// recursively search parents of given object to match the name
        /// </summary>
        /// <param name="gameobject"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static GameObject FindInverse(this GameObject gameobject, string name) {
            // Walks up the parent chain only. Each node has at most one parent, so the queue never
            // holds more than one entry.
            Queue<Transform> q = new Queue<Transform>();
            q.Enqueue(gameobject.transform);

            while (q.Count > 0) {
                Transform t = q.Dequeue();

                if (name == t.name) return t.gameObject;
                // The loop ends at the scene root, whose parent is null; the result is then null.
                if (t.parent) q.Enqueue(t.parent);
            }

            return null;
        }

        /// <summary>
        /// Result slots follow the order of names. An unfound name leaves its slot null, and a
        /// duplicated name fills its slots in order, shallowest object first.
        /// </summary>
        public static GameObject[] Find(this GameObject gameobject, params string[] names) {
            GameObject[] objects = new GameObject[names.Length];
            Queue<Transform> q = new Queue<Transform>();

            List<string> lst = names.ToList();
            q.Enqueue(gameobject.transform);

            while (q.Count > 0) {
                Transform t = q.Dequeue();
                // Each name is removed once it is found, so only the shallowest object with that
                // name is kept.
                if (lst.Contains(t.name)) {
                    // Looks up the first empty slot for the name in the original array, because lst
                    // shrinks as names are removed.
                    objects[Enumerable.Range(0, names.Length).First(i => names[i] == t.name && objects[i] is null)] = t.gameObject;
                    lst.Remove(t.name);

                    //got all
                    if (lst.Count == 0) return objects;
                }

                for (int i = 0; i < t.childCount; i++) q.Enqueue(t.GetChild(i));
            }

            // Reached when some names were never found. With no names at all, the first object
            // still gets tested and an empty array is returned.
            return objects;
        }

        /// <summary>
        /// bfs-search within the given game object for the component T.
        /// </summary>
        /// <param name="gameobject"></param>
        /// <returns></returns>
        public static List<T> Find<T>(this GameObject gameobject) {
            List<T> obj = new List<T>(); ;
            Queue<Transform> q = new Queue<Transform>();
            q.Enqueue(gameobject.transform);

            while (q.Count > 0) {
                Transform t = q.Dequeue();  //retrieve the first in the queue
                // Only the first component of type T on each object is collected.
                if (t.GetComponent<T>() != null) {
                    obj.Add(t.GetComponent<T>());
                }

                for (int i = 0; i < t.childCount; i++) q.Enqueue(t.GetChild(i));
            }

            return obj;
        }

        /// <summary>
        /// Ignores obj and searches every loaded object of type T, including inactive and non-scene
        /// ones. Which of several objects with the same name is returned is not defined here.
        /// </summary>
        public static GameObject Find<T>(this GameObject obj, string name) where T : MonoBehaviour {
            Component component = Resources.FindObjectsOfTypeAll<T>().FirstOrDefault(z => z.name == name);
            return component?.gameObject;
        }

        /// <summary>
        /// adjust the given game object of the given camera with a particular layer.
        /// </summary>
        /// <param name="gameobject"></param>
        /// <param name="texture"></param>
        /// <param name="left"></param>
        public static void AdjustFocus(this GameObject gameobject, RenderTexture texture, bool left = true) {
            // Requires an Entity with a FocusCamera on this object, otherwise this throws on cam.
            Camera cam = gameobject.Entity().FocusCamera;
            string layer = left ? "Left" : "Right";

            //change layer of the object
            gameobject.ChangeLayer(LayerMask.NameToLayer(layer), gameobject.transform);

            //change settings
            cam.targetTexture = texture;
            cam.gameObject.SetActive(true);
            // Culling mask bit for the layer, e.g. layer 9 gives 1 << 9 = 512. If the layer name
            // is missing from project settings, NameToLayer gives -1.
            cam.cullingMask = 1 << LayerMask.NameToLayer(layer);
        }

        /// <summary>
        /// Undoes AdjustFocus, but every object in the subtree is set to defaultLayer, not its
        /// previous layer.
        /// </summary>
        public static void ClearFocus(this GameObject gameobject, int defaultLayer = 0) {
            Camera cam = gameobject.Entity().FocusCamera;

            cam.gameObject.SetActive(false);
            gameobject.ChangeLayer(defaultLayer, gameobject.transform);
        }

        /// <summary>
        /// depth-first search through the target object
        /// </summary>
        /// <param name="gameobject"></param>
        /// <param name="layer"></param>
        /// <param name="obj"></param>
        private static void ChangeLayer(this GameObject gameobject, int layer, Transform obj) {
            obj.gameObject.layer = layer;
            // The gameobject argument only carries the extension call; the layer is applied to obj
            // and each of its descendants.
            foreach(Transform child in obj.transform) gameobject.ChangeLayer(layer, child);
        }

        /// <summary>
        /// send gameobject to limbo
        /// </summary>
        /// <param name="gameobject"></param>
        public static void Banish(this GameObject gameobject) {
            // Requires an active object named "Limbo" in the scene, because GameObject.Find skips
            // inactive objects. It keeps the item at Limbo's origin with no rotation.
            gameobject.transform.SetParent(GameObject.Find("Limbo").transform);
            gameobject.transform.localPosition = Vector3.zero;
            gameobject.transform.localRotation = Quaternion.identity;
        }

        public static Interactable Interactable(this GameObject gameobject) {
            Interactable interact = gameobject.GetComponent<Interactable>();
            // Falls back to the Interactable reached through an InteractableMouseEvent on the same
            // object; returns null if neither component is there. Unity's == null, unlike "is null"
            // and "?.", also catches the placeholder that GetComponent gives in the editor.
            if(interact == null) {
                InteractableMouseEvent mouseEvent = gameobject.GetComponent<InteractableMouseEvent>();
                interact = mouseEvent != null ? mouseEvent.Interactable() : null;
            }

            return interact;
        }

        public static SurfacePosition HasSurface(this GameObject gameobject) {
            // Also searches children and returns the component itself, not a bool.
            return gameobject.GetComponentInChildren<SurfacePosition>();
        }

        public static Item Item(this GameObject gameobject) {
            return gameobject.GetComponent<Item>();
        }

        public static Entity Entity(this GameObject gameobject) {
            return gameobject.GetComponent<Entity>();
        }

        public static Place CurrentPlace(this GameObject gameobject) {
            return gameobject.GetComponentInParent<Place>();
        }

        public static Place Place(this GameObject gameobject) {
            return gameobject.GetComponent<Place>();
        }

        public static Character Character(this GameObject gameobject) {
            return gameobject.GetComponent<Character>();
        }

        public static Furniture Furniture(this GameObject gameobject) {
          return gameobject.GetComponent<Furniture>();
        }

        /// <summary>
        /// resets object's position to initial
        /// </summary>
        /// <param name="transform"></param>
        public static void Banish(this Transform transform) {
            // Unlike the GameObject overload, this leaves the local rotation unchanged.
            transform.SetParent(GameObject.Find("Limbo").transform);
            transform.localPosition = Vector3.zero;
        }

        public static Interactable Interactable(this Transform transform) {
            return transform.GetComponent<Interactable>();
        }

        public static Position Position(this Transform transform) {
            return transform.GetComponent<Position>();
        }

        public static Entity Entity(this Transform transform) {
            return transform.GetComponent<Entity>();
        }

        public static Character Character(this Transform transform) {
            return transform.GetComponent<Character>();
        }

        public static bool IsMale(this GameObject character) {
            // Unity's implicit Transform-to-bool conversion: true when a direct child named
            // "MaleModels" exists.
            return character.transform.Find("MaleModels");
        }
    }
}
