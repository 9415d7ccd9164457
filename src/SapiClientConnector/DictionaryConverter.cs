/*
 * Turns a JSON object into a Dictionary<string, object> during Json.NET deserialization, and works
 * only in that direction. Because CanWrite is false, serializing falls back to the default path
 * and WriteJson is never reached.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Norvivia.C4.SapiClientConnector
{
    internal class DictionaryConverter : JsonConverter
    {
        #region Methods

        public override bool CanWrite => false;

        public override bool CanRead => true;

        public override bool CanConvert(Type objectType)
        {
            if (objectType == typeof(Dictionary<string, object>))
                return true;

            return false;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new InvalidOperationException("Use default serialization.");
        }

        /// <summary>
        /// Expects the reader on the object's StartObject. Each Read moves one token, a property
        /// name sets the key for the next value, and a repeated name overwrites the earlier entry.
        /// </summary>
        public override Object ReadJson(JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer)
        {
            var dictionary = new Dictionary<string, object>();
            string key = string.Empty;

            while (reader.Read())
            {
                // we're done once we find the end of the object token.
                if (reader.TokenType == JsonToken.PropertyName)
                {
                    key = (string)reader.Value;
                }
                else if (reader.TokenType == JsonToken.EndObject)
                {
                    break;
                }
                else if (reader.TokenType == JsonToken.StartArray)
                {
                    // JArray.Load and JObject.Load consume the whole nested value and leave the
                    // reader on its closing token, so the EndObject test only ends the loop at
                    // this object's own end.
                    dictionary[key] = JArray.Load(reader);
                }
                else if (reader.TokenType == JsonToken.StartObject)
                {
                    var jToken = JObject.Load(reader);
                    var typeName = (string)jToken.SelectToken("$type");
                    Type type = null;
                    if (typeName != null)
                    {
                        // A nested object is deserialized as its own type only when it carries
                        // $type and that name resolves to a type. Otherwise the parsed JObject is
                        // stored; it has no parent and so is its own root.
                        type = Type.GetType(typeName);
                    }
                    if (type != null)
                    {
                        var subReader = jToken.CreateReader();
                        dictionary[key] = serializer.Deserialize<Object>(subReader);
                    }
                    else
                    {
                        dictionary[key] = jToken.Root;
                    }


                }
                else
                {
                    // Scalars keep the reader's raw value, such as a string, long, double or bool.
                    dictionary[key] = reader.Value;
                }
            }

            return dictionary;
        }

        #endregion Methods
    }
}
