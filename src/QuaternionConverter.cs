/*
 * Json.NET converter that writes a Quaternion as an object with x, y, z and w members and reads it
 * back. An all-zero quaternion is written as JSON null, and a null token reads back as that same
 * zero value, so the pair round-trips.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public class QuaternionConverter : JsonConverter {

    public QuaternionConverter() {
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
        if (value == null) {
            return;
        }

        Quaternion q = (Quaternion)value;

        // default(Quaternion) is (0,0,0,0), not the identity rotation (0,0,0,1).
        if (q == default(Quaternion)) {
            writer.WriteNull ();
            return;
        }

        writer.WriteStartObject ();
        writer.WritePropertyName ("x");
        serializer.Serialize (writer, q.x);
        writer.WritePropertyName ("y");
        serializer.Serialize (writer, q.y);
        writer.WritePropertyName ("z");
        serializer.Serialize (writer, q.z);
        writer.WritePropertyName ("w");
        serializer.Serialize (writer, q.w);
        writer.WriteEndObject ();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
        if (reader.TokenType == JsonToken.None) {
            return null;
        }
        if (reader.TokenType == JsonToken.Null) {
            return default(Quaternion);
        }

        // Reading is positional: the member names are skipped rather than checked, so the input
        // must list x, y, z and w in that order.
        reader.Read ();//property name x
        reader.Read ();//first x value
        float x = (float)serializer.Deserialize (reader, typeof(float));

        reader.Read ();//property name y
        reader.Read ();//first y value
        float y = (float)serializer.Deserialize (reader, typeof(float));

        reader.Read ();//property name z
        reader.Read ();//first z value
        float z = (float)serializer.Deserialize (reader, typeof(float));

        reader.Read ();//property name w
        reader.Read ();//first w value
        float w = (float)serializer.Deserialize (reader, typeof(float));

        // This read leaves the reader on EndObject, the last token of the value, which is where
        // Json.NET needs it after a converter returns.
        reader.Read ();//end tag

        return new Quaternion(x, y, z, w);
    }

    public override bool CanConvert(Type objectType) {
        return objectType == typeof (Quaternion);
    }
}
