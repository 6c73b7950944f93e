// Stand-in for Unity's UnityEngine.Resources: host-registered assets, else text files under Resources/ beside the build (headless; not the real engine).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] extensions = { ".json", ".txt", ".bytes" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            Object asset = Host.Asset(path);
            if (asset != null)
            {
                return systemTypeInstance.IsInstanceOfType(asset) ? asset : (asset as GameObject)?.GetComponent(systemTypeInstance);
            }
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                return null;
            }
            foreach (string extension in extensions)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file))
                {
                    TextAsset text = extension == ".bytes" ? new TextAsset(File.ReadAllBytes(file)) : new TextAsset(File.ReadAllText(file));
                    text.name = Path.GetFileName(path);
                    return text;
                }
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }
    }
}
