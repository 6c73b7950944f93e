using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Xunit;

public class GameTests : IDisposable
{
    public void Dispose()
    {
        Singleton<GameManager>.Instance.LoadMap("tests");
    }

    internal static GameManager Start(int level)
    {
        Host.Reset();
        Random.InitState(1);
        Scenes.Register();
        GameManager game = Singleton<GameManager>.Instance;
        game.LoadLevel(level);
        Play.UntilPlaying();
        return game;
    }

    static Pinn[] Pegs(Pinn.PegMode mode)
    {
        return Object.FindObjectsOfType<Pinn>().Where(p => p.Mode == mode).ToArray();
    }

    static void Aim(Vector2 aim)
    {
        Host.SetMouseWorld(aim);
        Host.Run(0.6f);
    }

    [Fact]
    public void LoadingALevelBuildsItsPegs()
    {
        GameManager game = Start(1);

        Assert.Equal(GameManager.PlayState.Playing, game.CurLevelState);
        Assert.Equal(6, Object.FindObjectsOfType<Pinn>().Length);
        Assert.Equal(2, Pegs(Pinn.PegMode.Red).Length);
        Assert.Single(Pegs(Pinn.PegMode.Blue));
        Assert.Equal(3, Pegs(Pinn.PegMode.White).Length);
        Assert.Equal(2, Pinn.NumberOfCompletePegs);
        Assert.Equal(5, game.NumberOfBalls);
    }

