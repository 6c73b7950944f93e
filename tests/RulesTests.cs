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
    public void StarsAndBallsFollowTheLevelsParameters()
    {
        LevelParams level = LevelOperator.GetLevelParams(1);

        Assert.Equal(0, level.GetStarsForScore(499));
        Assert.Equal(1, level.GetStarsForScore(500));
        Assert.Equal(2, level.GetStarsForScore(2999));
        Assert.Equal(3, level.GetStarsForScore(3000));
        Assert.Equal(5, level.Balls);
        Assert.Equal(PowerUpType.BeaverBucket, level.PowerUp);
        Assert.Equal(PowerUpType.None, LevelOperator.GetLevelParams(99).PowerUp);
        Assert.Equal(45, LevelOperator.MaxLevel);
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
