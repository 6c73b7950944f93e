// Stand-in for the UnityCanvasKit namespace, which src/ only imports (headless; not the real thing).
namespace UnityCanvasKit
{
    internal static class UnityCanvasKitNamespace
    {
    }
}
