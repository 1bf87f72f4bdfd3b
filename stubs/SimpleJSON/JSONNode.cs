// Stands in for SimpleJSON (the copy the game reaches through `using Umeng;`): JSON.Parse and the
// node classes, handing the parsing on to System.Text.Json.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Umeng
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Wrap(JsonNode.Parse(aJSON));
        }
    }

    // A node of the parsed tree; a missing key or index gives an empty node (0, no items).
    public class JSONNode
    {
        private static readonly JsonSerializerOptions s_writeOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        protected readonly JsonNode m_node;

        protected JSONNode(JsonNode node)
        {
            m_node = node;
        }

        internal static JSONNode Wrap(JsonNode node)
        {
            if (node is JsonArray)
            {
                return new JSONArray(node);
            }
            if (node is JsonObject)
            {
                return new JSONClass(node);
            }
            return new JSONNode(node);
        }

        public virtual JSONNode this[string aKey]
        {
            get
            {
                JsonObject obj = m_node as JsonObject;
                return Wrap(obj != null && obj.ContainsKey(aKey) ? obj[aKey] : null);
            }
        }

        public virtual JSONNode this[int aIndex]
        {
            get
            {
                JsonArray array = m_node as JsonArray;
                return Wrap(array != null && aIndex >= 0 && aIndex < array.Count ? array[aIndex] : null);
            }
        }

        public virtual int Count
        {
            get
            {
                if (m_node is JsonArray)
                {
                    return ((JsonArray)m_node).Count;
                }
                if (m_node is JsonObject)
                {
                    return ((JsonObject)m_node).Count;
                }
                return 0;
            }
        }

        public virtual int AsInt
        {
            get { return (int)AsDouble(); }
        }

        public virtual float AsFloat
        {
            get { return (float)AsDouble(); }
        }

        public virtual JSONArray AsArray
        {
            get { return this as JSONArray ?? new JSONArray(new JsonArray()); }
        }

        public virtual JSONClass AsObject
        {
            get { return this as JSONClass ?? new JSONClass(new JsonObject()); }
        }

        // The JSON text of the node: a string keeps its double quotes, a number is bare.
        public override string ToString()
        {
            return m_node == null ? "" : m_node.ToJsonString(s_writeOptions);
        }

        // Numbers, and strings holding a number; anything else is 0.
        private double AsDouble()
        {
            JsonValue value = m_node as JsonValue;
            if (value == null)
            {
                return 0.0;
            }
            double result;
            if (value.GetValueKind() == JsonValueKind.Number)
            {
                return value.GetValue<double>();
            }
            if (value.GetValueKind() == JsonValueKind.String
                && double.TryParse(value.GetValue<string>(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return 0.0;
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonNode node) : base(node)
        {
        }
    }

    public class JSONClass : JSONNode
    {
        internal JSONClass(JsonNode node) : base(node)
        {
        }
    }
}
