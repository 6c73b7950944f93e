/*
 * Json.NET converter for Vector3 that writes an object with x, y and z members and reads those
 * three numbers back into a vector.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

    public class VectorConverter : JsonConverter {

        public VectorConverter() {
        }

        public override bool CanConvert(Type type) {
            return type == typeof(Vector3);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            // A None token means nothing is available to read, so null is returned.
            if (reader.TokenType == JsonToken.None) {
                return null;
            }

            // Member names are skipped rather than checked, so the input must list x, y and z in
            // that order; for example {"x":1,"y":2,"z":3} yields (1, 2, 3).
            reader.Read ();//property name x
            reader.Read ();//first x value
            float x = (float)serializer.Deserialize (reader, typeof(float));

            reader.Read ();//property name y
            reader.Read ();//first y value
            float y = (float)serializer.Deserialize (reader, typeof(float));

            reader.Read ();//property name z
            reader.Read ();//first z value
            float z = (float)serializer.Deserialize (reader, typeof(float));

            // This read steps onto EndObject so the reader finishes on the value's last token.
            reader.Read ();//end tag

            return new Vector3 (x, y, z);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            // A null value writes nothing at all.
            if (value == null) {
                return;
            }

            Vector3 v = (Vector3)value;
            writer.WriteStartObject ();
            writer.WritePropertyName ("x");
            serializer.Serialize (writer, v.x);
            writer.WritePropertyName ("y");
            serializer.Serialize (writer, v.y);
            writer.WritePropertyName ("z");
            serializer.Serialize (writer, v.z);
            writer.WriteEndObject ();
        }
    }
