/*
 * Entry points into native code linked into the iOS app binary, as "__Internal" means in Unity; no
 * instance state is used.
 */
using UnityEngine;
using System.Runtime.InteropServices;

// no need to do anything in the constructor
public class VungleNativeMethods {
	[DllImport ("__Internal")]
	public static extern void playAd();
	
	[DllImport ("__Internal")]
	public static extern void playAdWithConfig( string configJson );
	
	[DllImport ("__Internal")]
	public static extern void setEventListener();
	
	[DllImport ("__Internal")]
	public static extern bool isCachedAdAvailable();
}
