// Stand-in for the Facebook SDK for Unity's Facebook.FacebookDelegate (headless; not the real thing).
namespace Facebook
{
    public delegate void FacebookDelegate(FBResult result);
}
