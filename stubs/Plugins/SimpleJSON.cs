// Stand-in for the SimpleJSON plugin: a small JSON tree over System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => JSONNode.Parse(aJSON);
    }

    // A leaf holds its text: strings as they are, numbers as written, true/false/null as "true"/"false"/"null".
    // A missing key or index reads as an empty node: Value "", AsInt 0, AsBool false, AsArray empty, == null.
    public class JSONNode : IEnumerable<JSONNode>
    {
        internal static readonly JsonSerializerOptions Opts = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly string value = "";
        readonly bool quoted, missing;

        protected JSONNode() { }
        JSONNode(string value, bool quoted, bool missing) { this.value = value; this.quoted = quoted; this.missing = missing; }

        internal static JSONNode Missing() => new JSONNode("", false, true);

        public virtual string Value => value;
        public virtual int Count => 0;
        public virtual JSONNode this[string aKey] => Missing();
        public virtual JSONNode this[int aIndex] => Missing();
        public virtual IEnumerable<JSONNode> Children { get { yield break; } }

        public int AsInt => int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v
            : double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (int)d : 0;
        public long AsLong => long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v
            : double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (long)d : 0;
        public float AsFloat => float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f;
        public double AsDouble => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0d;
        public bool AsBool => bool.TryParse(Value, out bool v) ? v : !string.IsNullOrEmpty(Value);
        public virtual JSONArray AsArray => missing ? new JSONArray() : this as JSONArray;
        public virtual JSONObject AsObject => missing ? new JSONObject() : this as JSONObject;

        public IEnumerator<JSONNode> GetEnumerator() => Children.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public static implicit operator string(JSONNode d) => d == null ? null : d.Value;
        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null) return a is null || a.missing;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(JSONNode a, object b) => !(a == b);
        public override bool Equals(object obj) => this == obj;
        public override int GetHashCode() => base.GetHashCode();

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        internal virtual void Write(StringBuilder sb)
        {
            if (quoted) sb.Append(JsonSerializer.Serialize(value, Opts));
            else sb.Append(missing ? "\"\"" : value);
        }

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
                case JsonValueKind.String: return new JSONNode(e.GetString(), true, false);
                case JsonValueKind.True: return new JSONNode("true", false, false);
                case JsonValueKind.False: return new JSONNode("false", false, false);
                case JsonValueKind.Null: return new JSONNode("null", false, false);
                default: return new JSONNode(e.GetRawText(), false, false);
            }
        }
    }

    public class JSONArray : JSONNode
    {
        internal readonly List<JSONNode> list = new List<JSONNode>();

        public override string Value => "";
        public override int Count => list.Count;
        public override JSONNode this[int aIndex] => aIndex >= 0 && aIndex < list.Count ? list[aIndex] : Missing();
        public override IEnumerable<JSONNode> Children => list;
        public override JSONArray AsArray => this;

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++) { if (i > 0) sb.Append(','); list[i].Write(sb); }
            sb.Append(']');
        }
    }

    public class JSONObject : JSONNode
    {
        internal readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

        public override string Value => "";
        public override int Count => dict.Count;
        public override JSONNode this[string aKey] => aKey != null && dict.TryGetValue(aKey, out JSONNode n) ? n : Missing();
        public override IEnumerable<JSONNode> Children => dict.Values;
        public override JSONObject AsObject => this;

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var kv in dict)
            {
                if (!first) sb.Append(',');
                first = false;
                sb.Append(JsonSerializer.Serialize(kv.Key, Opts)).Append(':');
                kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }
}
