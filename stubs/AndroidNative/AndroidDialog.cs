// Stand-in for Stan's Assets' AndroidDialog: nothing is shown; the dialog stays open among Host.NativeDialogs until the host answers one of its two buttons, then "complete" fires with YES or NO (headless; not the real thing).
using UnityEngine;

public class AndroidDialog : EventDispatcher
{
    public static AndroidDialog Create(string title, string message, string yes, string no)
    {
        AndroidDialog dialog = new GameObject("AndroidPopUp").AddComponent<AndroidDialog>();
        DontDestroyOnLoad(dialog.gameObject);
        Host.OpenNativeDialog(title, message, new[] { no, yes }, button =>
        {
            dialog.dispatch("complete", button == yes ? "YES" : "NO");
            Destroy(dialog.gameObject);
        });
        return dialog;
    }
}
