// Stand-in for Unity's UnityEngine.Assertions.Assert, whose namespace src/ only imports (headless; not the real engine).
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
