using UnityEngine;

public static partial class Scenes
{
    static partial void RegisterStore()
    {
        Host.RegisterScene("InAppsGems", BuildStore);
        Host.RegisterScene("InAppsGemsVer2", BuildStoreVer2);
        Host.RegisterScene("BuyBoostersGemsPack", BuildBoostersPack);
        Host.RegisterScene("LimitedTimePromotion", BuildLimitedTimePromotion);
        Host.RegisterScene("FreeGemsDialog", BuildFreeGemsDialog);
        Host.RegisterScene("ReceivedGems", BuildReceivedGems);
        Host.RegisterScene("GemMachine", BuildGemMachine);
        Host.RegisterAsset("Ball", Ball());

        GameObject monetization = Make("MonetizationPlugin", null, Vector3.zero);
        Object.DontDestroyOnLoad(monetization);
        Add<MonetizationPlugin>(monetization).OfferWall = Add<SupersonicAdsPlugin>(monetization);
    }

    static void StoreMapButtons(Transform hud)
    {
        GameObject buttons = Make("StoreButtons", hud, Vector3.zero);
        buttons.SetActive(false);
        FreeGemsController freeGems = Add<FreeGemsController>(Make("FreeGemsHolder", buttons.transform, Vector3.zero));
        freeGems.ButtonPlacement = FreeGemsController.Placement.Map;
        freeGems.FreeGemsButton = Button("FreeGems", freeGems.transform, new Vector3(2.6f, 3.6f, 0)).GetComponent<MAButton>();

        GameObject promotion = Button("Promotion", buttons.transform, new Vector3(2.6f, 2.8f, 0));
        LimitedTimePromotionButtonController promotionButton = Add<LimitedTimePromotionButtonController>(promotion);
        promotionButton.OpenWindowButton = promotion.GetComponent<MAButton>();
        promotionButton.CounterTextMesh = Text("Counter", promotion.transform, Vector3.zero);
        buttons.SetActive(true);
    }

    static void BuildStore()
    {
        GameObject screen = Popup("InAppsGems", -3f);
        InAppScreenController store = Add<InAppScreenController>(screen);
        store.ScreenHolder = screen;
        store.RadioButtons = new GameObject[5];
        for (int i = 0; i < store.RadioButtons.Length; i++)
        {
            GameObject radio = Button("Product" + (i + 1), screen.transform, new Vector3(0, 2.4f - i * 0.9f, 0));
            RadioInApp product = Add<RadioInApp>(radio);
            product.PriceTextMesh = Text("Price", radio.transform, new Vector3(0.4f, 0, 0));
            product.AmountTextMesh = Text("Amount", radio.transform, new Vector3(-0.4f, 0, 0));
            product.CheckedMark = Make("Checked", radio.transform, Vector3.zero);
            product.CheckedMark.SetActive(false);
            store.RadioButtons[i] = radio;
        }
        store.CloseButton = Button("StoreClose", screen.transform, new Vector3(2.5f, 4f, 0));
        store.BuyButton = Button("StoreBuy", screen.transform, new Vector3(0, -2.6f, 0)).GetComponent<MAButton>();

        FreeGemsController freeGems = Add<FreeGemsController>(Make("FreeGems", screen.transform, Vector3.zero));
        freeGems.ButtonPlacement = FreeGemsController.Placement.Store;
        freeGems.Source = "store";
        freeGems.FreeGemsButton = Button("StoreFreeGems", freeGems.transform, new Vector3(0, -3.6f, 0)).GetComponent<MAButton>();
    }

    static void BuildStoreVer2()
    {
        GameObject screen = Popup("InAppsGemsVer2", -3f);
        InAppScreenVer2Controller store = Add<InAppScreenVer2Controller>(screen);
        store.ScreenHolder = screen;
        store.SimpleButtons = new SimpleButtonInApp[5];
        for (int i = 0; i < store.SimpleButtons.Length; i++)
        {
            SimpleButtonInApp product = Add<SimpleButtonInApp>(Sprited("Product" + (i + 1), screen.transform, new Vector3(0, 2.4f - i * 0.9f, 0)));
            product.IconRenderer = product.GetComponent<SpriteRenderer>();
            product.PriceTextMesh = Text("Price", product.transform, new Vector3(0.4f, 0, 0));
            product.AmountTextMesh = Text("Amount", product.transform, new Vector3(-0.4f, 0, 0));
            product.BuyButton = Button("Buy", product.transform, new Vector3(1.5f, 0, 0)).GetComponent<MAButton>();
            store.SimpleButtons[i] = product;
        }
        store.CloseButton = Button("StoreClose", screen.transform, new Vector3(2.5f, 4f, 0));
        store.PaymentMethodsIcon = Sprited("PaymentMethods", screen.transform, new Vector3(0, -3.6f, 0));
    }

