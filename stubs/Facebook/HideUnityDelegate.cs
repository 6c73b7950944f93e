// Stand-in for the Facebook SDK for Unity's Facebook.HideUnityDelegate (headless; not the real thing).
namespace Facebook
{
    public delegate void HideUnityDelegate(bool isGameShown);
}
