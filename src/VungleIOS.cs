/*
 * iOS provider backed by native functions. Configs are sent as JSON built by Json.NET, and events
 * come back through a VungleNativeCallbacks component on this GameObject.
 */
using UnityEngine;
using Newtonsoft.Json;


public class VungleIOS : MonoBehaviour, IVunglePlugin, IVideoAdProvider 
{
	public void SetEventListener( IVungleEventListener listener ) {
		// Each call adds another callbacks component before asking native code to start delivering
		// events.
		VungleNativeCallbacks nativeCallbacks = gameObject.AddComponent<VungleNativeCallbacks>();
		nativeCallbacks.Init ( listener );
		Debug.Log("Setting vungle event listener");
		VungleNativeMethods.setEventListener();
	}

	public IVungleAdConfiguration GlobalAdConfig { get { return new IOSVungleAdConfig(); } }

	public string ProviderName {
		get {
			return "Vungle";
		}
	}

	public bool IsVideoAdAvailable ()
	{
		return VungleNativeMethods.isCachedAdAvailable();
	}

	public void ShowVideo() {
		VungleNativeMethods.playAd();
	}

	public void ShowVideo(IVungleAdConfiguration configuration) {
		VungleNativeMethods.playAdWithConfig( JsonConvert.SerializeObject( configuration ) );
	}
}
