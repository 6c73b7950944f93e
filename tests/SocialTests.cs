using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;
using static MapTests;

public class SocialTests
{
    internal static void LogInFromTheMap()
    {
        Press("Inbox");
        Press("Close");
    }

    static int Pictures(int level)
    {
        return UnityEngine.Object.FindObjectsOfType<MapLevel>().Single(l => l.Level == level).GetComponentInChildren<MapFriendsController>().FriendProfiles.Count;
    }

    static bool Sent(string to, string action)
    {
        return Host.FacebookRequests.Any(r => r.From == "1001" && r.To == to && r.Data.Contains("\"action\":\"" + action + "\",\"item\":\"Live\""));
    }

    [Fact]
    public void LoggingInFromTheMapShowsThePlayerAndTheFriendsAtTheirLevels()
    {
        Start();

        LogInFromTheMap();

        Assert.True(SocialManager.IsLoggedIn);
        Assert.Equal("Pat Player", Singleton<SocialManager>.Instance.UserName);
        Assert.Equal(2, Pictures(1));
        Assert.Equal(1, Pictures(2));
        Assert.Equal(0, Pictures(3));
    }

    [Fact]
    public void WhenFacebookNoLongerSignsThePlayerInTheGameLogsOut()
    {
        Start();
        LogInFromTheMap();
        Host.GiveFacebookAccount(null);

        Press("Inbox");

        Assert.False(SocialManager.IsLoggedIn);
        Assert.Equal(0, Pictures(1) + Pictures(2));
        Assert.Equal("Map", UIManager.TopScreen);
        Press("Level1");
        Assert.Contains(Play.Buttons(), b => b.name == "Connect");
    }

    [Fact]
    public void ConnectingOnThePreLevelScreenShowsAFriendsScore()
    {
        Start();
        Press("Level1");

        Press("Connect");

        HighScoreFriend anna = UnityEngine.Object.FindObjectsOfType<HighScoreFriend>().Single(f => f.FriendName == "Anna");
        Assert.Equal("4200", anna.FriendScore);
        Assert.Equal("1", anna.FriendRank);
    }

    [Fact]
    public void TheHeartSendsAndAsksALifeAndALifeAcceptedFromTheInboxIsAdded()
    {
        Start();
        Press("Level1");
        Press("Connect");
        UserData user = Singleton<UserData>.Instance;
        user.AddLives(-2);

        Press("SendLife");
        Press("Close");

        Assert.True(Sent("1002", "send"));
        Assert.True(Sent("1002", "askfor"));
        int lives = user.Lives;
        Press("Inbox");
        Press("Done");

        Assert.Equal(lives + 1, user.Lives);
        Assert.DoesNotContain(Host.FacebookRequests, r => r.To == "1001");
    }

    [Fact]
    public void AnInviteOpensTheEmailLinkAndSendsAFacebookRequestToAFriendWhoDoesNotPlay()
    {
        Start();
        Press("Invite");

        Press("Email");
        Press("Facebook");
        Press("Done");

        Assert.Contains(Application.Requests, r => r.StartsWith("OpenURL mailto:?subject=") && r.Contains(Uri.EscapeDataString("http://www.replacethis.com")));
        Assert.Equal("1004", Host.FacebookRequests.Single(r => r.From == "1001").To);
    }

    [Fact]
    public void LoggingInAsAnotherFacebookUserRestartsTheGame()
    {
        Start();
        LogInFromTheMap();
        string userId = UserData.GetValueStr("UserID");
        Host.GiveFacebookAccount(new Host.FacebookAccount("2001", "Sam Other"));

        Press("Inbox");
        Assert.Equal("RestartScreen", Application.loadedLevelName);
        Host.Run(3f);

        Assert.Equal("Map", Application.loadedLevelName);
        Assert.NotEqual(userId, UserData.GetValueStr("UserID"));
        Assert.Equal("Sam Other", Singleton<SocialManager>.Instance.UserName);
    }

    [Fact]
    public void FriendsAreAskedToUnlockTheNextWorldAndAFriendsAskIsAnswered()
    {
        Start();
        Host.SendFacebookRequest("1002", "1001", "Help!", "{\"action\":\"askfor\",\"item\":\"WorldUnlock\",\"data\":\"levels 41-60\"}");
        Press("Inbox");
        Press("Done");
        Press("Close");

        Press("CheatWorldUnlock");
        Press("Done");

        Assert.Equal(3, Host.FacebookRequests.Count(r => r.Data.Contains("\"askfor\",\"item\":\"WorldUnlock\",\"data\":\"levels 21-40\"")));
        Assert.Contains(Host.FacebookRequests, r => r.To == "1002" && r.Data.Contains("\"send\",\"item\":\"WorldUnlock\",\"data\":\"levels 41-60\""));
        Assert.DoesNotContain(Host.FacebookRequests, r => r.To == "1001");
    }

