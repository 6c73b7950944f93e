// Stand-in for Stan's Assets' GooglePlayConnection: never connects (headless; not the real thing).
public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public void connect()
    {
    }
}
