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
        Host.DeclareGooglePlayGame(new AchievementIds().GetAchievementIds(), ("quest_first_world", "First world"));
        Host.RegisterScene("FacebookRequests", () => BuildRequests<FacebookRequestsController>("FacebookRequests"));
        Host.RegisterScene("FacebookInvites", () => BuildRequests<FacebookInvitesController>("FacebookInvites"));
    }

    static void BuildRequests<T>(string name) where T : MonoBehaviour
    {
        GameObject screen = Make(name, null, new Vector3(0, 0, -2));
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
