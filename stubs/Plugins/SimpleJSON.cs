// Stand-in for the SimpleJSON plugin: a small read-only JSON tree over System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => JSONNode.Parse(aJSON);
    }

    // A leaf holds its text: strings as they are, numbers as written, true/false/null as "true"/"false"/"null".
    // A missing key or index reads as an empty node: Value "", AsInt 0, AsBool false, AsArray empty.
    public class JSONNode
    {
        readonly string value = "";
        readonly bool missing;

        protected JSONNode() { }
        JSONNode(string value, bool missing) { this.value = value; this.missing = missing; }

        internal static JSONNode Missing() => new JSONNode("", true);

        /// <summary>
        /// Value is read-only here, unlike SimpleJSON, where a node's Value can also be set.
        /// </summary>
        public string Value => value;
        /// <summary>
        /// A key can only be read here, while SimpleJSON's indexers can also set a child node.
        /// </summary>
        public virtual JSONNode this[string aKey] => Missing();

        public int AsInt => int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v
            : double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (int)d : 0;
        public bool AsBool => bool.TryParse(Value, out bool v) ? v : !string.IsNullOrEmpty(Value);
        public JSONArray AsArray => missing ? new JSONArray() : this as JSONArray;

        // Returns null for empty text; throws on malformed JSON.
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return null;
            var opts = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument doc = JsonDocument.Parse(aJSON, opts))
                return From(doc.RootElement);
        }

        static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var o = new JSONObject();
                    foreach (JsonProperty p in e.EnumerateObject()) o.dict[p.Name] = From(p.Value);
                    return o;
                case JsonValueKind.Array:
                    var a = new JSONArray();
                    foreach (JsonElement i in e.EnumerateArray()) a.list.Add(From(i));
                    return a;
                case JsonValueKind.String: return new JSONNode(e.GetString(), false);
                default: return new JSONNode(e.GetRawText(), false);
            }
        }
    }

    public class JSONArray : JSONNode
    {
        internal readonly List<JSONNode> list = new List<JSONNode>();

        public int Count => list.Count;
        public JSONNode this[int aIndex] => aIndex >= 0 && aIndex < list.Count ? list[aIndex] : Missing();
    }

    public class JSONObject : JSONNode
    {
        internal readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

        public override JSONNode this[string aKey] => aKey != null && dict.TryGetValue(aKey, out JSONNode n) ? n : Missing();
    }
}
