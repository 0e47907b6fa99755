/*
 * Wraps Newtonsoft.Json with one settings object fixed at construction, so every call on an
 * instance uses the same naming and null handling.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DeepL.Utilities.Json
{
    /// <summary>
    /// JSON serialization with the app's settings: camelCase or original member names.
    /// </summary>
    public sealed class JsonConvert
    {
        private readonly JsonSerializerSettings settings;

        /// <summary>
        /// useCamelCaseNaming writes a property Name as "name"; ignoreNullValues leaves null
        /// members out when serializing instead of writing them as null.
        /// </summary>
        public JsonConvert(bool useCamelCaseNaming, bool ignoreNullValues = false)
        {
            settings = new JsonSerializerSettings
            {
                ContractResolver = useCamelCaseNaming ? new CamelCasePropertyNamesContractResolver() : new DefaultContractResolver(),
                NullValueHandling = ignoreNullValues ? NullValueHandling.Ignore : NullValueHandling.Include
            };
        }

        public string Serialize<T>(T value, Formatting formatting = Formatting.None)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value, formatting, settings);
        }

        public T Deserialize<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, settings);
        }

        /// <summary>
        /// Nested objects and arrays come back as Newtonsoft JObject and JArray values, not as
        /// dictionaries or lists.
        /// </summary>
        public Dictionary<string, object> DeserializeToDictionary(string json)
        {
            return Deserialize<Dictionary<string, object>>(json);
        }
    }
}
