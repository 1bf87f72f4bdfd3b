// Stands in for UnityEngine.JsonUtility: public fields only, no properties, through System.Text.Json.
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static JsonSerializerOptions s_options;

        // Unity serialises fields, never properties.
        private static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                if (info.Properties[i].AttributeProvider is PropertyInfo)
                {
                    info.Properties.RemoveAt(i);
                }
            }
        }

        public static string ToJson(object obj)
        {
            if (s_options == null)
            {
                DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
                resolver.Modifiers.Add(FieldsOnly);
                s_options = new JsonSerializerOptions { IncludeFields = true, TypeInfoResolver = resolver };
            }
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_options);
        }
    }
}
