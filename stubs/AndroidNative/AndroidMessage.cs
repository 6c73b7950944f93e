// Stand-in for Stan's Assets' AndroidMessage: nothing is shown, "complete" fires only when dispatched (headless; not the real thing).
using UnityEngine;

public class AndroidMessage : EventDispatcher
{
    public static AndroidMessage Create(string title, string message)
    {
        return new GameObject("AndroidPopUp").AddComponent<AndroidMessage>();
    }
}
