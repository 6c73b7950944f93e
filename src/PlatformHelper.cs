public static class PlatformHelper
{
    public static bool HasTelephony()
    {
        return AndroidUtil.Activity.Call<bool>("hasTelephony");
    }

    public static bool CanOpenURL(string url)
    {
        return AndroidUtil.Activity.Call<bool>("canOpenURL", url);
    }
}
