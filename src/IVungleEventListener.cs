/// <summary>
/// Callback contract for ad lifecycle events, with watched time and duration in milliseconds.
/// </summary>
public interface IVungleEventListener
{
	void onVideoView ( bool isCompletedView, int watchedMillis, int videoDurationMillis );
	void onAdStart ();
	void onAdEnd ( bool wasCallToActionClicked );
	void onCachedAdAvailable();
	void onAdUnavailable( string message );
}
