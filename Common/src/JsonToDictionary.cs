/*
 * Turns JSON text into plain .NET objects: JSONToObject parses the first value and hands its root
 * to ToObject, which walks the element tree recursively and builds dictionaries, lists and scalars
 * that stay usable after the parsed document is disposed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace Common
{
    public static class JsonToDictionary
    {
        /// <summary>
        /// Reads the first JSON value of the text: objects become Dictionary&lt;string, object&gt;,
        /// arrays ArrayList, integers int (long when too big), other numbers double. Text after
        /// that value is ignored; text that is not JSON throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static T JSONToObject<T>(string Json)
        {
            // A null Json throws from GetBytes, and empty text throws from ParseValue because
            // there is no value to read.
            Utf8JsonReader Reader = new Utf8JsonReader(Encoding.UTF8.GetBytes(Json));
            using (JsonDocument Doc = JsonDocument.ParseValue(ref Reader))
            {
                // The whole tree is converted before the using block disposes Doc, since
                // JsonElement values can't be read after that; the cast throws when T does not
                // match, e.g. asking for a Dictionary when the text is an array.
                return (T)ToObject(Doc.RootElement);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static object ToObject(JsonElement Element)
        {
            switch (Element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> Dic = new Dictionary<string, object>();
                    foreach (JsonProperty Property in Element.EnumerateObject())
                    {
                        // A duplicate property name keeps its last value, because the indexer
                        // overwrites where Add would throw.
                        Dic[Property.Name] = ToObject(Property.Value);
                    }
                    return Dic;
                case JsonValueKind.Array:
                    ArrayList List = new ArrayList();
                    foreach (JsonElement Item in Element.EnumerateArray())
                    {
                        List.Add(ToObject(Item));
                    }
                    return List;
                case JsonValueKind.String:
                    return Element.GetString();
                case JsonValueKind.Number:
                    // Example: 5 gives int 5, 3000000000 fails Int32 and gives long, and 1.5 fails
                    // both and gives double.
                    if (Element.TryGetInt32(out int Int)) return Int;
                    if (Element.TryGetInt64(out long Long)) return Long;
                    return Element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                // JSON null lands here, so it becomes a null entry in the enclosing dictionary or
                // list.
                default:
                    return null;
            }
        }
    }
}
