// Stand-in for the Facebook SDK for Unity's Facebook.HttpMethod (headless; not the real thing).
namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        DELETE
    }
}
