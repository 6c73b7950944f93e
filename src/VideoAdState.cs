/// <summary>
/// Availability states of a video ad, with explicit integer values.
/// </summary>
public enum VideoAdState
{
    NoInventory=0,
    ReachedDailyLimit=1,
    Ready=2
}
