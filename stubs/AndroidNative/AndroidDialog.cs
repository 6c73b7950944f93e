// Stand-in for Stan's Assets' AndroidDialog: nothing is shown, "complete" fires only when dispatched (headless; not the real thing).
using UnityEngine;

public class AndroidDialog : EventDispatcher
{
    public static AndroidDialog Create(string title, string message, string yes, string no)
    {
        return new GameObject("AndroidPopUp").AddComponent<AndroidDialog>();
    }
}
