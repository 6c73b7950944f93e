/// <summary>
/// Holds a response's numeric code and its award entries.
/// </summary>
public class AwardResponse
{
    public int code;
    public AwardData[] data;    // We expect this to be an array
}
