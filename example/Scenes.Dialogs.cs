using System;
using UnityEngine;

public static partial class Scenes
{
    static partial void RegisterDialogs()
    {
        Host.RegisterScene("RateUs", () =>
        {
            RateUsController controller = Dialog<RateUsController>("RateUs");
            controller.ScreenHolder = controller.gameObject;
            controller.NoThanksButton = DialogButton("NoThanks", controller, -1f);
            controller.RateUsButton = DialogButton("Rate", controller, 1f);
        });
        Host.RegisterScene("LikeUs", () =>
        {
            LikeUsController controller = Dialog<LikeUsController>("LikeUs");
            controller.RootElement = controller.gameObject;
            controller.CloseButton = DialogButton("Close", controller, -1f);
            controller.LikeUsButton = DialogButton("Like", controller, 1f);
        });
        Host.RegisterScene("AllowPushNotificationsDialog", () =>
        {
            AllowPushNotificationsController controller = Dialog<AllowPushNotificationsController>("AllowPushNotificationsDialog");
            controller.RootElement = controller.gameObject;
            controller.DontAllowButton = DialogButton("DontAllow", controller, -1f);
            controller.OKButton = DialogButton("OK", controller, 1f);
        });
        Host.RegisterScene("StuckInLevelDialog", () =>
        {
            StuckInLevelDialogController controller = Dialog<StuckInLevelDialogController>("StuckInLevelDialog");
            controller.RootElement = controller.gameObject;
            Set(controller, "Title", Text("Title", controller));
            controller.CloseButton = DialogButton("Close", controller, -1f);
            controller.WatchTipButton = DialogButton("WatchTip", controller, 1f);
        });
        Host.RegisterScene("ReDeal", () =>
        {
            ReDealController controller = Dialog<ReDealController>("ReDeal");
            controller.ScreenHolder = controller.gameObject;
            controller.DialogHeaderText = new[] { Text("Header", controller) };
            controller.AmountText = Text("Amount", controller);
            controller.DiscountText = Text("Discount", controller);
            controller.CloseButton = DialogButton("Close", controller, -1f);
            controller.BuyButton = DialogButton("Buy", controller, 1f);
            Text("Price", controller.BuyButton);
        });
        Host.RegisterScene("OneTimePromotion", () =>
        {
            OneTimePromotionController controller = Dialog<OneTimePromotionController>("OneTimePromotion");
            controller.ScreenHolder = controller.gameObject;
            controller.DialogHeaderText = Text("Header", controller);
            controller.item = Add<OneTimePromotionItem>(Make("OneTimePromotionItem", controller.transform, Vector3.zero));
            controller.item.GemsAmount = Text("GemsAmount", controller.item);
            controller.item.FreeGemsAmount = Text("FreeGemsAmount", controller.item);
            controller.CloseButton = DialogButton("Close", controller, -1f);
            controller.BuyButton = DialogButton("Buy", controller, 1f);
            Text("Price", controller.BuyButton);
        });
        Host.RegisterAsset("Dialogs/Social/ShareThreeStarMaster", Host.Prefab("ShareThreeStarMaster", root =>
        {
            StarMasterDialogController controller = Dialog<StarMasterDialogController>(root);
            controller.DialogRoot = root;
            controller.DialogTitle = Text("Title", controller);
            controller.DialogLine1 = Text("Line1", controller);
            controller.DialogLine2 = Text("Line2", controller);
            controller.CloseButton = DialogButton("Close", controller, -1f);
            controller.ShareButton = DialogButton("Share", controller, 1f);
        }));
        Host.RegisterAsset("Dialogs/Social/ShareTheCleaner", Host.Prefab("ShareTheCleaner", root =>
        {
            CleanerDialogController controller = Dialog<CleanerDialogController>(root);
            controller.DialogRoot = root;
            controller.DialogTitle = Text("Title", controller);
            controller.DialogLine1 = Text("Line1", controller);
            controller.DialogLine2 = Text("Line2", controller);
            controller.CloseButton = DialogButton("Close", controller, -1f);
            controller.ShareButton = DialogButton("Share", controller, 1f);
        }));
        Host.RegisterAsset("Dialogs/Social/ShareTop5PercentScore", Host.Prefab("ShareTop5PercentScore", root =>
        {
            ShareDialogController controller = Dialog<ShareDialogController>(root);
            controller.DialogRoot = root;
            controller.DialogTitle = Text("Title", controller);
            controller.DialogLine1 = Text("Line1", controller);
            controller.DialogLine2 = Text("Line2", controller);
            controller.CloseButton = DialogButton("Close", controller, -1f);
            controller.ShareButton = DialogButton("Share", controller, 1f);
        }));
        Host.RegisterScene("LoginRequest", () =>
        {
            LoginRequestController controller = Dialog<LoginRequestController>("LoginRequest");
            controller.ScreenHolder = controller.gameObject;
            controller.RewardTextMesh = Text("Reward", controller);
            controller.CloseButton = DialogButton("Close", controller, -1f);
            controller.LoginButton = DialogButton("Login", controller, 1f);
        });
        Host.RegisterScene("SonySelectDialog", () =>
        {
            SonySelectDialogController controller = Dialog<SonySelectDialogController>("SonySelectDialog");
            controller.Root = controller.gameObject;
            controller.TitleText = Text("Title", controller);
            controller.BodyText = Text("Body", controller);
            controller.LivesBefore = Text("LivesBefore", controller);
            controller.LivesAfter = Text("LivesAfter", controller);
            controller.CloseButton = DialogButton("Close", controller, 0f);
        });
        Host.RegisterScene("GooglePlayDialog", () =>
        {
            GooglePlayDialogController controller = Dialog<GooglePlayDialogController>("GooglePlayDialog");
            controller.RootElement = controller.gameObject;
            controller.AchievementsButton = DialogButton("Achievements", controller, -1.4f);
            controller.LeaderboardButton = DialogButton("Leaderboard", controller, 0f);
            controller.QuestsButton = DialogButton("Quests", controller, 1.4f);
            controller.CloseButton = Button("Close", controller.transform, new Vector3(0, 1.5f, 0)).GetComponent<MAButton>();
        });
        Host.RegisterScene("BoosterUnlock", () =>
        {
            BoosterUnlockController controller = Dialog<BoosterUnlockController>("BoosterUnlock");
            controller.ScreenHolder = controller.gameObject;
            controller.UnlockTitle = Make("UnlockTitle", controller.transform, new Vector3(0, 1.5f, 0));
            controller.InfoTitle = Make("InfoTitle", controller.transform, new Vector3(0, 1.5f, 0));
            controller.Icon = Add<SpriteRenderer>(Make("Icon", controller.transform, Vector3.zero));
            controller.UnlockMessage = Text("Message", controller);
            controller.ContinueButton = DialogButton("Continue", controller, 0f);
        });
        foreach (string booster in new[] { "ThreeBallsBooster", "BigBallBooster", "GhostBooster", "LaserBooster" })
        {
            Host.RegisterAsset("Boosters/" + booster, Blank());
        }
        Host.RegisterScene("QuestComplete", () =>
        {
            QuestCompleteController controller = Dialog<QuestCompleteController>("QuestComplete");
            controller.ScreenRoot = controller.gameObject;
            controller.QuestName = Text("QuestName", controller);
            controller.CompleteButton = DialogButton("Complete", controller, 0f);
        });
        Host.RegisterAsset("Dialogs/CanvasNativeNotification", Host.Prefab("CanvasNativeNotification", root =>
        {
            root.transform.position = new Vector3(0, 0, -8);
            Dim(root.transform);
            CanvasNativeNotificationController controller = Add<CanvasNativeNotificationController>(root);
            controller.ScreenHolder = root;
            controller.TitleText = Text("Title", controller);
            controller.MessageText = Text("Message", controller);
            controller.ConfirmGroup = Make("ConfirmGroup", root.transform, Vector3.zero);
            controller.CloseButton = Button("No", controller.ConfirmGroup.transform, new Vector3(-1f, -1.5f, 0)).GetComponent<MAButton>();
            controller.NoText = Text("Label", controller.CloseButton);
            controller.ConfirmButton = Button("Yes", controller.ConfirmGroup.transform, new Vector3(1f, -1.5f, 0)).GetComponent<MAButton>();
            controller.YesText = Text("Label", controller.ConfirmButton);
            controller.NoConfirmGroup = Make("NoConfirmGroup", root.transform, Vector3.zero);
            controller.CloseButton2 = Button("OK", controller.NoConfirmGroup.transform, new Vector3(0, -1.5f, 0)).GetComponent<MAButton>();
            controller.YesText2 = Text("Label", controller.CloseButton2);
        }));
    }

    static T Dialog<T>(string name) where T : Component
    {
        return Add<T>(Popup(name, -5f));
    }

    static T Dialog<T>(GameObject root) where T : Component
    {
        root.transform.position = new Vector3(0, 0, -5);
        Dim(root.transform);
        return Add<T>(root);
    }

    static MAButton DialogButton(string name, Component dialog, float x)
    {
        return Button(name, dialog.transform, new Vector3(x, -1.5f, 0)).GetComponent<MAButton>();
    }

    static tk2dTextMesh Text(string name, Component parent)
    {
        return Add<tk2dTextMesh>(Make(name, parent.transform, Vector3.zero));
    }
}
