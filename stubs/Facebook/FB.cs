// Stand-in for the Facebook SDK for Unity's FB: never logged in, every callback answers that Facebook is not available (headless; not the real thing).
using System.Collections.Generic;
using Facebook;

public static class FB
{
    const string Unavailable = "Facebook is not available here";

    public static NativeDialogModes.eModes DialogMode { get; set; }

    public static bool IsLoggedIn
    {
        get { return false; }
    }

    public static string UserId
    {
        get { return string.Empty; }
    }

    public static string AccessToken
    {
        get { return string.Empty; }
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
        Fail(callback);
    }

    public static void Logout()
    {
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        Fail(callback);
    }

    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
    {
        Fail(callback);
    }

    public static void AppRequest(string message, OGActionType actionType, string objectId, string[] to, string data = "", string title = "", FacebookDelegate callback = null)
    {
        Fail(callback);
    }

    public static void AppRequest(string message, OGActionType actionType, string objectId, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        Fail(callback);
    }

    public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        Fail(callback);
    }

    public static void GetDeepLink(FacebookDelegate callback)
    {
        Fail(callback);
    }

    static void Fail(FacebookDelegate callback)
    {
        if (callback != null)
        {
            callback(new FBResult(string.Empty, Unavailable));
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
