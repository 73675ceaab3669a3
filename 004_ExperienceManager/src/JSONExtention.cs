/*
 * LINQ-style helpers over SimpleJSON arrays: both Select overloads lazily map each element of a
 * node's AsArray, one casting it to X, the other passing AsObject, and AsEnumerable yields each
 * element's Value string.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;

namespace ExperienceManager
{
    public static class JSONExtention
    {
        public static IEnumerable<T> Select<T,X>(this JSONNode array, Func<X,T> func) where X: JSONNode
        {
            // foreach casts each item to X, so an element of another type throws
            // InvalidCastException during enumeration.
            foreach (X item in array.AsArray)
            {
                yield return func(item);
            }
        }

        public static IEnumerable<T> Select<T>(this JSONNode array, Func<JSONObject, T> func)
        {
            foreach (JSONNode item in array.AsArray)
            {
                yield return func(item.AsObject);
            }
        }

        public static IEnumerable<string> AsEnumerable(this JSONArray array)
        {
            foreach (JSONNode item in array)
            {
                yield return item.Value;
            }
        }
    }
}
