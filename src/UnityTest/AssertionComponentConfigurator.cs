/*
 * Write-only timing settings for frame-based and time-based assertion checks (start, repeat
 * frequency, repeat flag), plus the target component.
 */
using UnityEngine;

namespace UnityTest
{
    public interface AssertionComponentConfigurator
    {
        int UpdateCheckStartOnFrame { set; }
        int UpdateCheckRepeatFrequency { set; }
        bool UpdateCheckRepeat { set; }
        float TimeCheckStartAfter { set; }
        float TimeCheckRepeatFrequency { set; }
        bool TimeCheckRepeat { set; }
        AssertionComponent Component { get; }
    }
}
