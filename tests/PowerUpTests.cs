using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Xunit;

public class PowerUpTests : IDisposable
{
    public void Dispose()
    {
        Singleton<GameManager>.Instance.LoadMap("tests");
    }

    static GameManager Start(int level)
    {
        GameManager game = GameTests.Start(level);
        UserData.SetValue("ball_in_bucket", 1, true);
        return game;
    }

    static Pinn Peg(float x, float y)
    {
        return Object.FindObjectsOfType<Pinn>().FirstOrDefault(p => Vector2.Distance(p.transform.position, new Vector2(x, y)) < 0.05f);
    }

    static void ShootBlue()
    {
        Play.Shoot(Peg(0f, 2f).transform.position);
    }

    static void Fire(Vector2 aim)
    {
        Host.SetMouseWorld(aim);
        Host.Run(0.6f);
        Play.Click(aim);
    }

    static int MostBallsWithin(float seconds)
    {
        int most = 0;
        for (float t = 0; t < seconds; t += Time.fixedDeltaTime)
        {
            Host.Frame();
            most = Math.Max(most, Object.FindObjectsOfType<Ball>().Length);
        }
        return most;
    }

    static string TurnsText()
    {
        return Object.FindObjectOfType<PowerUpTurnsLeftIndicator>().GetComponent<tk2dTextMesh>().text;
    }

    [Fact]
    public void TheBigBallLoadsForTheNextTurnAndEndsWithIt()
    {
        GameManager game = Start(3);
        ShootBlue();
        Assert.True(PowerUpBase.IsPowerUpActive(typeof(BigBallPowerUp)));
        Assert.Equal("BigBall", game.Canon.ball.name);
        Assert.Equal("1", TurnsText());

        Play.Shoot(new Vector2(-1.5f, 0f));

        Assert.False(PowerUpBase.IsActive);
        Assert.Equal("Ball", game.Canon.ball.name);
        Assert.Equal(string.Empty, TurnsText());
    }

    [Fact]
    public void ABombDestroysThePegsAroundTheBluePeg()
    {
        Start(4);
        Pinn far = Peg(0.7f, -1.5f);
        ShootBlue();
        Assert.Null(Peg(-0.8f, 1.4f));
        Assert.Null(Peg(0.8f, 1.4f));
        Assert.True(far != null);
    }

    [Fact]
    public void ThreeBallsAddTwoBallsAtTheBluePeg()
    {
        Start(23);
        Fire(Peg(0f, 2f).transform.position);
        Assert.Equal(3, MostBallsWithin(2f));
    }

    [Fact]
    public void MakeItRainDropsFiveBalls()
    {
        Start(17);
        Fire(Peg(0f, 2f).transform.position);
        Assert.Equal(6, MostBallsWithin(2f));
    }

    [Fact]
    public void TheDrumBouncesTheBallForItsHitsThenGoesDown()
    {
        Start(9);
        Fire(Peg(0f, 2f).transform.position);
        Host.Run(3f);
        Assert.True(GameObject.Find("BunnyDrum") != null);
        Assert.Equal(DrumPowerUpManager.Hits.ToString(), Object.FindObjectOfType<DrumPowerUpManager>().HitsText.text);

        Play.UntilTurnEnds();

        Assert.True(DrumPowerUpManager.Hits <= 0);
        Assert.Null(GameObject.Find("BunnyDrum"));
        Assert.False(PowerUpBase.IsActive);
        Assert.False(Ball.IsActive);
    }

    [Fact]
    public void FireworksHitEveryPegAndPutThemselvesAway()
    {
        GameManager game = Start(19);
        ShootBlue();
        Assert.Equal(0, Pinn.NumberOfCompletePegs);
        Assert.Null(Object.FindObjectOfType<FireworksPowerupApplier>());
        Assert.NotEqual(GameManager.PlayState.Playing, game.CurLevelState);
    }

    [Fact]
    public void TripleFireworksShootThreeTrailsFromTheBluePeg()
    {
        GameManager game = Start(28);
        Fire(Peg(0f, 2f).transform.position);
        var trails = new System.Collections.Generic.HashSet<FireworkTrail>();
        for (float t = 0; t < 5f; t += Time.fixedDeltaTime)
        {
            Host.Frame();
            trails.UnionWith(Object.FindObjectsOfType<FireworkTrail>());
        }
        Play.UntilTurnEnds();
        Assert.Equal(3, trails.Count);
        Assert.Null(Object.FindObjectOfType<TripleFireworksPowerupApplier>());
        Assert.Equal(GameManager.PlayState.Playing, game.CurLevelState);
    }

