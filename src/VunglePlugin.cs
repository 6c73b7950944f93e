using UnityEngine;
using System;

public class VunglePlugin : Singleton<VunglePlugin>, IDisposable, 
	IVungleEvents, IVunglePlugin, IVideoAdProvider
{
	public event OnVideoViewHandler OnVideoView;
	public event Action OnAdStart;
	public event Action<bool> OnAdEnd;
	public event Action OnCachedAdAvailable;
	public event Action<string> OnAdUnavailable;

	public string ProviderName {
		get {
			return "Vungle";
		}
	}

	public IVungleEvents Events {
		get {
			return VunglePlugin.Instance;
		}
	}
		
	private WorkQueue workQueue;
	private IVunglePlugin vunglePlugin;
	
	void Awake () 
	{
		workQueue = new WorkQueue();
#if UNITY_EDITOR
		vunglePlugin = new FakeVungle();
#elif UNITY_ANDROID
		vunglePlugin = new VungleAndroid( new InternalVungleListener( this ), 
			workQueue);
#elif UNITY_IOS
		vunglePlugin = gameObject.AddComponent<VungleIOS>();
		vunglePlugin.SetEventListener( new InternalVungleListener( this ) );
#else
		vunglePlugin = new VungleAds( new InternalVungleListener( this ) );
#endif
	}
	
	void Start () 
	{
		gameObject.name = "VunglePlugin";
	}
	
	void OnDestroy()
	{
		Dispose();
	}
	
	void Update()
	{
		Action action;
		while((action = workQueue.GetTask()) != null)
			action();
	}
	
	public bool IsVideoAdAvailable ()
	{
		return vunglePlugin.IsVideoAdAvailable();
	}

	public void ShowVideo ()
	{
		vunglePlugin.ShowVideo();
	}
	
	public void ShowVideo ( IVungleAdConfiguration configuration )
	{
		vunglePlugin.ShowVideo( configuration );
	}

	public IVungleAdConfiguration GlobalAdConfig {
		get {
			return vunglePlugin.GlobalAdConfig;
		}
	}

	public void SetEventListener( IVungleEventListener listener ) {
		vunglePlugin.SetEventListener( listener );
	}

	
	public void Dispose()
	{
		IDisposable disposableProvider = vunglePlugin as IDisposable;
		if ( disposableProvider != null )
			disposableProvider.Dispose();
	}

	private class InternalVungleListener : IVungleEventListener 
	{
		private VunglePlugin container;
		public InternalVungleListener ( VunglePlugin container ) {
			this.container = container;
		}

		public void onVideoView ( bool isCompletedView, int watchedMillis, int videoDurationMillis ) {
			if (container.OnVideoView != null) {
				container.OnVideoView( isCompletedView, watchedMillis, videoDurationMillis );
			}
		}

		public void onAdStart () {
			if (container.OnAdStart != null) {
				container.OnAdStart();
			}
		}

		public void onAdEnd ( bool wasCallToActionClicked ) {
			if (container.OnAdEnd != null) {
				container.OnAdEnd( wasCallToActionClicked );
			}
		}

		public void onCachedAdAvailable () {
			if (container.OnCachedAdAvailable != null) {
				container.OnCachedAdAvailable();
			}
		}

		public void onAdUnavailable ( string message ) {
			if (container.OnAdUnavailable != null) {
				container.OnAdUnavailable( message );
			}
		}
	}
}
