// Stand-in for Stan's Assets' AndroidNative: there is no Android device here (headless; not the real thing).
public static class AndroidNative
{
    public static void ShowToastNotification(string text, int duration)
    {
    }
}
