// Stand-in for Stan's Assets' GooglePlayConnection: connects when asked, as the player GooglePlayManager holds, and dispatches the connection events (headless; not the real thing).
public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public void connect()
    {
        GooglePlayManager.instance.Connect();
        dispatch("connection_result_received", new GooglePlayConnectionResult { code = 0 });
        dispatch("player_connected");
    }
}
