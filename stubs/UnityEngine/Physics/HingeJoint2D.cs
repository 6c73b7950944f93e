// Stand-in for Unity's UnityEngine.HingeJoint2D (headless; not the real engine).
// The body it is on keeps its place and turns about its own position: contacts spin it instead of moving it.
namespace UnityEngine
{
    public class HingeJoint2D : Behaviour
    {
    }
}
