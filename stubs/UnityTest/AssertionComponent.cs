// Stand-in for Unity Test Tools' AssertionComponent (headless; not the real thing).
using UnityEngine;

namespace UnityTest
{
    public class AssertionComponent : MonoBehaviour
    {
    }
}
