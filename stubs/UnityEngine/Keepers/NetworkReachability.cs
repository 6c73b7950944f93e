// Stand-in for Unity's UnityEngine.NetworkReachability (headless; not the real engine).
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }
}
