/*
 * One leaderboard row. It shows name, score, rank and picture through properties backed by scene
 * components, and it runs a heart button that either sends a life to this row's friend or asks
 * them for one, chosen by heartBehaviour. After a successful send or ask, a settings flag can
 * chain the opposite request once. On success it marks the friend record and hides the button.
 * Each frame the button fades as the row moves past the scroll area's edges.
 */
using UnityEngine;
using System;

public class HighScoreFriend : MonoBehaviour
{
    /// <summary>
    /// Chooses what the heart button does; HighScoreView copies its own parsed value here when it
    /// creates the row.
    /// </summary>
    public HeartButtonBehaviour heartBehaviour;

    /// <summary>
    /// Sprite for friend image refrence
    /// </summary>
    public SpriteRenderer FriendImageObject;

    /// <summary>
    /// Text for friend name refrence
    /// </summary>
    public TextMesh FriendNameObject;

    /// <summary>
    /// Text for friend score refrence
    /// </summary>
    public tk2dTextMesh FriendScoreObject;

    /// <summary>
    /// Text for friend rank refrence
    /// </summary>
    public tk2dTextMesh FriendRankObject;

    /// <summary>
    /// Button for send life refrence
    /// </summary>
    public MAButton SendLifeButton;

    /// <summary>
    /// SpriteRenderer for send life refrence
    /// </summary>
    public SpriteRenderer SendLifeSpriteRenderer;

    /// <summary>
    /// World-space edges of the visible scroll area; Update fades the heart button as the row moves
    /// beyond them.
    /// </summary>
    public Transform topPosition;
    public Transform bottomPosition;

    /// <summary>
    /// The facebook id of the friend.
    /// </summary>
    public string FacebookId;

    /// <summary>
    /// Gets or sets the friend's image.
    /// </summary>
    /// <value>Friend's image sprite</value>
    public Sprite FriendImage
    {
        // Returns null when no renderer is assigned, and the setter ignores the value in that
        // case.
        private get
        {
            Sprite sprite = null;

            if (FriendImageObject)
            {
                sprite = FriendImageObject.sprite;
            }

            return sprite;
        }
        set
        {
            if (FriendImageObject)
            {
                FriendImageObject.sprite = value;
            }
        }
    }

    /// <summary>
    /// Gets or sets the friend's name.
    /// </summary>
    /// <value>Friend's name string</value>
    public string FriendName
    {
        // Unlike FriendImage, these text accessors have no guard and assume their components are
        // assigned.
        get { return FriendNameObject.text; }
        set { FriendNameObject.text = value; }
    }

    /// <summary>
    /// Gets or sets the friend's score.
    /// </summary>
    /// <value>Friend's score string</value>
    public string FriendScore
    {
        get { return FriendScoreObject.text; }
        set { FriendScoreObject.text = value; }
    }


    /// <summary>
    /// Gets or sets the friend's rank.
    /// </summary>
    /// <value>Friend's rank string</value>
    public string FriendRank
    {
        get { return FriendRankObject.text; }
        set { FriendRankObject.text = value; }
    }

    void OnEnable()
    {
        // Subscribing here and removing in OnDisable keeps one handler per enable cycle, so a
        // re-enabled row does not react twice to a click.
        if (SendLifeButton)
        {
            SendLifeButton.OnClicked += SendLifeButtonHandler;
        }
    }

    private void SendLifeButtonHandler(GameObject gameObject)
    {
        switch (heartBehaviour)
        {
            case HeartButtonBehaviour.Receive:
                RequestLife(OnRequestLivesComplete);
                break;
            case HeartButtonBehaviour.Send:
                SendLife(OnSendLivesComplete);
                break;
        }
    }

    private void OnSendLivesComplete(bool success)
    {
        // The chained request passes a null callback, so the chain stops after one extra request
        // instead of bouncing between send and ask.
        if (success && SettingsData.GetDefaultBool("auto_request_life_on_send", true))
        {

            RequestLife(null);
        }
    }

    private void OnRequestLivesComplete(bool success)
    {
        if (success && SettingsData.GetDefaultBool("auto_send_life_on_accept", true))
        {
            SendLife(null);
        }
    }

    private void SendLife(Action<bool> onComplete)
    {
        string[] toIDs = new string[] { FacebookId };

        SocialRequestsManager.Instance.SendSendRequest(
            "leaderboard",
            SocialRequestsManager.RequestObject.Live,
            SocialManager.OutboxGiveLifeText,
            toIDs,
            (isSuccess) =>
            {
                if (isSuccess)
                {
                    // Hiding the button after marking the friend stops the same row from sending
                    // again.
                    FriendsDataHelper.Instance.GetFriend(FacebookId).SentLife();

                    if (SendLifeButton && SendLifeButton.gameObject)
                    {

                        SendLifeButton.gameObject.SetActive(false);
                    }

                }

                if (onComplete != null)
                {
                    onComplete(isSuccess);
                }
            },
            string.Empty);
    }

    private void RequestLife(Action<bool> onComplete)
    {
        string[] askIds = new string[] { FacebookId };
        // The configured text may hold "{linebreak}" markers; for example "Help!{linebreak}Please"
        // becomes two lines.
        string lineBreakString = SettingsData.GetDefault("outbox_ask_life_text", "I ran out of lives and I need your help!");
        string askLifeText = lineBreakString.Replace("{linebreak}", "\n");

        SocialRequestsManager.Instance.SendAskForRequest(
            "highscore",
            SocialRequestsManager.RequestObject.Live,
            askLifeText,
            askIds,
            (isSuccess) =>
            {
                if (isSuccess)
                {
                    // askIds holds only this row's FacebookId, so exactly one friend record is
                    // marked.
                    foreach (string id in askIds)
                    {
                        FriendsDataHelper.Instance.GetFriend(id).RequestedLife();
                    }

                    if (SendLifeButton && SendLifeButton.gameObject)
                    {
                        SendLifeButton.gameObject.SetActive(false);
                    }
                }

                if (onComplete != null)
                {
                    onComplete(isSuccess);
                }
            },
            string.Empty);
    }

    void OnDisable()
    {
        if (SendLifeButton)
        {
            SendLifeButton.OnClicked -= SendLifeButtonHandler;
        }
    }

    void Update()
    {
        if (SendLifeSpriteRenderer != null && topPosition != null && bottomPosition != null)
        {
            // Alpha is reset to opaque every frame, so a row back inside the edges becomes fully
            // visible again.
            SendLifeSpriteRenderer.color = new Color(1, 1, 1, 1f);

            //top position
            if(transform.position.y > topPosition.position.y)
            {
                // The fade is linear over one world unit. A row 0.4 above topPosition gets alpha
                // 0.6, and a row 1 or more above it gets 0.
                SendLifeSpriteRenderer.color = new Color(1, 1, 1, 1f - Mathf.Clamp01(transform.position.y - topPosition.position.y));
            }

            //bottom position
            if (transform.position.y < bottomPosition.position.y)
            {
                // Same fade below the bottom edge; for example, 0.25 below gives alpha 0.75.
                SendLifeSpriteRenderer.color = new Color(1, 1, 1, 1f - Mathf.Clamp01(bottomPosition.position.y - transform.position.y));
            }
        }
    }
}