    [Fact]
    public void TheCannonRainShootsBallsFromTheSidesAndLeaves()
    {
        GameManager game = Start(24);
        Fire(Peg(0f, 2f).transform.position);
        Assert.True(MostBallsWithin(8f) >= 3);
        Play.UntilTurnEnds();
        Assert.Null(Object.FindObjectOfType<CannonRainLogic>());
        Assert.NotNull(GameObject.Find("TopUI"));
        Assert.Equal(GameManager.PlayState.Playing, game.CurLevelState);
    }

    [Fact]
    public void TheBumperWallsComeUpAndCountTheirHits()
    {
        Start(10);
        ShootBlue();
        WallContainer container = Object.FindObjectOfType<WallContainer>();
        Assert.True(PowerUpBase.IsPowerUpActive(typeof(BumperWallPowerUp)));
        Assert.All(container.walls, wall => Assert.True(wall.gameObject.activeSelf));
        Assert.EndsWith(" HITS", container.hitText.text);
    }

    [Fact]
    public void TheFireBallGoesThroughPegs()
    {
        Start(11);
        ShootBlue();
        Assert.True(PowerUpBase.IsPowerUpActive(typeof(FirePowerUp)));
        Assert.All(Object.FindObjectsOfType<Pinn>(), p => Assert.True(p.GetComponent<Collider2D>().isTrigger));
    }

    [Fact]
    public void TheGhostTurnsWhitePegsToGhostsAndMakesRedPegsGlow()
    {
        Start(13);
        ShootBlue();
        Assert.True(PowerUpBase.IsPowerUpActive(typeof(ShootThroughPowerUp)));
        Assert.Equal("1", Object.FindObjectOfType<ShootThroughPowerUpTurnsLeftIndicator>().NumberOfTurnsMesh.text);
        Assert.False(Peg(-1.5f, 0f).GetComponent<Collider2D>().enabled);
        Assert.Equal(Object.FindObjectsOfType<Pinn>().Count(p => p.Mode == Pinn.PegMode.Red), Object.FindObjectsOfType<RedPegGlow>().Length);
        Assert.NotNull(GameObject.Find("BlackScreen(Clone)"));
    }

    [Fact]
    public void TheBoomerangLeavesAPegOnAnotherPathThanAPlainBall()
    {
        Start(14);
        Vector2 plain = Leaving(Peg(-1.5f, 0f).transform.position);
        Dispose();
        Start(14);
        ShootBlue();
        Vector2 boomerang = Leaving(Peg(-1.5f, 0f).transform.position);
        Assert.True(Vector2.Angle(plain, boomerang) > 10f);
    }

    static Vector2 Leaving(Vector2 peg)
    {
        var path = ElementTests.Fire(peg, 1.5f);
        int hit = path.FindIndex(p => Vector2.Distance(p.position, peg) < 0.4f);
        return path[hit + 5].velocity;
    }

    [Fact]
    public void TheGrenadeBlowsUpWhereItLandsWithoutCostingABall()
    {
        GameManager game = Start(15);
        ShootBlue();
        int balls = game.NumberOfBalls;
        int pegs = Object.FindObjectsOfType<Pinn>().Length;
        Play.Shoot(new Vector2(-1.5f, 0f));
        Assert.True(Object.FindObjectsOfType<Pinn>().Length <= pegs - 2);
        Assert.Equal(balls, game.NumberOfBalls);
    }

    [Fact]
    public void TheHorizontalBlowClearsTheRowItHits()
    {
        Start(16);
        ShootBlue();
        Play.Shoot(new Vector2(-1.5f, 0f));
        Assert.Null(Peg(-0.8f, 1.4f));
        Assert.Null(Peg(0.8f, 1.4f));
        Assert.NotNull(Peg(-1.5f, 0f));
    }

    [Fact]
    public void TheRedLaserDestroysThePegsOnItsLine()
    {
        GameManager game = Start(18);
        ShootBlue();
        int balls = game.NumberOfBalls;
        Play.Shoot(new Vector2(2f, -4f));
        Assert.Null(Peg(1.5f, 0f));
        Assert.Equal(balls, game.NumberOfBalls);
    }

    [Fact]
    public void TheBlueLaserDestroysThePegItPointsAt()
    {
        GameManager game = Start(21);
        ShootBlue();
        Assert.Equal("BlueLaserBall", game.Canon.ball.name);
        Play.Shoot(new Vector2(2f, -3f));
        Assert.Null(Peg(1.5f, 0f));
    }

