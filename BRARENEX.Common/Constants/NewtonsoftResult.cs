/*
 * Wraps any value so that Json.NET writes only the wrapped value, not a {"Value":...} object,
 * because the nested converter serializes the inner object directly. Reading works the other way:
 * whatever JSON is found is deserialized untyped and wrapped again.
 */
using System;
using Newtonsoft.Json;

namespace BRARENEX.Common.Constants
{
    /// <summary>A result an action answers with, written by Json.NET as the value it wraps.</summary>
    [JsonConverter(typeof(NewtonsoftResultConverter))]
    public class NewtonsoftResult
    {
        public NewtonsoftResult(object value)
        {
            Value = value;
        }

        public object Value { get; }

        private class NewtonsoftResultConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(NewtonsoftResult);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                serializer.Serialize(writer, ((NewtonsoftResult)value).Value);
            }

            /// <summary>
            /// The type of the wrapped value is not known here, so serializer.Deserialize gives
            /// Json.NET's own untyped form (for example a JObject or a primitive), not the type
            /// that was written.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return new NewtonsoftResult(serializer.Deserialize(reader));
            }
        }
    }
}
