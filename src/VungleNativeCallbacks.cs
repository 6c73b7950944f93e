/*
 * Receives native iOS messages by method name and relays them to the listener given to Init. When
 * an ad closes with a product sheet, onAdEnd is deferred until the sheet closes, using the stored
 * click flag.
 */
using System;
using UnityEngine;

public class VungleNativeCallbacks : MonoBehaviour
{
	IVungleEventListener listener;
	bool clickedDownload;

	void Awake()
	{
		gameObject.name = "VunglePlugin";
	}

	public void Init ( IVungleEventListener listener ) {
		this.listener = listener;
	}

	private void vungleSDKhasCachedAdAvailable()
	{
		listener.onCachedAdAvailable();
	}

	private void vungleSDKwillShowAd()
	{
		listener.onAdStart();
	}

	private void vungleSDKwillCloseAdWithViewInfo( string data )
	{
		// Expects four comma-separated fields where "1" means true; "1,12.5,0,1" gives completed,
		// 12.5 s, no click, sheet shown, and fewer fields throw IndexOutOfRangeException.
		string[] split = data.Split(new char[]{','});
		bool completedView = split[0] == "1" ? true : false;
		float viewTimeSeconds = float.Parse(split[1]);
		bool clickedDownload = split[2] == "1" ? true : false;
		bool willPresentProductSheet = split[3] == "1" ? true : false;

		vungleSDKwillCloseAdWithViewInfo( completedView, viewTimeSeconds, 
		                                 clickedDownload, willPresentProductSheet );
	}

	private void vungleSDKwillCloseAdWithViewInfo( bool completedView, float viewTimeSeconds,
	                                              bool clickedDownload, bool willPresentProductSheet )
	{
		if( !willPresentProductSheet ) {
			listener.onAdEnd( clickedDownload );
		} else {
			this.clickedDownload = clickedDownload;
		}
		// 12.5 s becomes 12500 ms, and the duration is always sent as 0.
		listener.onVideoView( completedView, (int) (viewTimeSeconds * 1000), 0 );
	}

	private void vungleSDKwillCloseProductSheet()
	{
		listener.onAdEnd( clickedDownload );
	}
}
