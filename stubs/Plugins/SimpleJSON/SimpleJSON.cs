// Stand-in for SimpleJSON: JSON.Parse reads the text with System.Text.Json; a node answers its fields by name and its value as a string.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument document = JsonDocument.Parse(aJSON))
            {
                return new JSONNode(document.RootElement.Clone(), true);
            }
        }
    }

    public class JSONNode
    {
        private readonly JsonElement element;
        private readonly bool exists;

        internal JSONNode(JsonElement element, bool exists)
        {
            this.element = element;
            this.exists = exists;
        }

        // A missing field (or a field asked of a node that is no object) is an empty node whose Value is "".
        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement child;
                if (exists && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out child))
                {
                    return new JSONNode(child, true);
                }
                return new JSONNode(default(JsonElement), false);
            }
        }

        // Strings give their text, numbers and booleans their JSON text; objects, arrays and missing nodes give "".
        public string Value
        {
            get
            {
                if (!exists)
                {
                    return "";
                }
                switch (element.ValueKind)
                {
                    case JsonValueKind.String:
                        return element.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                    case JsonValueKind.Null:
                        return element.GetRawText();
                    default:
                        return "";
                }
            }
        }
    }
}
