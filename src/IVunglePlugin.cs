/// <summary>
/// Ad provider that also accepts per-play configs and an event listener.
/// </summary>
public interface IVunglePlugin : IVideoAdProvider
{		
	IVungleAdConfiguration GlobalAdConfig { get; }
	
	void ShowVideo (IVungleAdConfiguration configuration);

	void SetEventListener( IVungleEventListener listener );
}
