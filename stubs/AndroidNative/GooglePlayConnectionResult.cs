// Stand-in for Stan's Assets' GooglePlayConnectionResult (headless; not the real thing).
public class GooglePlayConnectionResult
{
    public int code { get; set; }
}
