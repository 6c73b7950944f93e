/*
 * Editor implementation that always reports an ad as available, logs instead of playing, ignores
 * listeners and returns null as the global config.
 */
using UnityEngine;

public class FakeVungle : IVunglePlugin, IVideoAdProvider
{
	public FakeVungle ()
	{

	}

	public string ProviderName
	{
		get {
			return "FakeVungle";
		}
	}
	
	public bool IsVideoAdAvailable ()
	{
		return true;
	}
	
	public void ShowVideo ()
	{
		Debug.Log("ShowVideo does not work in the editor!");
	}

	public void ShowVideo ( IVungleAdConfiguration configuration )
	{
		Debug.Log("ShowVideo does not work in the editor!");
	}

	public void SetEventListener( IVungleEventListener listener ) {}

	public IVungleAdConfiguration GlobalAdConfig { get { return null; } } 
}
