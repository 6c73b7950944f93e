using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;
using static MapTests;

public class StoreTests : IDisposable
{
    public void Dispose()
    {
        Singleton<GameManager>.Instance.LoadMap("tests");
    }

    static UserData Player
    {
        get { return Singleton<UserData>.Instance; }
    }

    static void Approve(string button)
    {
        Singleton<PengiBillingManager>.Instance.ApproveNextPurchaseForTest();
        Press(button);
    }

    static T Shown<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    [Fact]
    public void ALaterStartAfterALoginGrantsNoGemsAndNoLives()
    {
        Start();
        SocialTests.LogInFromTheMap();
        Player.AddLives(-2);

        Application.LoadLevel(0);
        Host.Run(1f);

        Assert.Equal(30, Player.Gems);
        Assert.Equal(3, Player.Lives);
    }

    [Fact]
    public void AStorePurchaseFailsUnpaidAndAnApprovedOneGrantsTheProductThenItsRules()
    {
        Start();
        Singleton<UIManager>.Instance.ShowScreenInAppGems("test");
        Host.Frame();

        Press("StoreBuy");
        Assert.Equal(30, Player.Gems);
        Assert.True(Host.AnswerNativeDialog("OK"));

        Press("Product5");
        Approve("StoreBuy");
        Assert.Equal(730, Player.Gems);
        Assert.Equal(0, UserData.GetValueInt("ExtraLives"));
        Assert.True(Host.AnswerNativeDialog("OK"));
        Host.Frame();
        Assert.Equal(1, UserData.GetValueInt("ExtraLives"));
    }

    [Fact]
    public void ABoosterPackFailsUnpaidAndAnApprovedOneGrantsItsGemsAndBoosters()
    {
        Start();
        BuyBoostersGemsController.ShowPopUp("test", new Dictionary<string, object> { { "productCode", "boosters_bundle" } });
        Host.Frame();
        Assert.Equal("$2.99", Shown<BuyBoostersGemsController>().PriceTextMesh.text);

        Press("PackBuy");
        Assert.Equal(30, Player.Gems);
        Assert.Equal(0, UserData.GetValueInt("ThreeBallsBooster"));

        Approve("PackBuy");
        Assert.Equal(60, Player.Gems);
        Assert.Equal(3, UserData.GetValueInt("ThreeBallsBooster"));
        Assert.Equal(3, UserData.GetValueInt("BigBallBooster"));
    }

    [Fact]
    public void ABoosterPickedBeforeALevelIsAppliedInIt()
    {
        Start(41);
        UserData.SetValue("ThreeBallsBooster", 1);
        Press("Level41");
        Press("ThreeBallsBooster");
        Press("Play");
        Play.UntilPlaying();
        Assert.Equal(0, UserData.GetValueInt("ThreeBallsBooster"));

        Host.SetMouseWorld(new Vector2(-2f, 2f));
        Host.Run(0.6f);
        Play.Click(new Vector2(-2f, 2f));
        int balls = 0;
        for (float t = 0; t < 10f && Ball.IsActive; t += Time.fixedDeltaTime)
        {
            balls = Mathf.Max(balls, Object.FindObjectsOfType<Ball>().Length);
            Host.Frame();
        }
        Assert.Equal(3, balls);
    }

    [Fact]
    public void BuyingABombsTurnsWithTooFewGemsOpensTheStoreAndSpendsThemOnceBought()
    {
        Start(41);
        Player.ReduceGems(25);
        Press("Level41");
        Press("Play");
        Play.UntilPlaying();
        Play.Shoot(new Vector2(3.2f, -4f));
        Play.Shoot(new Vector2(3.2f, -4f));

        Press("Buy");
        Assert.NotNull(Shown<InAppScreenController>());
        Assert.Equal(5, Player.Gems);

        Press("Product1");
        Approve("StoreBuy");
        Host.AnswerNativeDialog("OK");
        Press("StoreClose");
        Press("Close");
        Press("Buy");
        Assert.Equal(16, Player.Gems);
        Assert.Equal(5, Shown<TimeBomb>().Turns);
    }

    [Fact]
    public void WatchingAVideoGrantsItsGems()
    {
        Start();
        OffersManager.Instance.EnableOfferWallButtonOnMap(null, new Dictionary<string, object> { { "dialogMode", "Dialog" } });
        Press("FreeGems");

        Press("WatchVideo");
        Host.Frame();

        Assert.Equal(32, Player.Gems);
        Assert.Null(Shown<FreeGemsDialogController>());
    }

    [Fact]
    public void TheOfferWallGrantsOnlyTheCreditsItGives()
    {
        Start();
        OffersManager.Instance.EnableOfferWallButtonOnMap(null, new Dictionary<string, object>());
        Press("FreeGems");
        Assert.NotNull(SupersonicAds.OpenWall);

        SupersonicAds.OpenWall.Credit(5);
        SupersonicAds.OpenWall.Close();
        Host.Frame();

        Assert.Equal(35, Player.Gems);
        Assert.Equal("You received\n5 gems", Shown<ReceivedGemsController>().GemsText.text);
        Assert.Equal(0, OffersManager.Instance.GetPendingGems());
    }

    [Fact]
    public void TheGemMachinesGemIsCollectedWhenItsTimeHasComeAndNotBefore()
    {
        Start();
        Press("GemMachine");
        Host.Run(1f);

        Assert.True(Play.ClickButton("Collect"));
        Host.Run(0.5f);
        Assert.Equal(30, Player.Gems);
        Host.Run(1f);
        Assert.Equal(31, Player.Gems);

        Press("Later");
        Press("GemMachine");
        Host.Run(1f);
        Assert.False(Shown<GemMachine>().collectBtn.gameObject.activeSelf);
        Assert.Equal("h", Shown<GemMachine>().dIndicator.text);
        Assert.Equal(31, Player.Gems);
    }

    [Fact]
    public void TheGemMachineUpgradesForGemsAndOpensTheStoreWhenTheyAreShort()
    {
        Start();
        Singleton<PengiClient>.Instance.ResetTimedEvent("GemMachineCollect", null, true, true);
        UserData.SetValue("GemMachineSeenTutorial", true);
        Press("GemMachine");

        Press("Upgrade");
        Assert.NotNull(Shown<InAppScreenController>());
        Assert.Equal(30, Player.Gems);

        Press("Product1");
        Approve("StoreBuy");
        Host.AnswerNativeDialog("OK");
        Press("StoreClose");
        Press("Close");
        Press("Upgrade");
        Assert.Equal(10, Player.Gems);
        Assert.Equal(2, GemMachine.MachineLevel);
    }

    [Fact]
    public void ALimitedTimePromotionIsShownAndEndsWithItsTime()
    {
        Start();
        LimitedTimePromotionButtonController button = LimitedTimePromotionButtonController.Instance;
        Assert.False(button.gameObject.activeSelf);

        OffersManager.Instance.SetLimitedTimeOffer("test", new Dictionary<string, object> { { "productCode", "gems_limited" }, { "minutesToEnd", "60" }, { "discount", "0.5" }, { "openPopup", "true" } }, null);
        Host.Frame();
        LimitedTimePromotionController promotion = Shown<LimitedTimePromotionController>();
        Assert.Equal("$4.99", promotion.NewPriceTextMesh.text);
        Assert.Equal("$10", promotion.OldPriceTextMesh.text);
        Assert.True(button.gameObject.activeSelf);

        OffersManager.Instance.SetLimitedTimeOfferEnd(-1);
        Host.Frame();
        Assert.False(button.gameObject.activeSelf);
    }
}
