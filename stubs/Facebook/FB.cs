// Stand-in for the Facebook SDK for Unity's FB: logs in as the account the host gives (Host.GiveFacebookAccount), answers the Graph paths and app requests the game calls from the state it keeps; with no account it refuses (headless; not the real thing).
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook;
using Newtonsoft.Json;
using UnityEngine;
using FacebookAccount = UnityEngine.Host.FacebookAccount;
using FacebookRequest = UnityEngine.Host.FacebookRequest;

public static class FB
{
    const string Unavailable = "Facebook is not available here";

    internal static FacebookAccount account;
    internal static readonly List<FacebookRequest> requests = new List<FacebookRequest>();
    internal static readonly List<string> feed = new List<string>();
    static readonly List<string> granted = new List<string>();
    static bool loggedIn;
    static int nextId = 1;

    public static NativeDialogModes.eModes DialogMode { get; set; }

    public static bool IsLoggedIn
    {
        get { return loggedIn; }
    }

    public static string UserId
    {
        get { return loggedIn ? account.Id : string.Empty; }
    }

    public static string AccessToken
    {
        get { return loggedIn ? "token-" + account.Id : string.Empty; }
    }

    internal static void Reset()
    {
        account = null;
        loggedIn = false;
        granted.Clear();
        requests.Clear();
        feed.Clear();
    }

    internal static void Give(FacebookAccount given)
    {
        if (account != given)
        {
            loggedIn = false;
            granted.Clear();
        }
        account = given;
    }

    internal static FacebookRequest Send(string from, string to, string message, string data)
    {
        FacebookRequest request = new FacebookRequest { Id = "req" + nextId++, From = from, To = to, Message = message, Data = data ?? string.Empty };
        requests.Add(request);
        return request;
    }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    public static void Init(InitDelegate onInitComplete, string appId, bool cookie = true, bool logging = true, bool status = true, bool xfbml = false, bool frictionlessRequests = true, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        Init(onInitComplete, onHideUnity, authResponse);
    }

    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        if (account == null)
        {
            Fail(callback);
            return;
        }
        loggedIn = true;
        foreach (string permission in (scope ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (!granted.Contains(permission.Trim()))
            {
                granted.Add(permission.Trim());
            }
        }
        Answer(callback, new { access_token = AccessToken, user_id = account.Id });
    }

    public static void Logout()
    {
        loggedIn = false;
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        if (!loggedIn)
        {
            Fail(callback);
            return;
        }
        string path = query.Split('?')[0];
        if (path.StartsWith("/v2.0"))
        {
            path = path.Substring("/v2.0".Length);
        }
        if (method == HttpMethod.DELETE)
        {
            bool removed = requests.RemoveAll(r => "/" + r.Id == path && r.To == account.Id) > 0;
            if (callback != null)
            {
                callback(removed ? new FBResult("true") : new FBResult(string.Empty, "Unknown request " + path));
            }
            return;
        }
        switch (path)
        {
            case "/me":
                Answer(callback, Person(account));
                break;
            case "/me/permissions":
                Answer(callback, new { data = granted.Select(p => new { permission = p, status = "granted" }) });
                break;
            case "/me/friends":
                Answer(callback, new { data = account.Friends.Where(f => f.Level > 0).Select(Person) });
                break;
            case "/me/invitable_friends":
                Answer(callback, new { data = account.Friends.Where(f => f.Level == 0).Select(f => new { id = f.Id, name = f.Name, picture = new { data = new { url = "https://graph.facebook.com/" + f.Id + "/picture" } } }) });
                break;
            case "/me/apprequests":
                Answer(callback, new { data = requests.Where(r => r.To == account.Id).Select(r => new { id = r.Id, message = r.Message, data = r.Data, from = new { id = r.From, name = NameOf(r.From) } }) });
                break;
            default:
                if (callback != null)
                {
                    callback(new FBResult(string.Empty, "Unknown path " + query));
                }
                break;
        }
    }

    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
    {
        if (!loggedIn)
        {
            Fail(callback);
            return;
        }
        feed.Add(link);
        Answer(callback, new { post_id = account.Id + "_" + feed.Count });
    }

    public static void AppRequest(string message, OGActionType actionType, string objectId, string[] to, string data = "", string title = "", FacebookDelegate callback = null)
    {
        AppRequest(message, to, null, null, null, data, title, callback);
    }

    public static void AppRequest(string message, OGActionType actionType, string objectId, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        AppRequest(message, null, filters, excludeIds, maxRecipients, data, title, callback);
    }

    public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        string[] friends = (to ?? new string[0]).Where(id => account != null && account.Friends.Any(f => f.Id == id)).ToArray();
        if (!loggedIn || friends.Length == 0)
        {
            Fail(callback);
            return;
        }
        string requestId = string.Empty;
        foreach (string friend in friends)
        {
            requestId = Send(account.Id, friend, message, data).Id;
        }
        Answer(callback, new { request = requestId, to = friends });
    }

    public static void GetDeepLink(FacebookDelegate callback)
    {
        if (callback != null)
        {
            callback(new FBResult(string.Empty));
        }
    }

    static object Person(FacebookAccount person)
    {
        string[] names = person.Name.Split(new[] { ' ' }, 2);
        return new { id = person.Id, name = person.Name, first_name = names[0], last_name = names.Length > 1 ? names[1] : string.Empty, email = person.Email, level = person.Level, scores = person.Scores };
    }

    static string NameOf(string id)
    {
        FacebookAccount person = account.Id == id ? account : account.Friends.FirstOrDefault(f => f.Id == id);
        return person != null ? person.Name : string.Empty;
    }

    static void Answer(FacebookDelegate callback, object answer)
    {
        if (callback != null)
        {
            callback(new FBResult(JsonConvert.SerializeObject(answer)));
        }
    }

    static void Fail(FacebookDelegate callback)
    {
        if (callback != null)
        {
            callback(new FBResult(string.Empty, account == null ? Unavailable : "Not logged in"));
        }
    }

    public static class AppEvents
    {
        public static bool LimitEventUsage { get; set; }

        public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
        }

        public static void LogPurchase(float logPurchase, string currency = "USD", Dictionary<string, object> parameters = null)
        {
        }
    }
}