    [Fact]
    public void GooglePlayFromTheMapGetsTheWorldAchievementAndAfterALevelTheTotalScoreAndACompletedQuest()
    {
        Start(25, RuntimePlatform.Android);

        Press("GooglePlay");
        Press("Achievements");
        Press("Close");

        Assert.Equal(GP_AchievementState.STATE_UNLOCKED, GooglePlayManager.instance.achievements["YOUR_ACHIEVEMENT_ID_WORLD_EGYPT"].state);
        Assert.Equal(GP_AchievementState.STATE_REVEALED, GooglePlayManager.instance.achievements["YOUR_ACHIEVEMENT_ID_WORLD_CANDY_LAND"].state);

        Host.CompleteGooglePlayQuest("quest_first_world");
        Press("Level1");
        Press("Play");
        Play.Shoot(new Vector2(0, 1));
        Play.Shoot(new Vector2(-1, 0.5f));
        Play.UntilEnded();
        Host.Run(4f);

        Assert.Equal(Singleton<GameManager>.Instance.LevelScore, Host.GooglePlayScores[SocialManager.LEADERBOARD_NAME]);
        Assert.Equal("First world", GameObject.Find("QuestName").GetComponent<tk2dTextMesh>().text);
        Press("Complete");
        Assert.Null(GameObject.Find("QuestName"));
    }

    [Fact]
    public void AGooglePlayPlayerWithAOneWordNameKeepsItAsTheFirstName()
    {
        Start(1, RuntimePlatform.Android);
        GooglePlayManager.instance.player = new GP_Player { playerId = "g-pat", name = "Pat" };

        Press("GooglePlay");
        Press("Achievements");

        Assert.Equal("Pat", Singleton<UserData>.Instance.FirstName);
        Assert.Equal(string.Empty, Singleton<UserData>.Instance.LastName);
    }

    [Fact]
    public void TrackedEventsArePostedAndRemovedAfterA200AndKeptWhenTheServerIsDown()
    {
        string zone = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
        TimeZoneInfo.ClearCachedData();
        try
        {
            Start();
            int port = FreePort();
            Host.ServerAddress = "127.0.0.1:" + port;
            ConcurrentQueue<string> posted = new ConcurrentQueue<string>();

            using (Listen(port, posted))
            {
                Until(() => Posted(posted, "test_first"));
                Until(() => !Stored().Contains("test_first"));
            }

            string report = posted.SelectMany(body => body.Split('\n')).First(line => line.Contains("\"event\":\"test_first\""));
            DateTimeOffset time = DateTimeOffset.Parse(Regex.Match(report, "\"time\":\"([^\"]+)\"").Groups[1].Value);
            Assert.InRange(time, DateTimeOffset.UtcNow.AddMinutes(-5), DateTimeOffset.UtcNow);

            Singleton<AnalyticsManager>.Instance.Track("test_second");
            MALog.Flush();
            Host.Run(2f);
            Assert.Contains("test_second", Stored());

            posted = new ConcurrentQueue<string>();
            using (Listen(port, posted))
            {
                Until(() => posted.Any(body => body.Contains("\"event\":\"test_second\"")) && !Stored().Contains("test_second"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    static string Stored()
    {
        return PlayerPrefs.GetString("M:Log:Reports", string.Empty);
    }

    static bool Posted(ConcurrentQueue<string> posted, string eventName)
    {
        if (posted.Any(body => body.Contains("\"event\":\"" + eventName + "\"")))
        {
            return true;
        }
        // The log outlives a test in one run and drops events when full: tracked again once a post has emptied it.
        if (!Stored().Contains(eventName))
        {
            Singleton<AnalyticsManager>.Instance.Track(eventName);
            MALog.Flush();
        }
        return false;
    }

    static int FreePort()
    {
        var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    static HttpListener Listen(int port, ConcurrentQueue<string> posted)
    {
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        System.Threading.Tasks.Task.Run(() =>
        {
            while (server.IsListening)
            {
                try
                {
                    HttpListenerContext context = server.GetContext();
                    posted.Enqueue(WebUtility.UrlDecode(new System.IO.StreamReader(context.Request.InputStream).ReadToEnd()));
                    byte[] answer = Encoding.UTF8.GetBytes("{\"code\":\"200\"}");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        });
        return server;
    }

    static void Until(Func<bool> condition)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition() && clock.Elapsed < TimeSpan.FromSeconds(60))
        {
            Host.Frame();
            Thread.Sleep(2);
        }
        Assert.True(condition());
    }
}
