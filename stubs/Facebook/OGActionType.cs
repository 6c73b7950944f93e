// Stand-in for the Facebook SDK for Unity's Facebook.OGActionType (headless; not the real thing).
namespace Facebook
{
    public class OGActionType
    {
    }
}
