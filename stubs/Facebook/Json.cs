// Stand-in for the Facebook SDK for Unity's Facebook.MiniJSON namespace, which src/ only imports (headless; not the real thing).
namespace Facebook.MiniJSON
{
    public static class Json
    {
    }
}
