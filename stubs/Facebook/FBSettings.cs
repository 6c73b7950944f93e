// Stand-in for the Facebook SDK for Unity's FBSettings (headless; not the real thing).
public static class FBSettings
{
    public static string AppId
    {
        get { return string.Empty; }
    }

    public static bool Cookie
    {
        get { return true; }
    }

    public static bool Logging
    {
        get { return true; }
    }

    public static bool Status
    {
        get { return true; }
    }

    public static bool Xfbml
    {
        get { return false; }
    }

    public static bool FrictionlessRequests
    {
        get { return true; }
    }
}
