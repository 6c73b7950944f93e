using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class RulesTests
{
    [Fact]
    public void LevelDataNamingATypeOutsideTheLevelModelIsRefused()
    {
        Host.Reset();
        string json = "{\"$type\":\"LevelObject, Assembly-CSharp\",\"Pegs\":[{\"$type\":\"System.IO.FileInfo, System.Private.CoreLib\",\"Name\":\"Peg\"}]}";

        Assert.Null(SerializationManager.LoadLevelFromJSON(json, null, false, name => new GameObject(name)));
        Assert.Null(GameObject.FindWithTag("LevelContainer"));
    }

    [Fact]
    public void ARotationSavedAsNullLoadsAndSoDoesTheRestOfItsObject()
    {
        GameTests.Start(40);
        string json = "{\"$type\":\"LevelObject, Assembly-CSharp\",\"Magnets\":[{\"Name\":\"Magnet\",\"Rotation\":null,\"Position\":{\"x\":1.0,\"y\":2.0,\"z\":0.0},\"TurnedOn\":true,\"MagnetForce\":7.0}]}";

        Assert.NotNull(SerializationManager.LoadLevelFromJSON(json, LevelOperator.GetLevelParams(40), false, ElementTests.LevelElement));
        Host.Frame();

        Magnet magnet = Object.FindObjectOfType<Magnet>();
        Assert.Equal(new Vector3(1f, 2f, 0f), magnet.transform.position);
        Assert.Equal(7f, magnet.MagnetForce);
    }

    [Fact]
    public void SyncedActionsRunOneAtATime()
    {
        Host.Reset();
        List<string> log = new List<string>();
        Action firstDone = null;
        ActionManager manager = Singleton<ActionManager>.Instance;

        manager.HandleActionSynced(done => { log.Add("first"); firstDone = done; });
        manager.HandleActionSynced(done => { log.Add("second"); done(); });
        manager.EvaluateRules("purchase_success", () => log.Add("rules done"));
        Assert.Equal(new[] { "first" }, log);

        firstDone();
        firstDone();
        Assert.Equal(new[] { "first", "second", "rules done" }, log);
    }
}
