/*
 * Connects a Unity game to an offer-wall SDK. SupersonicAdsPlugin picks a platform backend in
 * Awake and opens the wall with a configured app key and the device ID. The Android backend calls
 * methods on the current Java activity and hands it a proxy that relays SDK events back to the
 * plugin's listener methods. IOSSupersonic calls statically linked native functions instead.
 * SupersonicAdsNativeCallbacks forwards callbacks to the plugin on the same GameObject as the same
 * listener calls, and earned credits pile up as pending gems shown when the wall closes.
 */
using System;
using UnityEngine;

public class SupersonicNative
{
	//iOSNative
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	public static extern void InitSupersonicAds ();
	
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	public static extern void ShowOfferWall(string applicationKey, string deviceID);
}

public static class SupersonicFactory{
	
	/// <summary>
	/// Returns the Android backend on every platform, and SupersonicAdsPlugin calls this only on
	/// Android.
	/// </summary>
	public static ISupersonicPlugin GetInstance(IOfferWallListener listener){
		return new AndroidSupersonic(listener);
	}
}

public class AndroidOfferWallListener : AndroidJavaProxy, IOfferWallListener{
	
	private IOfferWallListener listener;
	/// <summary>
	/// The base name is the Java interface this proxy implements, so the SDK can invoke these
	/// methods by name from Java.
	/// </summary>
	public AndroidOfferWallListener(IOfferWallListener listener) : base("com.supersonicads.sdk.listeners.OnOfferWallListener"){
		if(listener==null){
			throw new ArgumentNullException("listener");
		}
		this.listener=listener;
	}
	
	public void onOWShowSuccess(){
		listener.onOWShowSuccess();
	}
	
	public void onOWShowFail(string description){
		listener.onOWShowFail(description);
	}
	
	public bool onOWAdCredited(int credits, int totalCredits){
		return listener.onOWAdCredited(credits,totalCredits);
	}
	
	public void onGetOWCreditsFailed(string message){
		listener.onGetOWCreditsFailed(message);
	}
	
	public void OnOWClosed(){
	}
}

public class AndroidSupersonic : ISupersonicPlugin{
	private AndroidOfferWallListener listener;
	public AndroidSupersonic(IOfferWallListener listener){
		// The using blocks release the Java references, and initialization runs once, when the
		// backend is built.
		using(AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity")){
				currentActivity.Call("initSupersonicAds");
			}
		}
		
		this.listener=new AndroidOfferWallListener(listener);
	}
	
	#region ISupersonicPlugin implementation
	public void ShowOfferWall (string applicationKey, string userId)
	{
		using(AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity")){
				// The proxy goes with the call so SDK events reach the wrapped listener.
				currentActivity.Call("showOfferWall", applicationKey, userId, listener);
			}
		}
	}
	#endregion
	
}

public class IOSSupersonic : ISupersonicPlugin{
	public IOSSupersonic(){
		SupersonicNative.InitSupersonicAds();
	}
	#region ISupersonicPlugin implementation
	public void ShowOfferWall (string applicationKey, string userId)
	{
		SupersonicNative.ShowOfferWall(applicationKey, userId);
	}
	#endregion
}

public class SupersonicAdsNativeCallbacks : MonoBehaviour{
	
	private IOfferWallListener listener;
	void Awake(){
		// Needs SupersonicAdsPlugin on the same GameObject, otherwise listener stays null and
		// every callback below throws.
		listener = GetComponent<SupersonicAdsPlugin>();
	}
	
	public void ssaOfferWallShowSuccess(){
		listener.onOWShowSuccess();
	}	
	public void ssaOfferWallShowFailedWithError(){
		listener.onOWShowFail(string.Empty);
	}
	
	public void ssaOfferWallDidReceiveCredit (string result){
		Debug.Log("ssaOfferWallDidReceiveCredit: " + result);
		// Expects "credits,totalCredits", so "5,120" gives 5 credits and 120 total. A missing
		// comma or a non-number makes indexing or int.Parse throw.
		string[] arr = result.Split(',');
		int credits = int.Parse( arr[0] );
		int totalCredits = int.Parse( arr[1] );
		listener.onOWAdCredited(credits, totalCredits);
	}	
	public void ssaOfferWallDidClose(){
		listener.OnOWClosed();
	}
	
}

public class SupersonicAdsPlugin : MonoBehaviour, IOfferWallListener{
	
	private ISupersonicPlugin plugin;
	/// <summary>
	/// The backend is chosen once here, so calling ShowOfferWall before Awake finds a null plugin.
	/// </summary>
	void Awake(){
		if(Application.platform == RuntimePlatform.Android){
			plugin = SupersonicFactory.GetInstance(this);
		}
		else{
			plugin = new SupersonicAds(this);
		}
	}
	
	public void ShowOfferWall(){
		// A missing setting falls back to an empty key, and the device ID serves as the user ID.
		plugin.ShowOfferWall(SettingsData.GetDefault("supersonic_app_key", string.Empty), UserData.DeviceID);
	}
	
	public void onOWShowSuccess(){
	}
	
	public void onOWShowFail(string description){
		Debug.Log("onOWShowFail: " + description);
	}
	
	public bool onOWAdCredited(int credits, int totalCredits){
		// Credits are only queued here and shown to the player when the wall closes.
		Singleton<OffersManager>.Instance.AddPendingGems(credits);
		return true;
	}
	
	public void onGetOWCreditsFailed(string message){
		Debug.Log("onGetOWCreditsFailed: " + message);
	}
	
	public void OnOWClosed(){
		int gems = Singleton<OffersManager>.Instance.GetPendingGems();
		// Nothing is shown when no gems are pending.
		if(gems > 0){
			ReceivedGemsController.Show(gems, null);
		}
	}
}
