// Stand-in for the Facebook SDK for Unity's FBResult (headless; not the real thing).
public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }

    public string Error { get; private set; }
}
