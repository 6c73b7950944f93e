using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Xunit;

public class DialogTests : IDisposable
{
    public void Dispose()
    {
        Singleton<GameManager>.Instance.LoadMap("tests");
    }

    static void Win(int level, int prevScore = 0)
    {
        Host.Reset();
        Random.InitState(1);
        Scenes.Register();
        UserData.SetValue("LevelScore" + level, prevScore);
        Singleton<GameManager>.Instance.LoadLevel(level);
        Play.UntilPlaying();
        for (int shot = 0; shot < 5 && Play.InProgress; shot++)
        {
            Play.Shoot(Object.FindObjectsOfType<Pinn>().First(p => p.Mode == Pinn.PegMode.Red).transform.position);
        }
        Play.UntilEnded();
        Host.Run(4f);
    }

    static void Click(string button)
    {
        Play.Click(GameObject.Find(button).transform.position);
        Host.Run(0.3f);
    }

    static string Top
    {
        get { return Host.NativeDialogs.Last().Title; }
    }

    [Fact]
    public void AfterLevelOneRateUsThenLikeUsOpenOneAfterTheOtherUntilAnswered()
    {
        Win(1);
        Assert.Equal("Enjoying Wonderball Heroes?", Top);
        Assert.Null(Object.FindObjectOfType<LikeUsController>());

        Assert.True(Host.AnswerNativeDialog("Yes"));
        Assert.True(Host.AnswerNativeDialog("Rate Us"));
        Assert.Contains("OpenURL market://details?id=com.telromex.pengi", Application.Requests);
        Assert.True(UserData.GetValueBool("rate_us_performed"));

        Host.Run(0.1f);
        Assert.Equal("LikeUs", UIManager.TopScreen);
        Click("Like");
        Host.Run(0.1f);
        Assert.Contains("OpenURL https://www.facebook.com/example-game-page", Application.Requests);
        Assert.Equal(1, UserData.GetValueInt("like_us_clicked"));
        Assert.Null(Object.FindObjectOfType<LikeUsController>());
        Assert.Equal("Allow push notifications", Top);
        Host.AnswerNativeDialog("OK");

        bool done = false;
        Singleton<ActionManager>.Instance.EvaluateRules("level_complete_dialog", () => done = true, new Dictionary<string, object> { { "level", 1 }, { "score_improved", true } });
        Assert.True(done);
    }

    [Theory]
    [InlineData("OK", true)]
    [InlineData("Don't allow", false)]
    public void TheNativePushDialogCallsBackWithTheAnswer(string answer, bool registered)
    {
        Win(1);
        Host.AnswerNativeDialog("No");
        Host.AnswerNativeDialog("No");
        Host.Run(0.1f);
        Click("Close");
        Host.Run(0.1f);

        Assert.True(Host.AnswerNativeDialog(answer));

        Assert.Empty(Host.NativeDialogs);
        Assert.Equal(registered, UserData.GetValueBool("PushTokenReceived"));
        Assert.Equal(registered, Host.AndroidCalls.Contains("currentActivity.registerForNotifications"));
    }

    [Fact]
    public void APromotionAfterLevelTwoFailsToBuyUnpaidAndSaysSo()
    {
        Win(2);
        OneTimePromotionController promotion = Object.FindObjectOfType<OneTimePromotionController>();
        Assert.Equal("Special Offer", promotion.DialogHeaderText.text);
        Assert.Equal("55", promotion.item.GemsAmount.text);
        Assert.Equal("25 FREE", promotion.item.FreeGemsAmount.text);
        int gems = Singleton<UserData>.Instance.Gems;

        Click("Buy");

        Assert.Equal("Purchase failed", Top);
        Assert.Equal(gems, Singleton<UserData>.Instance.Gems);
        Assert.NotNull(Object.FindObjectOfType<OneTimePromotionController>());
        Host.AnswerNativeDialog("OK");
        Click("Close");
        Assert.Null(Object.FindObjectOfType<OneTimePromotionController>());
        Assert.Equal("Top 5%!", Object.FindObjectOfType<ShareDialogController>().DialogTitle.text);
    }

    [Fact]
    public void TheCleanerShareLogsInSharesAndGrantsItsGems()
    {
        Win(2);
        Host.AnswerNativeDialog("OK");
        Click("Close");
        Click("Close");
        CleanerDialogController cleaner = Object.FindObjectOfType<CleanerDialogController>();
        Assert.Equal("The Cleaner", cleaner.DialogTitle.text);
        Assert.Equal("Share it and get 8 gems", cleaner.DialogLine2.text);
        int gems = Singleton<UserData>.Instance.Gems;

        Click("Share");
        Host.Run(1f);

        Assert.True(SocialManager.IsLoggedInVisual);
        Assert.Equal(gems + 3, Singleton<UserData>.Instance.Gems);
        Assert.NotEmpty(Host.FacebookFeed);
        Assert.Null(Object.FindObjectOfType<CleanerDialogController>());
    }

    [Fact]
    public void ALevelTwoWinWithoutABetterScoreOffersTheTipVideo()
    {
        Win(2, 99999);
        Click("Close");
        Click("Close");

        Assert.Equal("Stuck in level 2 ?", GameObject.Find("Title").GetComponent<tk2dTextMesh>().text);
        Click("WatchTip");
        Assert.Contains("OpenURL https://www.example.com/tips/level-2", Application.Requests);
        Assert.Null(Object.FindObjectOfType<StuckInLevelDialogController>());
        Assert.True(OffersManager.Instance.ShowOfferWallButtonOnMap);
    }