    [Fact]
    public void ClickingFiresABallFromTheCannonTipTowardTheAim()
    {
        GameManager game = Start(1);
        Vector3 tip = game.Canon.cannonTip.transform.position;
        int lives = Singleton<UserData>.Instance.Lives;

        Aim(new Vector2(-3f, -2f));
        Host.SetMouseButton(0, true);
        Host.Frame();

        Assert.True(Ball.IsActive);
        Ball ball = Ball.Main;
        Assert.True(Vector2.Distance(ball.transform.position, tip) < 0.3f);
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.x < -1f);
        Assert.Equal(4, game.NumberOfBalls);
        Assert.Equal(lives - 1, Singleton<UserData>.Instance.Lives);
    }

    [Fact]
    public void PegsHitInATurnLightUpAndGoWithTheirScoreWhenItEnds()
    {
        GameManager game = Start(2);
        Pinn white = Pegs(Pinn.PegMode.White).First(p => p.transform.position.x < 0);

        Aim(white.transform.position);
        Play.Click(white.transform.position);
        Host.Run(0.7f);
        Assert.True(white.IsHit);
        Assert.True(white != null);
        Assert.Equal(0, game.LevelScore);

        Play.UntilTurnEnds();

        Assert.True(white == null);
        Assert.True(game.LevelScore >= Pinn.PegScore[Pinn.PegMode.White]);
        Assert.Equal(2, game.NumberOfBalls);
    }

    [Fact]
    public void ABallCaughtByTheBucketIsGivenBack()
    {
        GameManager game = Start(2);
        Bucket bucket = GameObject.Find("Bucket").GetComponent<Bucket>();
        bucket.StopMovement();
        bucket.transform.position = new Vector3(2.6f, bucket.transform.position.y, 0f);

        Play.Shoot(new Vector2(2.8f, -4.6f));

        Assert.Equal(3, game.NumberOfBalls);
        Assert.Equal(0, game.LevelScore);
    }

    [Fact]
    public void ABallThatComesToRestEndsItsTurnWithAFreeBall()
    {
        GameManager game = Start(38);

        Play.Shoot(new Vector2(0f, -1.8f));

        Assert.False(Ball.IsActive);
        Assert.Equal(10, game.NumberOfBalls);
        Assert.Equal("Rebound!", Bucket.MainBucket.PowerUpImage.PowerUpFreeBallTextMesh.text);
    }

    [Fact]
    public void ClearingTheLastRedPegWinsAndRecordsProgress()
    {
        GameManager game = Start(1);
        int lives = Singleton<UserData>.Instance.Lives;

        for (int shot = 0; shot < 5 && Play.InProgress; shot++)
        {
            Play.Shoot(Pegs(Pinn.PegMode.Red).First().transform.position);
        }
        Play.UntilEnded();

        Assert.True(game.EndedSuccess);
        Assert.Equal(GameManager.PlayState.Complete, game.CurLevelState);
        Assert.Equal(2, game.LastLevel);
        Assert.Equal(game.LevelScore, UserData.GetValueInt("LevelScore1", 0));
        Assert.Equal(lives, Singleton<UserData>.Instance.Lives);

        game.SetLevelStateFailure();
        Assert.Equal(GameManager.PlayState.Complete, game.CurLevelState);
    }

    [Fact]
    public void TheCompletedScreenCountsTheScoreAndRestartsTheLevel()
    {
        GameManager game = Start(1);
        for (int shot = 0; shot < 5 && Play.InProgress; shot++)
        {
            Play.Shoot(Pegs(Pinn.PegMode.Red).First().transform.position);
        }
        Play.UntilEnded();
        Host.Run(3f);

        LevelCompleteController screen = Object.FindObjectOfType<LevelCompleteController>();
        Assert.Equal("LevelComplete", UIManager.TopScreen);
        Assert.Equal(string.Format("{0:n0}", game.LevelScore), screen.ScoreTextCounter.TextMesh.text);
        Assert.Equal(LevelOperator.GetLevelParams(1).GetStarsForScore(game.LevelScore), screen.StarAnimator.GetInteger("Stars"));

        Play.Click(screen.RestartButton.transform.position);
        Play.UntilPlaying();

        Assert.Equal(GameManager.PlayState.Playing, game.CurLevelState);
        Assert.Equal(5, game.NumberOfBalls);
        Assert.Null(Object.FindObjectOfType<LevelCompleteController>());
    }

    [Fact]
    public void WithNoLivesAWinGivesNoLifeBackAndRestartShowsTheNoMoreLivesScreen()
    {
        GameManager game = Start(1);
        Singleton<UserData>.Instance.AddLives(-5);
        for (int shot = 0; shot < 5 && Play.InProgress; shot++)
        {
            Play.Shoot(Pegs(Pinn.PegMode.Red).First().transform.position);
        }
        Play.UntilEnded();
        Host.Run(3f);
        Assert.Equal(0, Singleton<UserData>.Instance.Lives);

        Play.Click(Object.FindObjectOfType<LevelCompleteController>().RestartButton.transform.position);
        Host.Run(1.5f);

        Assert.Equal("NoMoreLives", UIManager.TopScreen);
        Assert.Equal(GameManager.PlayState.Complete, game.CurLevelState);
    }

    [Fact]
    public void AScoringTurnCountsItsScoreIntoTheLevelsThenShowsTheBallsLeft()
    {
        GameManager game = Start(2);
        UserData.SetValue("ball_in_bucket", 1, true);
        EndTurnScoreAnim score = EndTurnScoreAnim.Instance;

        Play.Shoot(new Vector2(-2f, 2f));
        Host.Run(3f);

        Assert.True(game.LevelScore > 0);
        Assert.Equal(string.Format("{0:n0}", game.LevelScore), score.LevelScoreTextMesh.text);
        Assert.False(score.gameObject.activeSelf);
        Assert.Equal("2 Balls Left!", score.BallsLeftTextMesh.text);
    }

    [Fact]
    public void RunningOutOfBallsWithRedPegsLeftFailsTheLevel()
    {
        GameManager game = Start(2);

        for (int i = 0; i < 3; i++)
        {
            Play.Shoot(new Vector2(3.2f, -4.5f));
        }
        Play.UntilEnded();

        Assert.Equal(0, game.NumberOfBalls);
        Assert.True(Pinn.NumberOfCompletePegs > 0);
        Assert.Equal(GameManager.PlayState.Failure, game.CurLevelState);
        Assert.Equal(1, game.LastLevel);
    }

    [Fact]
    public void RetryOnTheFailedScreenRestartsTheLevel()
    {
        GameManager game = Start(2);
        for (int i = 0; i < 3; i++)
        {
            Play.Shoot(new Vector2(3.2f, -4.5f));
        }
        Play.UntilEnded();
        Assert.NotNull(Object.FindObjectOfType<LevelFailedController>());

        Play.Click(GameObject.Find("Retry").transform.position);
        Play.UntilPlaying();

        Assert.Equal(GameManager.PlayState.Playing, game.CurLevelState);
        Assert.Equal(3, game.NumberOfBalls);
        Assert.Equal(2, Pinn.NumberOfCompletePegs);
        Assert.Null(Object.FindObjectOfType<LevelFailedController>());
    }

    [Fact]
    public void PausingStopsThePlayAndResumingGoesOn()
    {
        GameManager game = Start(1);
        Aim(new Vector2(-3f, -2f));
        Play.Click(new Vector2(-3f, -2f));

        game.SetGamePaused(true);
        Vector3 held = Ball.Main.transform.position;
        Host.Run(0.5f);
        Assert.Equal(GameManager.PlayState.Paused, game.CurLevelState);
        Assert.Equal(held, Ball.Main.transform.position);

        game.SetGamePaused(false);
        Host.Run(0.2f);
        Assert.Equal(GameManager.PlayState.Playing, game.CurLevelState);
        Assert.NotEqual(held, Ball.Main.transform.position);
    }

    [Fact]
    public void AClickOnTheEditorsMouseOutsideTheFirstLevelLeavesTheSwipeTutorialAlone()
    {
        GameManager game = Start(1);
        Host.SetPlatform(RuntimePlatform.OSXEditor);
        var errors = new System.IO.StringWriter();
        var stderr = Console.Error;
        Console.SetError(errors);
        try
        {
            Play.Shoot(new Vector2(-3f, -2f));
        }
        finally
        {
            Console.SetError(stderr);
            Host.SetPlatform(RuntimePlatform.WindowsPlayer);
        }
        Assert.DoesNotContain("NullReferenceException", errors.ToString());
        Assert.Equal(4, game.NumberOfBalls);
        Assert.Equal(GameManager.PlayState.Playing, game.CurLevelState);
    }

    [Fact]
    public void HittingABluePegStartsTheLevelsPowerUp()
    {
        Start(1);
        Pinn blue = Pegs(Pinn.PegMode.Blue).Single();

        Play.Shoot(blue.transform.position);

        Assert.True(PowerUpBase.IsPowerUpActive(typeof(BigBucketPowerUp)));
        Assert.True(GameObject.Find("BigBucket").activeSelf);
    }
}
