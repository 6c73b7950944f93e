// Stand-in for Stan's Assets' GooglePlayResult (headless; not the real thing).
public class GooglePlayResult
{
}
