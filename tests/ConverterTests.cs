using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class ConverterTests
{
    class Placement
    {
        public Vector3 Position;
        public Quaternion Rotation;
    }

    [Fact]
    public void PositionAndRotationComeBackFromJsonAsTheyWentIn()
    {
        JsonSerializerSettings settings = new JsonSerializerSettings();
        settings.Converters.Add(new VectorConverter());
        settings.Converters.Add(new QuaternionConverter());
        Placement placement = new Placement { Position = new Vector3(1.5f, -2.25f, 3f), Rotation = Quaternion.Euler(0f, 0f, 37f) };

        string json = JsonConvert.SerializeObject(placement, settings);
        Placement back = JsonConvert.DeserializeObject<Placement>(json, settings);

        Assert.Contains("\"Position\":{\"x\":1.5,\"y\":-2.25,\"z\":3.0}", json);
        Assert.Equal(placement.Position.x, back.Position.x);
        Assert.Equal(placement.Position.y, back.Position.y);
        Assert.Equal(placement.Position.z, back.Position.z);
        Assert.Equal(placement.Rotation.z, back.Rotation.z);
        Assert.Equal(placement.Rotation.w, back.Rotation.w);
    }
}
