// Stand-in for the Facebook SDK for Unity's NativeDialogModes (headless; not the real thing).
public static class NativeDialogModes
{
    public enum eModes
    {
        WEBVIEW_DIALOG_MODE,
        FAST_APP_SWITCH_SHARE_DIALOG
    }
}
