using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class SocialTests
{
    static void Start()
    {
        Host.Reset();
        Scenes.Register();
        Singleton<GameManager>.Instance.LoadLevel(1);
        Play.UntilPlaying();
    }

    static void LogIn()
    {
        Singleton<SocialManager>.Instance.Login("test");
        Host.Frame();
    }

    static void Click(string name)
    {
        Host.Run(0.1f);
        Play.Click(GameObject.Find(name).transform.position);
        Host.Run(0.5f);
    }

    [Fact]
    public void LoggingInBringsTheFriendsAndTheirScoresAndLoggingOutLeaves()
    {
        Start();

        LogIn();

        Assert.True(SocialManager.IsLoggedIn);
        Assert.Equal("Pat Player", Singleton<SocialManager>.Instance.UserName);
        Assert.Equal("Anna Bell", ScoresDataHelper.Instance.GetFriendsOnLevel(2).Single().Name);
        Assert.Equal(4200, ScoresDataHelper.Instance.GetFriendScores(1).Single().Score);
        Assert.Equal("Cleo New", FriendsDataHelper.Instance.GetNonPlayerFriends(f => true).Single().Name);

        string userId = UserData.GetValueStr("UserID");
        Singleton<SocialManager>.Instance.Logout();

        Assert.False(SocialManager.IsLoggedIn);
        Assert.False(SocialManager.IsLoggedInVisual);

        Host.GiveFacebookAccount(new Host.FacebookAccount("2001", "Sam Other"));
        LogIn();
        Assert.NotEqual(userId, UserData.GetValueStr("UserID"));
    }

    [Fact]
    public void WithNoAccountTheLoginIsRefused()
    {
        Start();
        Host.GiveFacebookAccount(null);

        LogIn();

        Assert.False(SocialManager.IsLoggedIn);
        Assert.False(SocialManager.IsLoggedInVisual);
    }

    [Fact]
    public void AskingForALifeAndAcceptingOneFromTheInbox()
    {
        Start();
        Host.SendFacebookRequest("1002", "1001", "Here's a life!", "{\"action\":\"send\",\"item\":\"Live\",\"data\":\"\"}");
        LogIn();
        UserData user = Singleton<UserData>.Instance;
        user.AddLives(-2);
        int lives = user.Lives;

        FacebookRequestsController.ShowPop(InboxPopup.MessageWindowType.RequestLives, "test");
        Click("Done");
        Click("Close");

        Assert.Equal(new[] { "1002", "1003", "1004" }, Host.FacebookRequests.Where(r => r.From == "1001" && r.Data.Contains("askfor")).Select(r => r.To).OrderBy(id => id));

        FacebookRequestsController.ShowPop(InboxPopup.MessageWindowType.Inbox, "test");
        Click("Done");

        Assert.Equal(lives + 1, user.Lives);
        Assert.DoesNotContain(Host.FacebookRequests, r => r.To == "1001");
    }

    [Fact]
    public void FriendsAreAskedToUnlockTheNextWorldAndAFriendsAskIsAnswered()
    {
        Start();
        Host.SendFacebookRequest("1002", "1001", "Help!", "{\"action\":\"askfor\",\"item\":\"WorldUnlock\",\"data\":\"levels 41-60\"}");
        LogIn();

        FacebookRequestsController.ShowPop(InboxPopup.MessageWindowType.RequestWorldUnlock, "wall_unlock");
        Click("Done");
        Click("Close");
        FacebookRequestsController.ShowPop(InboxPopup.MessageWindowType.Inbox, "test");
        Click("Done");

        Assert.Equal(3, Host.FacebookRequests.Count(r => r.Data.Contains("\"askfor\",\"item\":\"WorldUnlock\",\"data\":\"levels 21-40\"")));
        Assert.Contains(Host.FacebookRequests, r => r.To == "1002" && r.Data.Contains("\"send\",\"item\":\"WorldUnlock\",\"data\":\"levels 41-60\""));
        Assert.DoesNotContain(Host.FacebookRequests, r => r.To == "1001");
    }

    [Fact]
    public void AFacebookInviteSendsARequestToAFriendWhoDoesNotPlay()
    {
        Start();
        LogIn();

        FacebookInviteHelper.InviteByFacebook("test", null);
        Click("Done");

        Assert.Equal("1004", Host.FacebookRequests.Single().To);
    }

    [Fact]
    public void AShareGrantsItsGems()
    {
        Start();
        LogIn();
        int gems = Singleton<UserData>.Instance.Gems;
        bool shared = false;

        new ShareHelper().ShareScore("https://example.org/score", "Score", "", "", "", 1000, 3, ok => shared = ok);

        Assert.True(shared);
        Assert.Equal(gems + 3, Singleton<UserData>.Instance.Gems);
        Assert.Equal("https://example.org/score", Host.FacebookFeed.Single());
    }

    [Fact]
    public void GooglePlayGetsTheWorldAchievementAndShowsACompletedQuest()
    {
        Start();
        UserData.SetValue("LastOpenLevel", 25);
        SocialManager social = Singleton<SocialManager>.Instance;
        social.InitGooglePlayGames();
        GooglePlayConnection.instance.connect();

        Assert.Equal(GP_AchievementState.STATE_UNLOCKED, GooglePlayManager.instance.achievements["YOUR_ACHIEVEMENT_ID_WORLD_EGYPT"].state);
        Assert.Equal(GP_AchievementState.STATE_REVEALED, GooglePlayManager.instance.achievements["YOUR_ACHIEVEMENT_ID_WORLD_CANDY_LAND"].state);

        for (int shot = 0; shot < 5 && Play.InProgress; shot++)
        {
            Play.Shoot(UnityEngine.Object.FindObjectsOfType<Pinn>().First(p => p.Mode == Pinn.PegMode.Red).transform.position);
        }
        Play.UntilEnded();
        Assert.Equal(Singleton<GameManager>.Instance.LevelScore, Host.GooglePlayScores[SocialManager.LEADERBOARD_NAME]);

        Host.CompleteGooglePlayQuest("quest_first_world");
        Singleton<GameManager>.Instance.LoadMap("test");
        bool done = false;
        social.ShowCompletedQuests(() => done = true);
        Host.Frame();
        Assert.Equal("First world", GameObject.Find("QuestName").GetComponent<tk2dTextMesh>().text);
        Click("Complete");

        Assert.True(done);
    }

    [Fact]
    public void TrackedEventsArePostedAndRemovedAfterA200AndKeptWhenTheServerIsDown()
    {
        Start();
        int port = FreePort();
        Host.ServerAddress = "127.0.0.1:" + port;
        Singleton<MALog>.Instance.Init();

        using (HttpListener server = Listen(port))
        {
            Singleton<AnalyticsManager>.Instance.Track("test_first");
            MALog.Flush();
            string posted = Receive(server, "test_first");
            Assert.Contains("\"event\":\"test_first\"", posted);
            Until(() => !Stored().Contains("test_first"));
        }

        Singleton<AnalyticsManager>.Instance.Track("test_second");
        MALog.Flush();
        Host.Run(1f);
        Thread.Sleep(200);
        Host.Run(1f);
        Assert.Contains("test_second", Stored());

        using (HttpListener server = Listen(port))
        {
            Host.Run(25f);
            Assert.Contains("test_second", Stored());
            Assert.Contains("test_second", Receive(server, "test_second"));
            Until(() => !Stored().Contains("test_second"));
        }
    }

    static string Stored()
    {
        return PlayerPrefs.GetString("M:Log:Reports", string.Empty);
    }

    static int FreePort()
    {
        var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    static HttpListener Listen(int port)
    {
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        return server;
    }

    static string Receive(HttpListener server, string expected)
    {
        var pending = server.GetContextAsync();
        string body = string.Empty;
        for (int i = 0; i < 40 && !body.Contains(expected); i++)
        {
            Until(() => pending.IsCompleted);
            HttpListenerContext context = pending.Result;
            body = WebUtility.UrlDecode(new System.IO.StreamReader(context.Request.InputStream).ReadToEnd());
            byte[] answer = Encoding.UTF8.GetBytes("{\"code\":\"200\"}");
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
            if (!body.Contains(expected))
            {
                pending = server.GetContextAsync();
            }
        }
        return body;
    }

    static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++)
        {
            Host.Frame();
            Thread.Sleep(5);
        }
        Assert.True(condition());
    }
}
