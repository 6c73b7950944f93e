// Stand-in for the Vungle video ad SDK (its native Android/iOS side, which VungleAndroid and VungleIOS reach): not the real thing; no ad network is reached, a video is always cached and, once played, reports that it was watched to its end.
public class VungleAds : IVunglePlugin
{
	public const int VideoMillis = 15000;

	private IVungleEventListener listener;

	public VungleAds(IVungleEventListener listener)
	{
		this.listener = listener;
	}

	public string ProviderName
	{
		get { return "Vungle"; }
	}

	public IVungleAdConfiguration GlobalAdConfig
	{
		get { return new IOSVungleAdConfig(); }
	}

	public bool IsVideoAdAvailable()
	{
		return true;
	}

	public void ShowVideo()
	{
		if (listener == null)
		{
			return;
		}
		listener.onAdStart();
		listener.onVideoView(true, VideoMillis, VideoMillis);
		listener.onAdEnd(false);
		listener.onCachedAdAvailable();
	}

	public void ShowVideo(IVungleAdConfiguration configuration)
	{
		ShowVideo();
	}

	public void SetEventListener(IVungleEventListener listener)
	{
		this.listener = listener;
	}
}
