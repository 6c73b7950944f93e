using System;
using System.Collections.Generic;
using UnityEngine;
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
