// Stand-in for Unity's UnityEngine.AndroidJavaProxy: there is no Android device here (headless; not the real engine).
namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }
    }
}
