using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using FacebookAccount = UnityEngine.Host.FacebookAccount;

public static partial class Scenes
{
    static FacebookAccount ExampleFacebookAccount()
    {
        FacebookAccount anna = new FacebookAccount("1002", "Anna Bell") { Level = 2 };
        anna.Scores[1] = 4200;
        FacebookAccount ben = new FacebookAccount("1003", "Ben Stone") { Level = 1 };
        return new FacebookAccount("1001", "Pat Player", anna, ben, new FacebookAccount("1004", "Cleo New"));
    }

    static partial void RegisterSocial()
    {
        UnlockData unlockData = ScriptableObject.CreateInstance<UnlockData>();
        JsonConvert.PopulateObject(Resources.Load<TextAsset>("Data/UnlockData").text, unlockData);
        Host.RegisterAsset("Data/UnlockData", unlockData);
        Host.GiveFacebookAccount(ExampleFacebookAccount());
        Host.SendFacebookRequest("1002", "1001", "I ran out of lives!", "{\"action\":\"askfor\",\"item\":\"Live\",\"data\":\"\"}");
        Host.SendFacebookRequest("1003", "1001", "Here's a life!", "{\"action\":\"send\",\"item\":\"Live\",\"data\":\"\"}");
        Host.DeclareGooglePlayGame(new AchievementIds().GetAchievementIds(), ("quest_first_world", "First world"));
        Host.RegisterScene("FacebookRequests", () => BuildRequests<FacebookRequestsController>("FacebookRequests"));
        Host.RegisterScene("FacebookInvites", () => BuildRequests<FacebookInvitesController>("FacebookInvites"));
        Host.RegisterScene("InviteFriendsDialog", BuildInviteFriendsDialog);
    }

    static void SocialMapButtons(GameObject map, Transform hud)
    {
        SocialBarController bar = Add<SocialBarController>(Make("SocialBar", hud, new Vector3(0, -4.75f, 0)));
        bar.SendLives = SocialHudButton("SendLives", bar.transform, -2.4f, 1.2f).GetComponent<MAButton>();
        bar.InviteFriends = SocialHudButton("Invite", bar.transform, -0.8f, 1.2f).GetComponent<MAButton>();
        bar.FacebookInbox = SocialHudButton("Inbox", bar.transform, 0.8f, 1.2f).GetComponent<MAButton>();
        bar.GooglePlayServices = SocialHudButton("GooglePlay", bar.transform, 2.4f, 1.2f).GetComponent<MAButton>();
        Add<FriendsScoreRetriever>(bar.gameObject);
        Transform cheats = Make("Cheats", hud, new Vector3(0, 4.75f, 0)).transform;
        Add<Cheat>(SocialHudButton("CheatSendLife", cheats, -1.2f, 0.8f)).TypeOfCheat = Cheat.CheatType.SendLife;
        Add<Cheat>(SocialHudButton("CheatWorldUnlock", cheats, 0, 0.8f)).TypeOfCheat = Cheat.CheatType.WorldUnlock;
        Add<Cheat>(SocialHudButton("CheatReset", cheats, 1.2f, 0.8f)).TypeOfCheat = Cheat.CheatType.Reset;
        Add<FBNativeLike>(Make("FBLike", hud, Vector3.zero));

        GameObject profile = Host.Prefab("MapFriendProfile", picture =>
        {
            MapProfile mapProfile = Add<MapProfile>(picture);
            mapProfile.ProfileImage = Sprited("ProfileImage", picture.transform, Vector3.zero);
            mapProfile.MapProfileBox = Make("ProfileBox", picture.transform, Vector3.zero);
            Add<tk2dSprite>(mapProfile.MapProfileBox);
        });
        foreach (MapLevel level in map.GetComponentsInChildren<MapLevel>())
        {
            GameObject holder = Button("Friends" + level.Level, level.transform, new Vector3(0.95f, 0, 0));
            BoxCollider collider = holder.GetComponent<BoxCollider>();
            collider.size = new Vector3(0.6f, 0.6f, 0.2f);
            collider.enabled = false;
            MapFriendsController friends = Add<MapFriendsController>(holder);
            friends.Collider = collider;
            friends.ProfilePrefab = profile;
            friends.FriendProfiles = new List<GameObject>();
        }
    }

    static GameObject SocialHudButton(string name, Transform parent, float x, float width)
    {
        GameObject button = Button(name, parent, new Vector3(x, 0, 0));
        button.GetComponent<BoxCollider>().size = new Vector3(width, 0.4f, 0.2f);
        return button;
    }

