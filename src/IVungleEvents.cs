/*
 * Event-based counterpart of the listener callbacks, with a delegate carrying completion flag,
 * watched and total milliseconds.
 */
using System;

public delegate void OnVideoViewHandler( bool isCompleted, int watchedMillis, int videoDurationMillis );

public interface IVungleEvents
{
	event OnVideoViewHandler OnVideoView;
	event Action OnAdStart;
	event Action<bool> OnAdEnd;
	event Action OnCachedAdAvailable;
	event Action<string> OnAdUnavailable;
}
