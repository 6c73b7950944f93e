// Stand-in for Unity's UnityEngine.AndroidJavaClass: there is no Android device here (headless; not the real engine).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
