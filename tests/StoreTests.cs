using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class StoreTests
{
    static UserData Player
    {
        get { return Singleton<UserData>.Instance; }
    }

    static GameObject Start()
    {
        Host.Reset();
        Scenes.Register();
        Singleton<GameManager>.Instance.LoadLevel(1);
        Play.UntilPlaying();
        GameObject map = new GameObject("MapButtons");
        Scenes.StoreMapButtons(map.transform);
        Host.Frame();
        return map;
    }

    static void Click(Component button)
    {
        Play.Click(button.transform.position);
        Host.Run(0.6f);
    }

    static T Shown<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    [Fact]
    public void ANewPlayerStartsWithTheInitialGems()
    {
        Start();

        Assert.Equal(30, Player.Gems);
        Assert.False(UserData.GetValueBool("GrantGems", true));
    }

    [Fact]
    public void AStorePurchaseFailsUnpaidAndAnApprovedOneGrantsTheProduct()
    {
        Start();
        Singleton<UIManager>.Instance.ShowScreenInAppGems("test");
        Host.Frame();
        InAppScreenController store = Shown<InAppScreenController>();

        Click(store.BuyButton);
        Assert.Equal(30, Player.Gems);
        Assert.NotNull(GameObject.Find("AndroidPopUp"));

        Click(store.RadioButtons[0].GetComponent<MAButton>());
        Singleton<PengiBillingManager>.Instance.ApproveNextPurchaseForTest();
        Click(store.BuyButton);
        Assert.Equal(50, Player.Gems);
    }

    [Fact]
    public void ABoosterPackFailsUnpaidAndAnApprovedOneGrantsItsGems()
    {
        Start();
        BuyBoostersGemsController.ShowPopUp("test", new Dictionary<string, object> { { "productCode", "boosters_bundle" } });
        Host.Frame();
        BuyBoostersGemsController pack = Shown<BuyBoostersGemsController>();
        Assert.Equal("$2.99", pack.PriceTextMesh.text);
        Assert.Equal("3", pack.AmountTextMeshes[1].text);

        Click(pack.BuyButton);
        Assert.Equal(30, Player.Gems);

        Singleton<PengiBillingManager>.Instance.ApproveNextPurchaseForTest();
        Click(pack.BuyButton);
        Assert.Equal(60, Player.Gems);
    }

    [Fact]
    public void WatchingAVideoGrantsItsGems()
    {
        GameObject map = Start();
        OffersManager.Instance.EnableOfferWallButtonOnMap(null, new Dictionary<string, object> { { "dialogMode", "Dialog" } });
        Click(map.GetComponentInChildren<FreeGemsController>().FreeGemsButton);

        Click(Shown<FreeGemsDialogController>().WatchVideoButton);
        Host.Frame();

        Assert.Equal(32, Player.Gems);
        Assert.Null(Shown<FreeGemsDialogController>());
    }

    [Fact]
    public void TheOfferWallGrantsOnlyTheCreditsItGives()
    {
        GameObject map = Start();
        OffersManager.Instance.EnableOfferWallButtonOnMap(null, new Dictionary<string, object>());
        Click(map.GetComponentInChildren<FreeGemsController>().FreeGemsButton);
        Assert.NotNull(SupersonicAds.OpenWall);

        SupersonicAds.OpenWall.Credit(5);
        SupersonicAds.OpenWall.Close();
        Host.Frame();

        Assert.Equal(35, Player.Gems);
        Assert.Equal("You received\n5 gems", Shown<ReceivedGemsController>().GemsText.text);
        Assert.Equal(0, OffersManager.Instance.GetPendingGems());
    }

    [Fact]
    public void TheGemMachineUpgradesForGemsAndOpensTheStoreWhenTheyAreShort()
    {
        GameObject map = Start();
        Singleton<PengiClient>.Instance.ResetTimedEvent("GemMachineCollect", null, true, true);
        UserData.SetValue("GemMachineSeenTutorial", true);
        Click(map.GetComponentInChildren<GemMachineMapButton>().Button);
        GemMachine machine = Shown<GemMachine>();
        Assert.False(machine.collectBtn.gameObject.activeSelf);

        Click(machine.upgradeBtn);
        Assert.NotNull(Shown<InAppScreenController>());
        Assert.Equal(30, Player.Gems);

        Player.IncrementGems(20);
        Click(machine.upgradeBtn);
        Assert.Equal(10, Player.Gems);
        Assert.Equal(2, GemMachine.MachineLevel);
    }

    [Fact]
    public void ALimitedTimePromotionIsShownAndEndsWithItsTime()
    {
        GameObject map = Start();
        LimitedTimePromotionButtonController button = map.GetComponentInChildren<LimitedTimePromotionButtonController>(true);
        Assert.False(button.gameObject.activeSelf);

        OffersManager.Instance.SetLimitedTimeOffer("test", new Dictionary<string, object> { { "productCode", "gems_limited" }, { "minutesToEnd", "0.01" }, { "discount", "0.5" }, { "openPopup", "true" } }, null);
        Host.Frame();
        LimitedTimePromotionController promotion = Shown<LimitedTimePromotionController>();
        Assert.Equal("$4.99", promotion.NewPriceTextMesh.text);
        Assert.Equal("$10", promotion.OldPriceTextMesh.text);
        Assert.True(button.gameObject.activeSelf);

        Thread.Sleep(700);
        Host.Frame();
        Assert.False(button.gameObject.activeSelf);
    }
}
