using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Newtonsoft.Json;
using Xunit;

public class ElementTests : IDisposable
{
    const int Bouncers = 38;
    const int Containers = 39;
    const int Forces = 40;
    const int Bomb = 41;
    const int FallingBomb = 42;
    const int Cannons = 43;
    const int Keys = 44;
    const int Eater = 45;

    public void Dispose()
    {
        Singleton<GameManager>.Instance.LoadMap("tests");
    }

    static GameManager Start(int level)
    {
        return GameTests.Start(level);
    }

    static T Element<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().Single(e => e.name == name);
    }

    static int mostBalls;

    internal static List<(Vector2 position, Vector2 velocity)> Fire(Vector2 aim, float seconds)
    {
        Host.SetMouseWorld(aim);
        Host.Run(0.6f);
        Play.Click(aim);
        List<(Vector2, Vector2)> path = new List<(Vector2, Vector2)>();
        mostBalls = 0;
        for (float t = 0; t < seconds && Ball.Main != null; t += Time.fixedDeltaTime)
        {
            path.Add((Ball.Main.transform.position, Ball.Main.GetComponent<Rigidbody2D>().velocity));
            mostBalls = Mathf.Max(mostBalls, Object.FindObjectsOfType<Ball>().Length);
            Host.Frame();
        }
        return path;
    }

    [Fact]
    public void ALevelIsBuiltInTheOrderOfItsListsWithTheLevelElementsLast()
    {
        Start(Containers);

        Transform container = GameObject.FindWithTag("LevelContainer").transform;
        string[] names = Enumerable.Range(0, container.childCount).Select(i => container.GetChild(i).name).ToArray();
        Assert.Equal(new[] { "Peg", "Peg", "MovingContainer", "PathContainer", "RepositionContainer", "Pegs_Group" }, names);
        Assert.Equal(2, Element<Transform>("Pegs_Group").childCount);
    }

    [Fact]
    public void BumperRubberAndBubbleThrowTheBallBackUp()
    {
        Start(Bouncers);
        Transform bumper = Element<Transform>("Bumper");

        var path = Fire(bumper.position, 2f);
        int near = path.FindIndex(p => Vector2.Distance(p.position, bumper.position) < 0.6f);
        Assert.True(near > 0);
        Assert.Contains(path.Skip(near), p => p.velocity.y > 1f);
        Play.UntilTurnEnds();

        Animator rubber = Element<Rubber>("Rubber").AnimatorControl;
        path = Fire(rubber.transform.position, 3f);
        Assert.True(rubber.GetCurrentAnimatorStateInfo(0).IsName("StartAnim"));
        Assert.Contains(path.SkipWhile(p => p.position.y > -0.5f), p => p.velocity.y > 1f);
        Play.UntilTurnEnds();

        BubbleObstacle bubble = Element<BubbleObstacle>("BubbleObstacle");
        path = Fire(bubble.transform.position, 2f);
        Assert.True(bubble.GetComponent<Animator>().GetBool("VerticalHit"));
        Assert.Contains(path.SkipWhile(p => p.position.y > 1.2f), p => p.velocity.y > 1f);
        Assert.All(bubble.GetComponents<Collider2D>(), c => Assert.False(c.enabled));
    }

    [Fact]
    public void TheStickTurnsOnItsHingeWhenHit()
    {
        Start(Bouncers);
        Rigidbody2D bar = Element<Rigidbody2D>("Bar");
        Vector3 place = bar.transform.position;

        Fire(new Vector2(0.55f, -1.8f), 3f);

        Assert.NotEqual(0f, bar.angularVelocity);
        Assert.NotEqual(0f, bar.rotation);
        Assert.Equal(place, bar.transform.position);
        Assert.NotEqual(0f, Element<Stick>("Stick").ConnectedRigidbody.rotation);
    }

    [Fact]
    public void ContainersMoveTheirPegsAndTheRepositionPowerUpSwapsTheirPlaces()
    {
        Start(Containers);
        Transform moving = Element<MovingContainer>("MovingContainer").transform.GetChild(0);
        Transform path = Element<PathContainer>("PathContainer").transform.GetChild(0);
        Transform repositioned = Element<RepositionPowerUpContainer>("RepositionContainer").transform.GetChild(0);
        Vector3 movingAt = moving.position;
        Vector3 pathAt = path.position;
        Assert.Equal(new Vector3(-2f, -2f, 0f), repositioned.position);

        Host.Run(1f);
        Assert.True(Vector3.Distance(moving.position, movingAt) > 0.5f);
        Assert.True(Vector3.Distance(path.position, pathAt) > 0.5f);

        Pinn blue = Object.FindObjectsOfType<Pinn>().Single(p => p.Mode == Pinn.PegMode.Blue);
        Fire(blue.transform.position, 1.5f);
        Play.UntilTurnEnds();
        Assert.Equal(new Vector3(2f, -2f, 0f), repositioned.position);
    }

    [Fact]
    public void ATurnedAndScaledRepositionContainerSavedAndLoadedAgainKeepsItsTurnAndScale()
    {
        Start(Containers);
        GameObject saved = Element<RepositionPowerUpContainer>("RepositionContainer").gameObject;
        saved.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        saved.transform.localScale = new Vector3(2f, 2f, 1f);

        LevelObject level = new LevelObject();
        IGameObjectSerializer serializer = LevelSerialization.GetSerializer(saved);
        serializer.AppendToLevel(serializer.Serialize(saved), level);
        JsonSerializerSettings settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };
        settings.Converters.Add(new VectorConverter());
        settings.Converters.Add(new QuaternionConverter());
        SerializationManager.LoadLevelFromJSON(JsonConvert.SerializeObject(level, settings), LevelOperator.GetLevelParams(Containers), false, LevelElement);
        Host.Frame();

        Transform loaded = Element<RepositionPowerUpContainer>("RepositionContainer").transform;
        Assert.True(loaded.rotation == Quaternion.Euler(0f, 0f, 90f));
        Assert.Equal(new Vector3(2f, 2f, 1f), loaded.localScale);
    }

    [Fact]
    public void APortalSendsTheBallOnFromItsPair()
    {
        Start(Forces);
        Portal entry = Object.FindObjectsOfType<Portal>().Single(p => p.PortalName == "a");
        Assert.Equal("b", entry.Target.PortalName);

        var path = Fire(entry.transform.position, 2f);

        int jump = path.FindIndex(p => Vector2.Distance(p.position, entry.Target.transform.position) < 0.1f);
        Assert.True(jump > 0);
        Assert.True(Vector2.Distance(path[jump - 1].position, entry.transform.position) < 0.6f);
    }

    internal static GameObject LevelElement(string name)
    {
        return ((SerializationManager.MakeGameObject)Delegate.CreateDelegate(typeof(SerializationManager.MakeGameObject), Singleton<GameManager>.Instance, "MakeLevelElement"))(name);
    }

    [Fact]
    public void PortalsLoadOverThePortalsOfTheLevelBefore()
    {
        Start(Forces);
        string data = Resources.Load<TextAsset>("Levels/" + Forces).text;

        Assert.NotNull(SerializationManager.LoadLevelFromJSON(data, LevelOperator.GetLevelParams(Forces), true, LevelElement));
        Host.Frame();

        Portal[] portals = Object.FindObjectsOfType<Portal>();
        Assert.Equal(2, portals.Length);
        Assert.All(portals, p => Assert.Contains(p.Target, portals));
    }

    [Fact]
    public void WindPushesTheBallAlongItsFieldAndTheMagnetPullsItIn()
    {
        Start(Forces);
        var path = Fire(new Vector2(-1.2f, -0.5f), 1.5f);
        var inWind = path.Where(p => p.position.y < 0.2f && p.position.y > -1.2f && p.position.x < 1.3f).ToList();
        Assert.True(inWind.Count > 5);
        Assert.True(inWind.Last().velocity.x - inWind.First().velocity.x > 1f);
        Play.UntilTurnEnds();

        Vector2 magnet = Element<Magnet>("Magnet").transform.position;
        path = Fire(new Vector2(2.6f, 2f), 1.5f);
        int pulled = 0;
        for (int i = 1; i < path.Count; i++)
        {
            Vector2 pull = (path[i].velocity - path[i - 1].velocity) / Time.fixedDeltaTime - Physics2D.gravity;
            if (Vector2.Distance(path[i].position, magnet) < 1.8f && Vector2.Dot(pull, magnet - path[i].position) > 1f)
            {
                pulled++;
            }
        }
        Assert.True(pulled > 5);
    }

    [Fact]
    public void TheCannonObstacleFiresABallWhenHitAndAgainAfterItsCooldown()
    {
        Start(Cannons);
        CannonObstacle cannon = Element<CannonObstacle>("CannonObstacle");
        Assert.NotNull(Element<CannonObstacle>("BigBallCannonObstacle").Ball.GetComponent<BigBallDamageRadius>());

        Fire(cannon.transform.position, 1f);

        Assert.Equal(2, mostBalls);
        Play.UntilTurnEnds();
        Host.Run(2f);
        Assert.True(cannon.CannonBarrel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.CannonIdle"));
    }

    [Fact]
    public void TheKeyOpensItsLockAndTheFlowerShowsAndHidesItsPeg()
    {
        Start(Keys);
        KeyPegObstacle keyLock = Element<KeyPegObstacle>("KeyPegObstacle");
        Transform flowerPeg = Element<Flower>("Flower").ChildObstacle;
        Assert.Equal(Pinn.PegMode.Red, flowerPeg.GetComponentInChildren<Pinn>().Mode);
        Assert.Equal(Vector3.one, flowerPeg.localScale);
        Host.Run(2.1f);
        Assert.Equal(Vector3.zero, flowerPeg.localScale);

        KeyElement key = Element<KeyElement>("KeyElement");
        Fire(key.transform.position, 1.5f);

        Assert.True(key == null);
        Assert.True(keyLock == null);
    }

    [Fact]
    public void TheTimeBombCountsDownByTurnsAndAHitDisarmsIt()
    {
        GameManager game = Start(Bomb);
        TimeBomb bomb = Object.FindObjectOfType<TimeBomb>();
        Assert.Equal("2", bomb.TurnsText.text);

        Play.Shoot(new Vector2(3.2f, -4f));
        Assert.Equal(1, bomb.Turns);
        Assert.True(bomb.ExplodeObject.activeSelf);

        Play.Shoot(bomb.transform.position);
        Assert.True(bomb == null);
        Assert.Equal(GameManager.PlayState.Playing, game.CurLevelState);
    }

    [Fact]
    public void AtZeroTheBombSellsTurnsForGemsOrExplodesAndFailsTheLevel()
    {
        GameManager game = Start(Bomb);
        TimeBomb bomb = Object.FindObjectOfType<TimeBomb>();
        Singleton<UserData>.Instance.IncrementGems(20);
        int gems = Singleton<UserData>.Instance.Gems;
        Play.Shoot(new Vector2(3.2f, -4f));
        Play.Shoot(new Vector2(3.2f, -4f));

        BombAboutToExplodeController screen = Object.FindObjectOfType<BombAboutToExplodeController>();
        Assert.NotNull(screen);
        int balls = game.NumberOfBalls;
        Play.Shoot(new Vector2(0f, 1f));
        Assert.Equal(balls, game.NumberOfBalls);
        Assert.Equal(0, bomb.Turns);
        Assert.Equal(GameManager.PlayState.Paused, game.CurLevelState);
        Play.Click(screen.BuyButton.transform.position);
        Host.Run(0.5f);
        Assert.Equal(5, bomb.Turns);
        Assert.Equal(gems - 9, Singleton<UserData>.Instance.Gems);
        Assert.Null(Object.FindObjectOfType<BombAboutToExplodeController>());

        for (int shot = 0; shot < 5; shot++)
        {
            Play.Shoot(new Vector2(3.2f, -4f));
        }
        screen = Object.FindObjectOfType<BombAboutToExplodeController>();
        Play.Click(screen.CloseButton.transform.position);
        Host.Run(2f);
        Assert.Equal(GameManager.PlayState.Failure, game.CurLevelState);
        Assert.NotNull(Object.FindObjectOfType<LevelFailedController>());
    }

    [Fact]
    public void ABombAtZeroWithTheLastBallGoneStillAsksInTheNextLevel()
    {
        GameManager game = Start(Bomb);
        game.AddBalls(2 - game.NumberOfBalls);
        Play.Shoot(new Vector2(3.2f, -4f));
        Play.Shoot(new Vector2(3.2f, -4f));
        Play.UntilEnded();
        Host.Run(2f);
        Assert.Equal(GameManager.PlayState.Failure, game.CurLevelState);
        Play.Click(GameObject.Find("Map").transform.position);
        Host.Run(2f);

        Start(Bomb);
        Play.Shoot(new Vector2(3.2f, -4f));
        Play.Shoot(new Vector2(3.2f, -4f));

        Assert.NotNull(Object.FindObjectOfType<BombAboutToExplodeController>());
    }

    [Fact]
    public void TheFallingBombCaughtInTheBucketScores()
    {
        GameManager game = Start(FallingBomb);
        FallingTimeBomb bomb = Object.FindObjectOfType<FallingTimeBomb>();
        Bucket bucket = Bucket.MainBucket;
        Play.Shoot(new Vector2(0.7f, 1.5f));
        int score = game.LevelScore;
        bucket.StopMovement();
        bucket.transform.position = new Vector3(bomb.transform.position.x, bucket.transform.position.y, 0f);
        for (float t = 0; t < 5f && bomb != null; t += Time.fixedDeltaTime)
        {
            Host.Frame();
        }

        Play.Shoot(new Vector2(3.2f, -4f));

        Assert.True(game.LevelScore >= score + SettingsData.GetDefaultInt("falling_bomb_bucket_score", 20000));
    }

    [Fact]
    public void TheFallingBombCountsDownThenAsksForGems()
    {
        Start(FallingBomb);
        FallingTimeBomb bomb = Object.FindObjectOfType<FallingTimeBomb>();
        Assert.False(bomb.GetComponent<Rigidbody2D>().isKinematic);

        Play.Shoot(new Vector2(3.2f, -4f));
        Assert.Equal(1, bomb.Turns);
        Play.Shoot(new Vector2(3.2f, -4f));
        Assert.Null(Object.FindObjectOfType<BombAboutToExplodeController>());
        Host.Run(bomb.CountdownTime + 0.5f);

        Assert.NotNull(Object.FindObjectOfType<BombAboutToExplodeController>());
    }

    [Fact]
    public void TheBallEaterSwallowsTwoBallsAndReleasesThemWithTheThird()
    {
        GameManager game = Start(Eater);
        BallEaterObstacle eater = Object.FindObjectOfType<BallEaterObstacle>();

        Play.Shoot(eater.transform.position);
        Play.Shoot(eater.transform.position);
        Assert.Equal(8, game.NumberOfBalls);
        Assert.Empty(Object.FindObjectsOfType<Ball>());

        Fire(eater.transform.position, 1f);
        for (float t = 0; t < 5f && eater.creatureSpriteContainer.activeSelf; t += Time.fixedDeltaTime)
        {
            Host.Frame();
        }

        Assert.False(eater.creatureSpriteContainer.activeSelf);
        Assert.Equal(3, Object.FindObjectsOfType<Ball>().Length);
    }
}
