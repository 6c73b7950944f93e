// Stand-in for Stan's Assets' AndroidMessage: nothing is shown; the message stays open among Host.NativeDialogs until the host answers its button, then "complete" fires (headless; not the real thing).
using UnityEngine;

public class AndroidMessage : EventDispatcher
{
    public static AndroidMessage Create(string title, string message)
    {
        AndroidMessage dialog = new GameObject("AndroidPopUp").AddComponent<AndroidMessage>();
        DontDestroyOnLoad(dialog.gameObject);
        Host.OpenNativeDialog(title, message, new[] { "OK" }, button =>
        {
            dialog.dispatch("complete", button);
            Destroy(dialog.gameObject);
        });
        return dialog;
    }
}
