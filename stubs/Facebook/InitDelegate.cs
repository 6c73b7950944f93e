// Stand-in for the Facebook SDK for Unity's Facebook.InitDelegate (headless; not the real thing).
namespace Facebook
{
    public delegate void InitDelegate();
}
