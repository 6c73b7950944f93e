// Stand-in for Unity's UnityEngine.SystemInfo (headless; not the real engine).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }

        public static int systemMemorySize
        {
            get
            {
                long total = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
                return total > 0 ? (int)Math.Min(int.MaxValue, total / (1024 * 1024)) : 4096;
            }
        }
    }
}
