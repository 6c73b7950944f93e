/*
 * Android provider that fetches the Vungle publisher object from the current Unity activity and
 * forwards availability, play and listener calls to it through JNI. Listener callbacks are wrapped
 * so they are queued on the supplied WorkQueue rather than run directly.
 */
using System;
using UnityEngine;

public class VungleAndroid : IVunglePlugin, IVideoAdProvider
{
	private AndroidJavaObject vungleJavaObject;
	private VungleAndroidEventListener eventListener;
	public WorkQueue workQueue;
	
	public VungleAndroid ( IVungleEventListener listener, WorkQueue workQueue )
	{
		using ( var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using ( var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The using blocks release the temporary class and activity references; only the
				// returned publisher object is kept.
				vungleJavaObject = activity.Call<AndroidJavaObject>("getVunglePub");
			}
		}
		
		// Must be set before SetEventListener, which hands this queue to the wrapper.
		this.workQueue = workQueue;
		SetEventListener( listener );
	}

	public string ProviderName
	{
		get {
			return "Vungle";
		}
	}

	public void SetEventListener( IVungleEventListener listener )
	{
		eventListener = new VungleAndroidEventListener( listener, workQueue );
		vungleJavaObject.Call( "setEventListener", eventListener );
	}
	
	public IVungleAdConfiguration GlobalAdConfig
	{
		get
		{
			return new AndroidVungleAdConfig( vungleJavaObject.Call<AndroidJavaObject> ( "getGlobalAdConfig") );
		}
	}
	
	public bool IsVideoAdAvailable ()
	{
		return vungleJavaObject.Call<bool> ("isCachedAdAvailable");
	}
	
	public void ShowVideo ()
	{
		vungleJavaObject.Call ( "playAd" );
	}
	
	public void ShowVideo ( IVungleAdConfiguration configuration )
	{
		// Only an AndroidVungleAdConfig works here; any other type throws InvalidCastException.
		vungleJavaObject.Call ( "playAd", ((AndroidVungleAdConfig)configuration).JniReference );
	}

	public void Dispose()
	{
		if( vungleJavaObject != null && vungleJavaObject.GetRawObject() != System.IntPtr.Zero ) {
			vungleJavaObject.Dispose();
		}
	}
}
