// Stand-in for Unity's UnityEngine.AndroidJavaObject: there is no Android device here, a call is only recorded for the host; the game's device helper (getDeviceInfoJSON) describes this machine (headless; not the real engine).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Host.RecordAndroidCall(className + "." + methodName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(fieldName);
        }

        public IntPtr GetRawObject()
        {
            return IntPtr.Zero;
        }

        public void Dispose()
        {
        }

        static T Answer<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(member);
            }
            if (member == "getDeviceInfoJSON" && typeof(T) == typeof(string))
            {
                return (T)(object)("{\"os\":\"" + Application.platform + "\",\"os_version\":\"" + Environment.OSVersion.VersionString + "\",\"screen_width\":\"" + Screen.width + "\",\"screen_height\":\"" + Screen.height + "\",\"has_telephone\":\"false\"}");
            }
            return default(T);
        }
    }
}
