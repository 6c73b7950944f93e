// Stand-in for Unity's UnityEngine.Texture (headless; not the real engine).
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width
        {
            get { return 0; }
        }

        public virtual int height
        {
            get { return 0; }
        }
    }
}
