// Stand-in for Unity's UnityEngine.StackTraceUtility (headless; not the real engine).
using System.Diagnostics;

namespace UnityEngine
{
    public static class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            return new StackTrace(1, true).ToString();
        }
    }
}
