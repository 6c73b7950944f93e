// Stand-in for Unity's UnityEngine.Application: scenes come from what the host registered (headless; not the real engine).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static readonly List<string> requests = new List<string>();
        static string dataRoot = Path.Combine(Path.GetTempPath(), "PegShooter");

        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsPlayer;

        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isWebPlayer
        {
            get { return false; }
        }

        public static string loadedLevelName { get; internal set; }

        public static int loadedLevel { get; internal set; } = -1;

        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(dataRoot, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(dataRoot, "cache");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static bool quitRequested { get; private set; }

        public static IList<string> Requests
        {
            get { return requests; }
        }

        public static void LoadLevel(string name)
        {
            Host.LoadScene(name, false);
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Host.SceneName(index) ?? index.ToString());
        }

        public static void LoadLevelAdditive(string name)
        {
            Host.LoadScene(name, true);
        }

        public static void LoadLevelAdditive(int index)
        {
            LoadLevelAdditive(Host.SceneName(index) ?? index.ToString());
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            Host.LoadScene(name, true);
            return new AsyncOperation { isDone = true };
        }

        public static void OpenURL(string url)
        {
            requests.Add("OpenURL " + url);
        }

        public static void ExternalCall(string functionName, params object[] args)
        {
            requests.Add("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
        }

        public static void ExternalEval(string script)
        {
            requests.Add("ExternalEval " + script);
        }

        public static void Quit()
        {
            quitRequested = true;
            requests.Add("Quit");
        }

        internal static void Reset()
        {
            dataRoot = Path.Combine(Path.GetTempPath(), "PegShooter", "host-" + System.Environment.ProcessId);
            platform = RuntimePlatform.WindowsPlayer;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            loadedLevelName = null;
            loadedLevel = -1;
            quitRequested = false;
            requests.Clear();
        }
    }
}