    [Fact]
    public void TheStoreTriggersOpenTheReDealAndSetUserData()
    {
        Win(1);
        ActionManager actions = Singleton<ActionManager>.Instance;
        int extraLives = UserData.GetValueInt("ExtraLives");
        Host.AnswerNativeDialog("No");
        Host.AnswerNativeDialog("No");
        Host.Run(0.1f);
        Click("Close");
        Host.AnswerNativeDialog("Don't allow");

        actions.EvaluateRules("purchase_success", null, new Dictionary<string, object> { { "productCode", "gems_5" } });
        Assert.Equal(extraLives + 1, UserData.GetValueInt("ExtraLives"));

        bool done = false;
        actions.EvaluateRules("store_closed", () => done = true);
        Host.Run(0.1f);
        ReDealController deal = Object.FindObjectOfType<ReDealController>();
        Assert.Equal("55", deal.AmountText.text);
        Assert.Equal("50%", deal.DiscountText.text);
        Assert.Equal("$2.49", deal.BuyButton.GetComponentInChildren<tk2dTextMesh>().text);
        Click("Buy");
        Assert.Equal("Purchase failed", Top);
        Click("Close");
        Assert.True(done);
    }

    [Fact]
    public void LaterLevelsRulesOpenTheirScreensAndGoOnWhenTheyClose()
    {
        Win(1);
        ActionManager actions = Singleton<ActionManager>.Instance;
        Host.AnswerNativeDialog("No");
        Host.AnswerNativeDialog("No");
        Host.Run(0.1f);
        Click("Close");
        Host.AnswerNativeDialog("Don't allow");
        List<string> done = new List<string>();

        actions.EvaluateRules("level_complete_dialog", () => done.Add("3"), new Dictionary<string, object> { { "level", 3 }, { "score_improved", true } });
        Host.Run(0.1f);
        Assert.Equal("Three Star Master", Object.FindObjectOfType<StarMasterDialogController>().DialogTitle.text);
        Click("Close");
        Host.Run(0.1f);
        Assert.Equal("Get 5 free gems", Object.FindObjectOfType<LoginRequestController>().RewardTextMesh.text);
        Click("Login");
        Host.Run(0.1f);
        Assert.Equal("Your next ball splits into three on its first hit", Object.FindObjectOfType<BoosterUnlockController>().UnlockMessage.text);
        Assert.True(GameObject.Find("UnlockTitle").activeSelf);
        Click("Continue");
        Assert.Equal(new[] { "3" }, done);
        Assert.Equal(2, UserData.GetValueInt("ThreeBallsBooster"));

        actions.EvaluateRules("level_complete_dialog", () => done.Add("3 again"), new Dictionary<string, object> { { "level", 3 }, { "score_improved", false } });
        Assert.Equal(new[] { "3", "3 again" }, done);
        Assert.Equal(2, UserData.GetValueInt("ThreeBallsBooster"));

        actions.EvaluateRules("level_complete_dialog", () => done.Add("4"), new Dictionary<string, object> { { "level", 4 } });
        Host.Run(0.1f);
        Click("OK");
        Assert.Contains("currentActivity.registerForNotifications", Host.AndroidCalls);
        Host.Run(0.1f);
        Assert.Equal("Boosters Pack", GameObject.Find("Title").GetComponent<tk2dTextMesh>().text);
        Click("PackClose");

        actions.EvaluateRules("level_complete_dialog", () => done.Add("5"), new Dictionary<string, object> { { "level", 5 } });
        Host.Run(0.1f);
        Assert.Equal("GooglePlayDialog", UIManager.TopScreen);
        Host.PressKey(KeyCode.Escape);
        Host.Run(0.5f);
        Assert.Equal("Map", Application.loadedLevelName);
        Click("FreeGemsClose");
        Host.Run(0.1f);
        Assert.Equal("Limited Time Offer", GameObject.Find("Title").GetComponent<tk2dTextMesh>().text);
        Assert.Equal("110", GameObject.Find("Amount").GetComponent<tk2dTextMesh>().text);
        Click("PromotionClose");
        Assert.Equal(new[] { "3", "3 again", "4", "5" }, done);
    }

    [Fact]
    public void TheSonyDialogRaisesTheLives()
    {
        Win(1);
        SonySelectDialogController.ShowPop();
        Host.Run(0.1f);

        Assert.Equal(8, Singleton<UserData>.Instance.Lives);
        Assert.Equal("8", GameObject.Find("LivesAfter").GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void TheInGameConfirmDialogShowsQueuedNotificationsInTurn()
    {
        Win(1);
        List<string> answers = new List<string>();

        CanvasNativeNotificationController.Show("First", "one", "Yes", "No", ok => answers.Add("first " + ok));
        CanvasNativeNotificationController.ShowOneButton("Second", "two", "Fine", ok => answers.Add("second " + ok));
        Host.Run(0.1f);
        Assert.Equal("First", GameObject.Find("Title").GetComponent<tk2dTextMesh>().text);

        Click("Yes");
        Host.Run(0.1f);
        Assert.Equal("Second", GameObject.Find("Title").GetComponent<tk2dTextMesh>().text);
        Assert.Equal("Fine", GameObject.Find("OK").GetComponentInChildren<tk2dTextMesh>().text);
        Click("OK");
        Assert.Equal(new[] { "first True", "second False" }, answers);
    }
}