    [Fact]
    public void TheBlueLaserAimedOverTheWallsShowsNoSightAndHitsNothing()
    {
        Start(21);
        ShootBlue();
        Host.SetMouseWorld(new Vector2(2f, -3f));
        Host.Run(0.6f);
        Host.SetMouseWorld(new Vector2(1.2f, 4.9f));
        Host.Run(0.6f);
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("AimSegment"));
        int pegs = Object.FindObjectsOfType<Pinn>().Length;
        Play.Shoot(new Vector2(1.2f, 4.9f));
        Assert.Equal(pegs, Object.FindObjectsOfType<Pinn>().Length);
    }

    [Fact]
    public void TheTriangleBallDestroysThePegsInsideItsTriangle()
    {
        GameManager game = Start(25);
        ShootBlue();
        Assert.Equal("TriangleBall", game.Canon.ball.name);
        int pegs = Object.FindObjectsOfType<Pinn>().Length;
        Play.Shoot(new Vector2(-1.5f, 0f));
        Host.Run(2f);
        Assert.True(Object.FindObjectsOfType<Pinn>().Length <= pegs - 3);
    }

    [Fact]
    public void PegsHitByTheFallingPegsBallFall()
    {
        GameManager game = Start(26);
        ShootBlue();
        Assert.Equal("FallingPegsBall", game.Canon.ball.name);
        Pinn white = Peg(-0.8f, 1.4f);
        Fire(new Vector2(-1.5f, 0f));
        float lowest = white.transform.position.y;
        for (float t = 0; t < 10f && white != null; t += Time.fixedDeltaTime)
        {
            lowest = Math.Min(lowest, white.transform.position.y);
            Host.Frame();
        }
        Assert.True(lowest < 0f);
    }

    [Fact]
    public void TheSplitingBallThrowsShredsOnEachNewPeg()
    {
        Start(29);
        ShootBlue();
        Fire(new Vector2(-1.5f, 0f));
        Host.Run(2f);
        Assert.NotEmpty(Object.FindObjectsOfType<SplitingPowerUpShred>());
    }

    [Fact]
    public void TheRepositionPegSwapsItsContainersPegs()
    {
        Start(30);
        Pinn left = Peg(-1.5f, -3f);
        ShootBlue();
        Assert.Equal(1.5f, left.transform.position.x, 2);
        Assert.NotNull(Peg(-1.5f, -3f));
    }

    [Fact]
    public void TheFlyingBallIsPushedUpAfterAHit()
    {
        GameManager game = Start(32);
        ShootBlue();
        Assert.Equal("FlyingBall", game.Canon.ball.name);
        Fire(new Vector2(-1.5f, 0f));
        Rigidbody2D ball = Object.FindObjectOfType<FlyingBall>().GetComponent<Rigidbody2D>();
        float pushed = 0;
        for (float t = 0; t < 2f; t += Time.fixedDeltaTime)
        {
            float speed = ball.velocity.y;
            Host.Frame();
            pushed += ball.velocity.y > speed ? Time.fixedDeltaTime : 0;
        }
        Assert.True(pushed >= 0.3f);
    }

    [Fact]
    public void TheWheelStartsThePowerUpItLandsOn()
    {
        GameManager game = Start(33);
        ShootBlue();
        Assert.Equal("Grenade", game.Canon.ball.name);
        Assert.True(PowerUpBase.IsPowerUpActive(typeof(GrenadePowerUp)));
    }

    [Fact]
    public void TheWheelChoosesByItsWeights()
    {
        int grenades = 0;
        for (int seed = 1; seed <= 20; seed++)
        {
            Start(33);
            Random.InitState(seed);
            PowerUp wheel = Peg(0f, 2f).GetComponent<PowerUp>();
            Fire(wheel.transform.position);
            Host.Run(2f);
            Assert.Contains(wheel.SpecialPower, new[] { PowerUpType.Grenade, PowerUpType.BearBomb });
            grenades += wheel.SpecialPower == PowerUpType.Grenade ? 1 : 0;
            Dispose();
        }
        Assert.InRange(grenades, 3, 7);
    }

    [Fact]
    public void GoldenProjectilesHitTheRedPegs()
    {
        Start(36);
        ShootBlue();
        Assert.All(Object.FindObjectsOfType<Pinn>().Where(p => p.Mode == Pinn.PegMode.Red), p => Assert.True(p.IsHit));
    }

    [Fact]
    public void TheRainbowBucketPaysForABallCaughtAndCountsItsTurns()
    {
        GameManager game = Start(37);
        ShootBlue();
        Assert.Equal(2, PowerUpBase.TurnsLeft);
        Bucket bucket = Bucket.MainBucket;
        bucket.StopMovement();
        bucket.transform.position = new Vector3(2.6f, bucket.transform.position.y, 0f);
        int score = game.LevelScore;

        Play.Shoot(new Vector2(2.8f, -4.6f));

        Assert.True(game.LevelScore >= score + 5000);
        Assert.Equal(1, PowerUpBase.TurnsLeft);
    }
}
