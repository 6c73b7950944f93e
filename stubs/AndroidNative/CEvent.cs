// Stand-in for Stan's Assets' CEvent (headless; not the real thing).
public class CEvent
{
    public CEvent(object data)
    {
        this.data = data;
    }

    public object data { get; private set; }
}