    static void BuildInviteFriendsDialog()
    {
        GameObject screen = Popup("InviteFriendsDialog", -3f);
        InviteFriendsDialogController dialog = Add<InviteFriendsDialogController>(screen);
        dialog.DefaultController = InviteFriends("Phone", screen, "SMS", "WhatsApp", "Email", "Facebook");
        dialog.IpadController = InviteFriends("Tablet", screen, "Email", "Facebook");
    }

    static InviteFriendsController InviteFriends(string name, GameObject screen, params string[] ways)
    {
        GameObject holder = Make(name, screen.transform, Vector3.zero);
        InviteFriendsController controller = Add<InviteFriendsController>(holder);
        controller.ScreenHolder = screen;
        controller.CloseButton = Button("Close", holder.transform, new Vector3(2.4f, 3.6f, 0)).GetComponent<MAButton>();
        for (int i = 0; i < ways.Length; i++)
        {
            MAButton button = Button(ways[i], holder.transform, new Vector3(0, 1.8f - i * 1.2f, 0)).GetComponent<MAButton>();
            switch (ways[i])
            {
                case "SMS": controller.SMSButton = button; break;
                case "WhatsApp": controller.WhatsAppButton = button; break;
                case "Email": controller.EmailButton = button; break;
                default: controller.FacebookButton = button; break;
            }
        }
        holder.SetActive(false);
        return controller;
    }

    static void BuildRequests<T>(string name) where T : MonoBehaviour
    {
        GameObject screen = Popup(name, -4f);
        GameObject window = Make("Inbox", screen.transform, Vector3.zero);
        InboxPopup inbox = Add<InboxPopup>(window);
        inbox.ItemPrefabLife = InboxItem("LifeItem");
        inbox.ItemPrefabInvite = InboxItem("InviteItem");
        inbox.ItemPrefabWorldUnlock = InboxItem("WorldUnlockItem");
        inbox.ItemPrefabBalls = InboxItem("BallsItem");
        inbox.CloseWindow = Button("CloseWindow", window.transform, new Vector3(2.5f, 4, 0)).GetComponent<MAButton>();
        inbox.SelectAllButton = Button("SelectAll", window.transform, new Vector3(-2, 3, 0)).GetComponent<MAButton>();
        inbox.SelectAllButtonCheckV = Sprited("SelectAllCheck", inbox.SelectAllButton.transform, Vector3.zero);
        inbox.DoneButton = Button("Done", window.transform, new Vector3(0, -4, 0)).GetComponent<MAButton>();
        inbox.ScrollableArea = Add<tk2dUIScrollableArea>(window);
        inbox.ListTransform = Make("List", window.transform, new Vector3(0, 2, 0)).transform;
        inbox.TitleText = Add<tk2dTextMesh>(Make("Title", window.transform, new Vector3(0, 4, 0)));
        inbox.ButtonText = Add<tk2dTextMesh>(Make("ButtonText", inbox.DoneButton.transform, Vector3.zero));
        if (typeof(T) == typeof(FacebookInvitesController))
        {
            FBInviteGems gems = Add<FBInviteGems>(Make("InviteGems", screen.transform, new Vector3(0, -3, 0)));
            gems.GemsCountTexts = new[] { Add<tk2dTextMesh>(gems.gameObject) };
        }
        T controller = Add<T>(screen);
        MAButton close = Button("Close", screen.transform, new Vector3(-2.5f, 4, 0)).GetComponent<MAButton>();
        if (controller is FacebookRequestsController requests)
        {
            requests.ScreenHolder = screen;
            requests.CloseButton = close;
            requests.Inbox = inbox;
        }
        else if (controller is FacebookInvitesController invites)
        {
            invites.ScreenHolder = screen;
            invites.CloseButton = close;
            invites.Inbox = inbox;
        }
    }

    static InboxOutboxItem InboxItem(string name)
    {
        return Host.Prefab(name, item =>
        {
            InboxOutboxItem inboxItem = Add<InboxOutboxItem>(item);
            inboxItem.NameText = Add<tk2dTextMesh>(Make("Name", item.transform, Vector3.zero));
            inboxItem.FriendImageRenderer = Sprited("Picture", item.transform, new Vector3(-2, 0, 0)).GetComponent<SpriteRenderer>();
            inboxItem.SelectButton = Button("Select", item.transform, new Vector3(2, 0, 0)).GetComponent<MAButton>();
            inboxItem.CheckV = Sprited("Check", inboxItem.SelectButton.transform, Vector3.zero);
        }).GetComponent<InboxOutboxItem>();
    }
}
