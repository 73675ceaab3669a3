// Stand-in for the third-party single-file SimpleJSON library, which no package registry serves.
// Only the members that 002_Correlator, 004_ExperienceManager and 006_Renlavex call are here;
// the parsing itself is handed on to Newtonsoft.Json.
namespace SimpleJSON
{
    using System.Collections;
    using System.Collections.Generic;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Parses JSON text into a tree of nodes.
    /// </summary>
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            return JSONNode.From(JToken.Parse(text));
        }
    }

    /// <summary>
    /// A value of a JSON tree; a key or index that is not there gives null.
    /// </summary>
    public abstract class JSONNode
    {
        public virtual JSONNode this[string key] { get { return null; } }

        public virtual JSONNode this[int index] { get { return null; } }

        public abstract string Value { get; }

        public virtual int Count { get { return 0; } }

        public JSONObject AsObject { get { return this as JSONObject; } }

        public JSONArray AsArray { get { return this as JSONArray; } }

        /// <summary>
        /// This gives the bare value, empty for objects and arrays, while real SimpleJSON's
        /// ToString gives the node as JSON text.
        /// </summary>
        public override string ToString()
        {
            return Value;
        }

        public static implicit operator string(JSONNode node)
        {
            return node == null ? null : node.Value;
        }

        internal static JSONNode From(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var obj = new JSONObject();
                    foreach (var property in (JObject)token)
                        obj.items[property.Key] = From(property.Value);
                    return obj;
                case JTokenType.Array:
                    var array = new JSONArray();
                    foreach (var item in (JArray)token)
                        array.items.Add(From(item));
                    return array;
                case JTokenType.Integer:
                case JTokenType.Float:
                    return new JSONNumber(token.ToString(Newtonsoft.Json.Formatting.None));
                case JTokenType.Boolean:
                    // Real SimpleJSON has its own JSONBool and JSONNull types; here both become
                    // JSONString.
                    return new JSONString((bool)token ? "true" : "false");
                case JTokenType.Null:
                    return new JSONString("null");
                default:
                    return new JSONString((string)token);
            }
        }
    }

    public class JSONObject : JSONNode
    {
        internal readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode node;
                // A missing key, like an out-of-range index on an array, gives plain null here, so
                // a chained lookup such as node["a"]["b"] throws; real SimpleJSON returns a
                // placeholder node that only compares equal to null.
                return items.TryGetValue(key, out node) ? node : null;
            }
        }

        public override string Value { get { return ""; } }

        public override int Count { get { return items.Count; } }
    }

    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        internal readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < items.Count ? items[index] : null; }
        }

        public override string Value { get { return ""; } }

        public override int Count { get { return items.Count; } }

        public IEnumerator<JSONNode> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class JSONNumber : JSONNode
    {
        readonly string text;

        public JSONNumber(string text)
        {
            this.text = text;
        }

        public override string Value { get { return text; } }
    }

    /// <summary>
    /// A string, and the text of true, false and null.
    /// </summary>
    public class JSONString : JSONNode
    {
        readonly string text;

        public JSONString(string text)
        {
            this.text = text;
        }

        public override string Value { get { return text; } }
    }
}
