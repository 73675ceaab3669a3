/*
 * Adds transform lookups: a name search that can descend the whole hierarchy, and a lazy
 * enumeration of direct children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Extensions {
    public static class TransformExtension {
        /// <summary>
        /// DFS-search if we couldnt find the direct object
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="name"></param>
        /// <param name="deepSearch"></param>
        /// <returns></returns>
        public static Transform Find(this Transform transform, string name, bool deepSearch = false) {
            // Direct children are checked first, and a hit is returned at once, even with
            // deepSearch.
            Transform aim = transform.Find(name);
            if (aim || !deepSearch) return aim;
            
            // Recurses depth-first into each child in order, so a deep match under an earlier
            // child wins over a shallower one under a later child.
            for (int i = 0; i < transform.childCount; i++) if((aim = transform.GetChild(i).Find(name, deepSearch))) return aim;
            
            return null;
        }

        public static IEnumerable<Transform> Children(this Transform transform) {
            // childCount is read on each step, so children added or removed during enumeration
            // change what is yielded.
            for (int i = 0; i < transform.childCount; i++) yield return transform.GetChild(i);
        }
    }
}
