// An app request kept by the Facebook stand-in (between the player and the friends); not part of the Facebook SDK.
public class FacebookRequest
{
    public string Id { get; internal set; }

    public string From { get; internal set; }

    public string To { get; internal set; }

    public string Message { get; internal set; }

    public string Data { get; internal set; }
}
