/*
 * Drives a friends popup that works in one of six modes set by Type: the inbox of received
 * requests, or outbox lists for sending lives, asking for lives, inviting, asking help to unlock a
 * world, or asking for balls. Start loads the shared label texts and fills the list through
 * RefreshContent, which destroys the old rows and builds new ones from friend or request data. The
 * Done button runs a mode-specific action that sends requests through SocialRequestsManager, and
 * their callbacks call RefreshContent again. While an action is running, autoRefreshContents and
 * canAccept hold off request-update rebuilds and repeated accepts.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class InboxPopup : MonoBehaviour
{
    /// <summary>
    /// Vertical spacing of rows in list units; it sets both row positions and the scrollable
    /// content length.
    /// </summary>
    public float ItemHeight = 1.0f;
    /// <summary>
    /// Caps the outbox lists; the inbox list is built without this cap.
    /// </summary>
    private const int MAX_LIST_ROWS = 50;

    public InboxOutboxItem ItemPrefabLife;       // prefabs for the list items
    public InboxOutboxItem ItemPrefabInvite;     // prefab for the friends to invite list
    public InboxOutboxItem ItemPrefabWorldUnlock;     // prefab for the world unlock request list
    public InboxOutboxItem ItemPrefabBalls;     // prefab for the balls request list

    public MAButton CloseWindow;
    public MAButton SelectAllButton;
    public GameObject SelectAllButtonCheckV;    // checkmark if all items are checked
    public MAButton DoneButton;
    public tk2dUIScrollableArea ScrollableArea;
    public Transform ListTransform;             // transform of the list (items will have that as a parent)
    public tk2dTextMesh TitleText;
    public tk2dTextMesh ButtonText;

    /// <summary>
    /// Rows currently shown, in the order they were added, which is also their top-to-bottom order.
    /// </summary>
    private List<InboxOutboxItem> MessagesList; // the list of items showed
    public MessageWindowType Type = MessageWindowType.Inbox;

    /// <summary>
    /// Static, so every popup shares it; it is passed as the source of each request sent from here.
    /// </summary>
    public static string CurrentScreenSource;

    // localizations
    private static string inboxGotLifeText = String.Empty;
    private static string inboxSendBackLifeText = String.Empty;
    private static string inboxGotBallsText = String.Empty;
    private static string outboxAskLifeText = String.Empty;
    private static string outboxAskWorldUnlockText = String.Empty;
    private static string outboxAskBallsText = String.Empty;
    private static string inviteFriendText = String.Empty;
    private static string inviteFriendMessageText = String.Empty;
    private static string inboxAskWorldUnlockText = String.Empty;

    /// <summary>
    /// Counts life send or ask requests that DoInbox has started and whose callbacks have not yet
    /// returned; FinishDoInbox rebuilds the list only at zero.
    /// </summary>
    private int inboxWaitForActions = 0;
    /// <summary>
    /// False while the inbox accept chain is running, so a second Done press is ignored until the
    /// chain's last step.
    /// </summary>
    private bool canAccept = false;
    /// <summary>
    /// Stays empty until some popup has run Start, since the static field is only set there.
    /// </summary>
    public static string AskLifeText { get { return outboxAskLifeText; } }

    /// <summary>
    /// The templates must be loaded before RefreshContent, because row labels are formatted from
    /// them.
    /// </summary>
    private void Start()
    {
        canAccept = true;

        MessagesList = new List<InboxOutboxItem>();

        // Settings texts mark line breaks with {linebreak}, which becomes a real newline here.
        inboxGotLifeText = SettingsData.GetDefault("inbox_got_life_text", "You got a Gift!{linebreak}{0} gave you a life!").Replace("{linebreak}", "\n");
        inboxSendBackLifeText = SettingsData.GetDefault("inbox_send_back_life_text", "Send a Gift to {0}!").Replace("{linebreak}", "\n");
        SocialManager.RefreshInboxOutboxTexts();
        outboxAskLifeText = SettingsData.GetDefault("outbox_ask_life_text", "I ran out of lives and I need your help!").Replace("{linebreak}", "\n");
        inviteFriendText = SettingsData.GetDefault("invite_friend_text", "Invite {0} to play!").Replace("{linebreak}", "\n");
        inviteFriendMessageText = SettingsData.GetDefault("invite_friend_message_text", "Come play with me!").Replace("{linebreak}", "\n");
        inboxAskWorldUnlockText = SettingsData.GetDefault("inbox_ask_world_unlock_text", "Please help!{linebreak}{0} asked your help to unlock {1}!").Replace("{linebreak}", "\n");
        outboxAskWorldUnlockText = SettingsData.GetDefault("outbox_ask_world_unlock_text", "Ask {0} to help unlock{linebreak}{1}").Replace("{linebreak}", "\n");
        outboxAskBallsText = SettingsData.GetDefault("request_balls_text", "Ask {0} for free ball");
        inboxGotBallsText = SettingsData.GetDefault("got_balls_text", "sent you a free ball!{linebreak}Accept ?").Replace("{linebreak}", "\n");

        // Sets the title and Done button caption for the current mode.
        switch (Type)
        {
            case MessageWindowType.RequestLives:
                TitleText.text = "Ask friends for Lives";
                ButtonText.text = "Send";
                TitleText.Commit();
                break;
            case MessageWindowType.SendLives:
                TitleText.text = "Send Lives to friends";
                ButtonText.text = "Send";
                TitleText.Commit();
                break;
            case MessageWindowType.Inbox:
                TitleText.text = "Your Messages";
                ButtonText.text = "Accept";
                TitleText.Commit();
                break;
            case MessageWindowType.InviteFriends:
                TitleText.text = "Invite your friends";
                ButtonText.text = "Send";
                TitleText.Commit();
                break;
            case MessageWindowType.RequestWorldUnlock:
                TitleText.text = "Ask friends for help";
                ButtonText.text = "Send";
                TitleText.Commit();
                break;
            case MessageWindowType.RequestBalls:
                TitleText.text = "GET FREE BALLS!";
                ButtonText.text = "Send";
                TitleText.Commit();
                break;
        }

        RefreshContent();
    }

    /// <summary>
    /// Called on the static requests-update event; skipped while a Done action is in progress so
    /// the rows it reads are not destroyed under it.
    /// </summary>
    private void HandleRequestsUpdate()
    {
        if (autoRefreshContents == true)
        {
            RefreshContent();
        }
    }

    /// <summary>
    /// Cleared by OnDone and set again in RefreshContent's finally block, so auto refresh resumes
    /// after the next rebuild.
    /// </summary>
    private bool autoRefreshContents = true;

    /// <summary>
    /// Rebuilds the list for the current mode, then sizes the scroll area and syncs the select-all
    /// checkmark.
    /// </summary>
    private void RefreshContent()
    {
        try
        {
            // Without a parent for the rows nothing can be built; the finally block still hides
            // the loading indicator.
            if (ListTransform == null)
            {
                return; 
            }

            // Old rows are destroyed before new ones are made, so repeated refreshes do not stack
            // duplicates.
            foreach (InboxOutboxItem item in MessagesList)
            {
                if (item != null && item.gameObject != null)
                {
                    Destroy(item.gameObject);
                }
            }
            MessagesList.Clear();

            // Both life modes use one predicate: SendLives keeps friends with CanSendLife and
            // RequestLives keeps friends with CanRequestLife.
            if (Type == MessageWindowType.SendLives || Type == MessageWindowType.RequestLives)
            {
                List<FacebookUser> playingFriends =
                    FriendsDataHelper.Instance.GetPlayerFriends(
                        user => Type == MessageWindowType.SendLives && user.CanSendLife || Type == MessageWindowType.RequestLives && user.CanRequestLife
                    );

                // Playing friends fill the list first, up to the 50-row cap.
                int showCountPlaying = Math.Min(playingFriends.Count, MAX_LIST_ROWS);
                AddMessagesFromList(playingFriends, showCountPlaying);

                // if enough space: add players who do not play game
                if (MessagesList.Count < MAX_LIST_ROWS)
                {
                    List<FacebookUser> nonPlayingFriends =
                                   FriendsDataHelper.Instance.GetNonPlayerFriends(
                                       user => Type == MessageWindowType.SendLives && user.CanSendLife || Type == MessageWindowType.RequestLives && user.CanRequestLife
                                   );

                    var leftToShow = MAX_LIST_ROWS - MessagesList.Count;
                    AddMessagesFromList(nonPlayingFriends, leftToShow);
                }

                CalculateContentLength();
            }
            else if (Type == MessageWindowType.InviteFriends)
            {
                // Invites go only to friends who are not yet playing.
                List<FacebookUser> nonPlayingFriends = FriendsDataHelper.Instance.GetNonPlayerFriends(user => user.CanInvite);
                AddMessagesFromList(nonPlayingFriends, MAX_LIST_ROWS); // invite any contact, even if they don't play the game
                CalculateContentLength();
            }
            else if (Type == MessageWindowType.RequestWorldUnlock)
            {
                // first add friends who play the game
                List<FacebookUser> playingFriends =
                    FriendsDataHelper.Instance.GetPlayerFriends(
                        user => user.CanRequestWorldUnlock
                    );

                // Same playing-first fill as the life modes, filtered on CanRequestWorldUnlock.
                int showCountPlaying = Math.Min(playingFriends.Count, MAX_LIST_ROWS);
                AddMessagesFromList(playingFriends, showCountPlaying);

                // if enough space: add players who do not play game
                if (MessagesList.Count < MAX_LIST_ROWS)
                {
                    List<FacebookUser> nonPlayingFriends =
                                   FriendsDataHelper.Instance.GetNonPlayerFriends(
                                       user => user.CanRequestWorldUnlock
                                   );

                    var leftToShow = MAX_LIST_ROWS - MessagesList.Count;
                    AddMessagesFromList(nonPlayingFriends, leftToShow);
                }

                CalculateContentLength();
            }
            else if (Type == MessageWindowType.RequestBalls)
            {
                // Ball requests are offered only to friends who already play.
                List<FacebookUser> playingFriends =
                  FriendsDataHelper.Instance.GetPlayerFriends(
                      user => user.CanRequestBalls
                  );

                int showCountPlaying = Math.Min(playingFriends.Count, MAX_LIST_ROWS);
                AddMessagesFromList(playingFriends, showCountPlaying);

                CalculateContentLength();
            }
            else
            { 
                // inbox
                List<SocialRequest> list = Singleton<SocialRequestsManager>.Instance.Requests;

                foreach (SocialRequest request in list)
                {
                    if (!request.ShowInInbox)
                    {
                        continue;
                    }

                    // First word of the sender's name, e.g. "Ann Lee" gives "Ann".
                    string friendFirstName = request.Sender.Name.Split(' ')[0];

                    InboxOutboxItem item = null;

                    // The prefab and row type follow the kind of object the request carries.
                    if (request.SentObject == SocialRequestsManager.RequestObject.Live)
                    {
                        item = (InboxOutboxItem)Instantiate(ItemPrefabLife);
                        item.Type = InboxOutboxItem.ItemType.Life;
                    }
                    else if (request.SentObject == SocialRequestsManager.RequestObject.Ball)
                    {
                        item = (InboxOutboxItem)Instantiate(ItemPrefabBalls);
                        item.Type = InboxOutboxItem.ItemType.Balls;
                    }
                    else if (request.SentObject == SocialRequestsManager.RequestObject.WorldUnlock)
                    {
                        item = (InboxOutboxItem)Instantiate(ItemPrefabWorldUnlock);
                        item.Type = InboxOutboxItem.ItemType.WorldUnlock;
                    }

                    item.FriendId = request.Sender.FacebookId;
                    item.FriendName = request.Sender.Name;

                    // The label depends on the action: "send" shows a gift received, "askfor"
                    // shows a plea for help; the first name and, for world unlock, the request's
                    // Data fill the template.
                    if (request.ActionType == "send")
                    {
                        if (request.SentObject == SocialRequestsManager.RequestObject.Ball)
                        {
                            item.FriendName = String.Format(inboxGotBallsText, friendFirstName);
                        }
                        else
                        {
                            item.FriendName = String.Format(inboxGotLifeText, friendFirstName);
                        }
                    }
                    else if (request.ActionType == "askfor")
                    {
                        if (request.SentObject == SocialRequestsManager.RequestObject.Live)
                        {
                            item.FriendName = String.Format(inboxSendBackLifeText, friendFirstName);
                        }
                        else if (request.SentObject == SocialRequestsManager.RequestObject.WorldUnlock)
                        {
                            item.FriendName = String.Format(inboxAskWorldUnlockText, friendFirstName, request.Data);
                        }
                        else if (request.SentObject == SocialRequestsManager.RequestObject.Ball)
                        {
                            item.FriendName = String.Format(inboxGotBallsText, friendFirstName);
                        }
                    }

                    item.WindowGameObject = this.gameObject;
                    item.transform.parent = ListTransform;

                    // The picture arrives later through UpdateFriendImageHandler, with the row
                    // passed as its data.
                    request.Sender.GetProfilePicture(UpdateFriendImageHandler, item, 65, 60);

                    // Row n is placed at y = -n * ItemHeight; with ItemHeight 1.0 the third row
                    // sits at y = -2.
                    item.transform.localPosition = new Vector3(0, -1 * MessagesList.Count * ItemHeight, 0);
                    item.transform.localScale = Vector3.one;
                    // New rows start selected, so Done acts on everything shown unless the player
                    // unchecks rows.
                    item.Selected = true;
                    // DoInbox reads this reference to filter by action type and to accept the
                    // request.
                    item.Request = request;            // indicate the reference to the request

                    MessagesList.Add(item);
                }

                CalculateContentLength();
            }

            // An empty list counts as all checked, so the checkmark shows.
            CheckIfAllChecked();
        }
        finally
        {
            // hide loading after processing done or error
            UIUtils.HideLoading();
            autoRefreshContents = true;
        }
    }

    /// <summary>
    /// Adds up to limit rows picked at random from people, removing each pick from the caller's
    /// list.
    /// </summary>
    private void AddMessagesFromList(List<FacebookUser> people, int limit)
    {
        if (people == null || people.Count == 0 || limit < 1)
        {
            return;
        }

        // E.g. 80 friends with limit 50 gives 50 random rows and leaves 30 in the list.
        limit = Math.Min(people.Count, limit);
        FacebookUser user = null;
        for (var idx = 0; idx < limit && people.Count > 0; idx++)
        {
            // Picking a random index and then removing it means no friend is drawn twice.
            var randomIdx = UnityEngine.Random.Range(0, people.Count);
            user = people[randomIdx];
            people.RemoveAt(randomIdx);

            // The life modes check the flag again; the other outbox modes accept every user they
            // are given.
            if (    (Type == MessageWindowType.RequestLives && user.CanRequestLife) // ask for a life
                 || (Type == MessageWindowType.SendLives && user.CanSendLife)       // send a life
                 || (Type == MessageWindowType.InviteFriends)                       // invite any contact
                 || (Type == MessageWindowType.RequestWorldUnlock)                  // send request for unlocking a world
                 || (Type == MessageWindowType.RequestBalls)
            )
            {
                InboxOutboxItem item;

                if (Type == MessageWindowType.InviteFriends)
                {
                    item = (InboxOutboxItem)Instantiate(ItemPrefabInvite); // invite
                }
                else if (Type == MessageWindowType.RequestWorldUnlock)
                {
                    item = (InboxOutboxItem)Instantiate(ItemPrefabWorldUnlock); // world unlock
                }
                else if (Type == MessageWindowType.RequestBalls)
                {
                    item = (InboxOutboxItem)Instantiate(ItemPrefabBalls); // balls
                }
                else
                {
                    item = (InboxOutboxItem)Instantiate(ItemPrefabLife); // life
                }

                // The friend id is what the send and ask methods collect from selected rows.
                item.FriendId = user.FacebookId;

                // localizations
                if (Type == MessageWindowType.InviteFriends)
                {
                    string friendFirstName = user.Name.Split(' ')[0];
                    item.FriendName = String.Format(inviteFriendText, friendFirstName);
                }
                else if (Type == MessageWindowType.RequestWorldUnlock)
                {
                    string friendFirstName = user.Name.Split(' ')[0];
                    // World-unlock rows also name the world currently locked for the player.
                    item.FriendName = String.Format(outboxAskWorldUnlockText, friendFirstName, Singleton<GameManager>.Instance.GetCurrentLockedWorldPublicName());
                }
                else if (Type == MessageWindowType.RequestBalls)
                {
                    string friendFirstName = user.Name.Split(' ')[0];
                    item.FriendName = String.Format(outboxAskBallsText, friendFirstName);
                }
                else
                {
                    // Life rows show the full name with no template.
                    item.FriendName = user.Name;
                }

                item.WindowGameObject = this.gameObject;
                item.transform.parent = ListTransform;

                user.GetProfilePicture(UpdateFriendImageHandler, item, 65, 60);

                item.transform.localPosition = new Vector3(0, -1 * MessagesList.Count * ItemHeight, 0);
                item.transform.localScale = Vector3.one;
                item.Selected = true;

                MessagesList.Add(item);
            }
        }
    }

    /// <summary>
    /// Callback which loads the profile picture for friends
    /// </summary>
    /// <param name="image">The loaded image of the user</param>
    /// <param name="data">the friend item to assign the image</param>
    public void UpdateFriendImageHandler(Sprite image, object data)
    {
        InboxOutboxItem item = (InboxOutboxItem)data;
        if (item != null && image != null)
        {
            item.FriendImage = image;
        }
    }

    private void CalculateContentLength()
    {
        // The scroll extent matches the stacked rows, e.g. 12 rows at height 1.0 give a length of
        // 12.
        ScrollableArea.ContentLength = MessagesList.Count * ItemHeight;
    }

    /// <summary>
    /// Handlers are attached while enabled and detached in OnDisable; the requests event is static,
    /// so detaching keeps it from calling a disabled popup.
    /// </summary>
    private void OnEnable()
    {
        CloseWindow.OnClicked += OnCloseWindow;
        SelectAllButton.OnClicked += OnSelectAll;
        DoneButton.OnClicked += OnDone;
        SocialRequestsManager.OnRequestsUpdate += HandleRequestsUpdate;
    }

    private void OnDisable()
    {
        CloseWindow.OnClicked -= OnCloseWindow;
        SelectAllButton.OnClicked -= OnSelectAll;
        DoneButton.OnClicked -= OnDone;
        SocialRequestsManager.OnRequestsUpdate -= HandleRequestsUpdate;
    }

    /// <summary>
    /// Hides the object passed in by the click event.
    /// </summary>
    private void OnCloseWindow(GameObject gameObject)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The checkmark's current state decides the toggle: if it is shown, every row is cleared,
    /// otherwise every row is selected.
    /// </summary>
    private void OnSelectAll(GameObject gameObject)
    {
        if (SelectAllButtonCheckV.activeSelf)
        {
            SelectAllButtonCheckV.SetActive(false);
            foreach (InboxOutboxItem item in MessagesList)
            {
                item.Selected = false;
            }
        }
        else
        {
            SelectAllButtonCheckV.SetActive(true);
            foreach (InboxOutboxItem item in MessagesList)
            {
                item.Selected = true;
            }
        }
    }

    // shows the select all checkmark only if all items are checked
    public void CheckIfAllChecked()
    {
        bool isAllChecked = true;
        foreach (InboxOutboxItem item in MessagesList)
        {
            if (item.Selected == false)
            {
                isAllChecked = false;
            }
        }
        if (isAllChecked == false)
        {
            SelectAllButtonCheckV.SetActive(false);
        }
        else
        {
            SelectAllButtonCheckV.SetActive(true);
        }
    }

    // event callback which cares the selected action in the inbox and handles it (ie. will send back the life)
    private void OnDone(GameObject gameObject)
    {
        // Without a network connection nothing is sent and a notice is shown instead.
        if (!AppHelper.IsNetworkReachable)
        {
            NativeNotification.ShowNetworkNotReachable();
            return;
        }

        // canAccept blocks a new inbox accept while the previous chain is still running.
        if (MessagesList == null || canAccept == false)
        {
            return;
        }

        // check if there is at least one element selected; otherwise return
        bool selected = false;
        // Nothing selected means nothing to send, so no loading indicator is shown either.
        foreach (InboxOutboxItem item in MessagesList)
        {
            if (item.Selected)
            {
                selected = true;
                break;
            }
        }

        if (!selected)
        {
            return;
        }
        
        // The loading indicator shown here is hidden in RefreshContent's finally block, which each
        // mode's completion path reaches.
        UIUtils.ShowLoading();
        autoRefreshContents = false;

        // Picks the action for the mode; inbox, invite and world-unlock actions run without a
        // completion delegate, the others pass a mode-specific one.
        switch (Type)
        {
            case MessageWindowType.Inbox:
                DoInbox();
                break;
            case MessageWindowType.SendLives:
                SendLives(OnSendLivesComplete);
                break;
            case MessageWindowType.RequestLives:
                RequestLives(OnRequestLivesComplete);
                break;
            case MessageWindowType.InviteFriends:
                DoInviteFriends();
                break;
            case MessageWindowType.RequestWorldUnlock:
                DoRequestWorldUnlock();
                break;
            case MessageWindowType.RequestBalls:
                RequestBalls(OnRequestBallsComplete);
                break;
        }
    }

    /// <summary>
    /// Accepts each selected inbox request one after another, then optionally answers life senders
    /// and askers, refreshes pending requests and rebuilds the list.
    /// </summary>
    private void DoInbox()
    {
        canAccept = false;

        // Friends who asked the player for a life; Distinct keeps one id per friend even when they
        // sent several requests.
        string[] requestLivesIds =
            MessagesList.
                Where(item => item.Selected && item.Type == InboxOutboxItem.ItemType.Life && item.Request.ActionType == "askfor").
                    Select(i => i.FriendId).Distinct().ToArray();

        // Friends who sent the player a life, also deduplicated.
        string[] sendLivesIds =
            MessagesList.
                Where(item => item.Selected && item.Type == InboxOutboxItem.ItemType.Life && item.Request.ActionType == "send").
                    Select(i => i.FriendId).Distinct().ToArray();
        // The last link of the chain, which runs after all selected requests are handed to Accept.
        Action ActionChains = () =>
        {
            inboxWaitForActions = 0;

            bool waitSendAction = false;
            bool waitAskAction = false;

            // If enabled, friends who sent a life get one sent back.
            if (sendLivesIds.Length > 0 && SettingsData.GetDefaultBool("auto_send_life_on_accept", true))
            {
                waitSendAction = true;
                inboxWaitForActions++;
            }

            // If enabled, friends who asked for a life get a life request back.
            if (requestLivesIds.Length > 0 && SettingsData.GetDefaultBool("auto_request_life_on_send", true))
            {
                waitAskAction = true;
                inboxWaitForActions++;
            }

            // Both counts are set before either request starts, so a callback that returns at once
            // cannot see the counter drop to zero early.
            if (waitSendAction)
            {
                Singleton<SocialRequestsManager>.Instance.SendSendRequest(CurrentScreenSource, SocialRequestsManager.RequestObject.Live, SocialManager.OutboxGiveLifeText, sendLivesIds, isSuccess =>
                {
                    if (isSuccess)
                    {
                        foreach (string friendId in sendLivesIds)
                        {
                            FriendsDataHelper.Instance.GetFriend(friendId).SentLife();
                        }
                    }

                    // Each callback lowers the counter even on failure, so the list is still
                    // rebuilt.
                    inboxWaitForActions--;
                    FinishDoInbox();
                }, string.Empty);
            }

            if (waitAskAction)
            {
                Singleton<SocialRequestsManager>.Instance.SendAskForRequest(CurrentScreenSource, SocialRequestsManager.RequestObject.Live, outboxAskLifeText, requestLivesIds, isSuccess =>
                {
                    if (isSuccess)
                    {
                        foreach (string friendId in requestLivesIds)
                        {
                            FriendsDataHelper.Instance.GetFriend(friendId).RequestedLife();
                        }
                    }

                    inboxWaitForActions--;
                    FinishDoInbox();
                }, string.Empty);
            }

            // Pending requests are fetched again after accepting; the null argument means no
            // completion callback.
            Singleton<SocialRequestsManager>.Instance.FetchPendingRequests(null);
            // Rebuilds right away only when no send or ask is still pending; otherwise the last
            // callback does it.
            FinishDoInbox();
            canAccept = true;
        };

        // Each selected row wraps the chain built so far; with rows A then B selected the result
        // is B.Accept(A.Accept(final)), so later rows are accepted first.
        foreach (InboxOutboxItem item in MessagesList)
        {
            if (item.Selected)
            {
                ActionChains = CreateLmbdaAccept(item, ActionChains);
            }
        }

        if (ActionChains != null)
        {
            ActionChains();
        }
    }

    /// <summary>
    /// Rebuilding waits until the count of pending requests is zero.
    /// </summary>
    private void FinishDoInbox()
    {
        if (inboxWaitForActions == 0)
        {
            RefreshContent();
        }
    }

    /// <summary>
    /// Marks each selected friend as invited in local data before sending, then invites them all in
    /// one request and refreshes when it returns.
    /// </summary>
    private void DoInviteFriends()
    {
        List<string> friendIds = new List<string>();
        foreach (InboxOutboxItem item in MessagesList)
        {
            if (item.Selected)
            {
                FriendsDataHelper.Instance.GetFriend(item.FriendId).SetInvited();
                friendIds.Add(item.FriendId);   // invite only friends selected
            }
        }

        Singleton<SocialRequestsManager>.Instance.InviteFriends(CurrentScreenSource, inviteFriendMessageText, friendIds.ToArray(), DoRefresh);
    }

    /// <summary>
    /// Like DoInviteFriends, but marks world-unlock requests and asks help for the currently locked
    /// world.
    /// </summary>
    private void DoRequestWorldUnlock()
    {
        List<string> friendIds = new List<string>();
        foreach (InboxOutboxItem item in MessagesList)
        {
            if (item.Selected)
            {
                FriendsDataHelper.Instance.GetFriend(item.FriendId).RequestedWorldUnlock();
                friendIds.Add(item.FriendId);   // invite only friends selected
            }
        }

        Singleton<SocialRequestsManager>.Instance.SendAskForWorldUnlock(CurrentScreenSource, Singleton<GameManager>.Instance.GetCurrentLockedWorldPublicName(), friendIds.ToArray(), DoRefresh);
    }

    /// <summary>
    /// Building each closure in its own method gives it its own item and prevAction, which Accept
    /// receives as its continuation.
    /// </summary>
    private Action CreateLmbdaAccept(InboxOutboxItem item, Action prevAction)
    {
        return () =>
        {
            item.Request.Accept("inbox", prevAction);
        };
    }

    /// <summary>
    /// With the setting on, a successful send is followed by asking the same selected friends for
    /// lives; that call passes null, so it refreshes instead of chaining further.
    /// </summary>
    private void OnSendLivesComplete(bool success)
    {
        if (success && SettingsData.GetDefaultBool("auto_request_life_on_send", true))
        {
            RequestLives(null);
        }
        else
        {
            RefreshContent();
        }
    }

    /// <summary>
    /// Mirrors OnSendLivesComplete: a successful ask is followed by sending lives to the same
    /// friends, with no further chaining.
    /// </summary>
    private void OnRequestLivesComplete(bool success)
    {
        if (success && SettingsData.GetDefaultBool("auto_send_life_on_accept", true))
        {
            SendLives(null);
        }
        else
        {
            RefreshContent();
        }
    }

    /// <summary>
    /// The list is rebuilt whether or not the ball request succeeded.
    /// </summary>
    private void OnRequestBallsComplete(bool success)
    {
        RefreshContent();
    }

    /// <summary>
    /// Same flow as SendLives but sends balls and marks each friend with SentBall.
    /// </summary>
    private void SendBalls(Action<bool> onComplete)
    {
        List<string> sendRequestsIds = new List<string>();

        foreach (InboxOutboxItem item in MessagesList)
        {
            if (item.Selected)
            {
                sendRequestsIds.Add(item.FriendId);   // those who will get a ball
            }
        }

        // Friends are marked in local data only when the request succeeds; a null onComplete means
        // rebuild the list directly.
        Singleton<SocialRequestsManager>.Instance.SendSendRequest(CurrentScreenSource, SocialRequestsManager.RequestObject.Ball, SocialManager.OutboxGiveBallText, sendRequestsIds.ToArray(), isSuccess =>
        {
            if (isSuccess)
            {
                foreach (string friendId in sendRequestsIds)
                {
                    FriendsDataHelper.Instance.GetFriend(friendId).SentBall();
                }
            }

            if (onComplete != null)
            {
                onComplete(isSuccess);
            }
            else
            {
                RefreshContent();
            }
        }, string.Empty);
    }

    /// <summary>
    /// Collects ids of selected rows, sends them a life, and on success marks each friend with
    /// SentLife.
    /// </summary>
    private void SendLives(Action<bool> onComplete)
    {
        List<string> sendRequestsIds = new List<string>();

        foreach (InboxOutboxItem item in MessagesList)
        {
            if (item.Selected)
            {
                sendRequestsIds.Add(item.FriendId);   // those who will get a life back
            }
        }

        // The id list is copied before sending, so the callback works even if the rows were
        // rebuilt meanwhile.
        Singleton<SocialRequestsManager>.Instance.SendSendRequest(CurrentScreenSource, SocialRequestsManager.RequestObject.Live, SocialManager.OutboxGiveLifeText, sendRequestsIds.ToArray(), isSuccess =>
        {
            if (isSuccess)
            {
                foreach (string friendId in sendRequestsIds)
                {
                    FriendsDataHelper.Instance.GetFriend(friendId).SentLife();
                }
            }

            if (onComplete != null)
            {
                onComplete(isSuccess);
            }
            else
            {
                RefreshContent();
            }
        }, string.Empty);
    }

    /// <summary>
    /// Asks every selected friend for a life; on success each friend is marked with RequestedLife.
    /// </summary>
    private void RequestLives(Action<bool> onComplete)
    {
        List<string> askIds = new List<string>();

        foreach (InboxOutboxItem item in MessagesList)
        {
            if (item.Selected)
            {
                askIds.Add(item.FriendId);   // those who will get a life request
            }
        }

        Singleton<SocialRequestsManager>.Instance.SendAskForRequest(CurrentScreenSource, SocialRequestsManager.RequestObject.Live, outboxAskLifeText, askIds.ToArray(), isSuccess =>
        {
            if (isSuccess)
            {
                foreach (string friendId in askIds)
                {
                    FriendsDataHelper.Instance.GetFriend(friendId).RequestedLife();
                }
            }

            if (onComplete != null)
            {
                onComplete(isSuccess);
            }
            else
            {
                RefreshContent();
            }
        }, string.Empty);
    }

    /// <summary>
    /// Asks selected friends for a ball; on success it marks them and records the ask as a game-end
    /// value.
    /// </summary>
    private void RequestBalls(Action<bool> onComplete)
    {
        List<string> askIds = new List<string>();

        foreach (InboxOutboxItem item in MessagesList)
        {
            if (item.Selected)
            {
                askIds.Add(item.FriendId);   // those who will get a ball request
            }
        }

        Singleton<SocialRequestsManager>.Instance.SendAskForRequest(CurrentScreenSource, SocialRequestsManager.RequestObject.Ball, outboxAskBallsText, askIds.ToArray(), isSuccess =>
        {
            if (isSuccess)
            {
                foreach (string friendId in askIds)
                {
                    FriendsDataHelper.Instance.GetFriend(friendId).RequestedBalls();
                }

                Singleton<GameManager>.Instance.SetGameEndValue("extra_ball_friend", "ask");
            }

            if (onComplete != null)
            {
                onComplete(isSuccess);
            }
            else
            {
                RefreshContent();
            }
        }, string.Empty);
    }

    /// <summary>
    /// Adapts RefreshContent to the bool callback that the invite and world-unlock requests expect;
    /// the result is ignored.
    /// </summary>
    private void DoRefresh(bool isSuccess)
    {
        RefreshContent();
    }

    /// <summary>
    /// Selects the popup's title, the data the list is built from, and what Done does.
    /// </summary>
    public enum MessageWindowType
    {
        Inbox,
        SendLives,
        RequestLives,
        InviteFriends,
        RequestWorldUnlock,
        RequestBalls
    }
}