    static void BuildBoostersPack()
    {
        GameObject screen = Popup("BuyBoostersGemsPack", -2f);
        BuyBoostersGemsController pack = Add<BuyBoostersGemsController>(screen);
        Add<PngToSprite>(screen).PngImage = new TextAsset(string.Empty);
        pack.ScreenHolder = screen;
        pack.CloseButton = Button("PackClose", screen.transform, new Vector3(2.5f, 4f, 0)).GetComponent<MAButton>();
        pack.BuyButton = Button("PackBuy", screen.transform, new Vector3(0, -2.6f, 0)).GetComponent<MAButton>();
        pack.TitleTextMeshes = new[] { Text("Title", screen.transform, new Vector3(0, 3f, 0)) };
        pack.DiscountTextMeshes = new[] { Text("Discount", screen.transform, new Vector3(0, 2.4f, 0)) };
        pack.AmountTextMeshes = new tk2dTextMesh[3];
        pack.ItemsSpriteRenderers = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject item = Sprited("Item" + (i + 1), screen.transform, new Vector3(i - 1, 0.5f, 0));
            pack.ItemsSpriteRenderers[i] = item.GetComponent<SpriteRenderer>();
            pack.AmountTextMeshes[i] = Text("Amount", item.transform, new Vector3(0, -0.5f, 0));
        }
        pack.PriceTextMesh = Text("Price", pack.BuyButton.transform, Vector3.zero);
        pack.GemsIconScale = Vector3.one;
    }

    static void BuildLimitedTimePromotion()
    {
        GameObject screen = Popup("LimitedTimePromotion", -4f);
        LimitedTimePromotionController promotion = Add<LimitedTimePromotionController>(screen);
        promotion.ScreenHolder = screen;
        promotion.CloseButton = Button("PromotionClose", screen.transform, new Vector3(2.5f, 4f, 0)).GetComponent<MAButton>();
        promotion.BuyButton = Button("PromotionBuy", screen.transform, new Vector3(0, -2.6f, 0)).GetComponent<MAButton>();
        promotion.TitleTextMeshes = new[] { Text("Title", screen.transform, new Vector3(0, 3f, 0)) };
        promotion.DiscountTextMeshes = new[] { Text("Discount", screen.transform, new Vector3(0, 2.4f, 0)) };
        promotion.AmountTextMesh = Text("Amount", screen.transform, new Vector3(0, 1f, 0));
        promotion.OldPriceTextMesh = Text("OldPrice", screen.transform, new Vector3(-1f, -1f, 0));
        promotion.NewPriceTextMesh = Text("NewPrice", screen.transform, new Vector3(1f, -1f, 0));
        promotion.CounterTextMesh = Text("Counter", screen.transform, new Vector3(0, -1.8f, 0));
        promotion.GemsIcon = Blank();
    }

    static void BuildFreeGemsDialog()
    {
        GameObject screen = Popup("FreeGemsDialog", -4f);
        FreeGemsDialogController dialog = Add<FreeGemsDialogController>(screen);
        dialog.ScreenHolder = screen;
        dialog.SeeOfferButton = Button("SeeOffer", screen.transform, new Vector3(0, 1f, 0)).GetComponent<MAButton>();
        dialog.WatchVideoButton = Button("WatchVideo", screen.transform, new Vector3(0, -1f, 0)).GetComponent<MAButton>();
        dialog.CloseButton = Button("FreeGemsClose", screen.transform, new Vector3(2.5f, 4f, 0)).GetComponent<MAButton>();
    }

    static void BuildReceivedGems()
    {
        GameObject screen = Popup("ReceivedGems", -5f);
        ReceivedGemsController received = Add<ReceivedGemsController>(screen);
        received.ScreenHolder = screen;
        received.GemsText = Text("Gems", screen.transform, new Vector3(0, 1f, 0));
        received.ContinueButton = Button("ReceivedContinue", screen.transform, new Vector3(0, -1f, 0)).GetComponent<MAButton>();
    }

    static void BuildGemMachine()
    {
        GameObject screen = Popup("GemMachine", -2f);
        Animator animator = Add<Animator>(screen);
        GemMachineClip timeline = ScriptableObject.CreateInstance<GemMachineClip>();
        string[] parts = { "RollIn", "ShowGem", "GemIdle", "GemClaim", "Idle", "LevelUp", "LevelUpEnd" };
        string[] events = { "AnimOnRollInEnd", "AnimOnGemShowEnd", "AnimOnGemIdleEnd", "AnimOnGemCollectEnd", "AnimOnIdleEnd", "AnimOnChangeLevelUpText", "AnimOnLevelUpEnd" };
        for (int i = 0; i < parts.Length; i++)
        {
            Host.AddState(animator, parts[i], events[i], timeline);
        }
        Host.AddTransition(animator, "LevelUp", null, "LevelUpEnd");
        GemMachine machine = Add<GemMachine>(screen);
        GemMachineAnimationManager animations = Add<GemMachineAnimationManager>(screen);
        machine.ScreenHolder = screen;
        machine.animationManager = animations;
        machine.whiteAnimTemplate = Host.Prefab("WhiteScreen", white =>
        {
            Add<Animation>(white);
            Add<WhiteScreen>(white);
        });
        Transform clock = Make("Clock", screen.transform, new Vector3(0, 3f, 0)).transform;
        machine.dayTens = Text("DayTens", clock, Vector3.zero);
        machine.day = Text("Day", clock, Vector3.zero);
        machine.hourTens = Text("HourTens", clock, Vector3.zero);
        machine.hour = Text("Hour", clock, Vector3.zero);
        machine.minuteTens = Text("MinuteTens", clock, Vector3.zero);
        machine.minute = Text("Minute", clock, Vector3.zero);
        machine.dIndicator = Text("D", clock, Vector3.zero);
        machine.hIndicator = Text("H", clock, Vector3.zero);
        machine.mIndicator = Text("M", clock, Vector3.zero);
        machine.UnderMachineTextParent = Text("UnderMachine", screen.transform, new Vector3(0, -1.5f, 0));
        machine.UnderMachineTextChild = Text("UnderMachineShadow", machine.UnderMachineTextParent.transform, Vector3.zero);
        machine.BoardText = Text("Board", screen.transform, new Vector3(0, 2f, 0));
        machine.collectBtn = Button("Collect", screen.transform, new Vector3(0, -2.6f, 0)).GetComponent<MAButton>();
        machine.laterBtn = Button("Later", screen.transform, new Vector3(-1.5f, -2.6f, 0)).GetComponent<MAButton>();
        machine.upgradeBtn = Button("Upgrade", screen.transform, new Vector3(1.5f, -2.6f, 0)).GetComponent<MAButton>();
        machine.laterCenteredButton = Button("LaterCentered", screen.transform, new Vector3(0, -3.6f, 0)).GetComponent<MAButton>();
        machine.UpgradeCostTextParent = Text("UpgradeCost", machine.upgradeBtn.transform, Vector3.zero);
        machine.UpgradeCostTextChild = Text("UpgradeCostShadow", machine.UpgradeCostTextParent.transform, Vector3.zero);
        animations.machineLevelUp = Text("LevelUp", screen.transform, new Vector3(0, 1f, 0));
        animations.machineLevelDown = Text("LevelDown", screen.transform, new Vector3(0, 1f, 0));
        animations.bgMusic = new AudioClip { name = "GemMachineMusic" };
        animations.rollIn = new AudioClip { name = "GemMachineRollIn" };
        animations.upgrade = new AudioClip { name = "GemMachineUpgrade" };
        animations.machineIdle = new AudioClip { name = "GemMachineIdle" };
        animations.transition = new AudioClip { name = "GemMachineTransition" };
        animations.gemClaim = new AudioClip { name = "GemMachineGemClaim" };
        animations.gemShow = new AudioClip { name = "GemMachineGemShow" };
        animations.bubbleIdle = new AudioClip { name = "GemMachineBubbles" };
    }

    class GemMachineClip : StateMachineBehaviour
    {
        static readonly float[] starts = { 4.40f, 6.20f, 7.08f, 10.10f, 12.37f, 17.5f, 20.17f, 22.31f, 23.15f, 25.51f, 32.10f, 34.37f, 36.51f, 37.35f };
        static readonly string[] parts = { "ShowGem", "GemIdle", "GemClaim", "Idle", "LevelUp", "Idle", "ShowGem", "GemIdle", "GemClaim", "LevelUp", "Idle", "ShowGem", "GemIdle", "GemClaim" };

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            float time = stateInfo.normalizedTime * stateInfo.length;
            if (time <= 0f)
            {
                if (stateInfo.IsName("RollIn"))
                {
                    animator.SendMessage("AnimOnAnimationStart");
                }
                return;
            }
            int part = 0;
            for (int i = 0; i < starts.Length; i++)
            {
                if (time + 0.01f >= Mathf.Floor(starts[i]) + (starts[i] - Mathf.Floor(starts[i])) * 100f / 60f)
                {
                    part = i;
                }
            }
            animator.Play(parts[part], 0, 0f);
        }
    }
}
