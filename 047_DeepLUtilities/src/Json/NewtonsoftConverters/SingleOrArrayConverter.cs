/*
 * Lets Json.NET read a List<T> whose JSON holds either an array or a single value. An array
 * converts directly, and any other token becomes a one-item list. CanWrite is false, so lists are
 * written by the default serializer.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace DeepL.Utilities.Json.NewtonsoftConverters
{
    public class SingleOrArrayConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(List<T>);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            if (token.Type == JTokenType.Array)
                return token.ToObject<List<T>>();

            List<T> result = new List<T>();

            T item = token.ToObject<T>();
            // A single token that converts to null, such as JSON null, throws instead of producing
            // an empty list.
            if (item == null) throw new ArgumentNullException();

            result.Add(item);
            return result;
        }

        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
