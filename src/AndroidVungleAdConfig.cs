/*
 * Wraps a Java ad-configuration object and forwards each setter to it through JNI by method name.
 * The parameterless constructor creates a new Java object, while the other wraps an existing
 * reference such as the global config. JniReference hands the wrapped object back to Java for
 * playback, and Dispose releases it.
 */
using System;
using UnityEngine;

public class AndroidVungleAdConfig : IDisposable, IVungleAdConfiguration
{
	private AndroidJavaObject adConfigObj;
	public AndroidVungleAdConfig () : this( new AndroidJavaObject("com.vungle.publisher.AdConfig")) {}
	public AndroidVungleAdConfig ( AndroidJavaObject jniRef)
	{
		adConfigObj = jniRef;
	}

	public AndroidJavaObject JniReference
	{
		get
		{
			return adConfigObj;
		}
	}

	public void setOrientation()
	{
		adConfigObj.Call("setOrientation", 1);
	}

	public void setSoundEnabled( bool enabled )
	{
		adConfigObj.Call("setSoundEnabled", enabled);
	}

	public void setBackButtonImmediatelyEnabled( bool enabled )
	{
		adConfigObj.Call("setBackButtonImmediatelyEnabled", enabled);
	}

	public void setImmersiveMode ( bool isImmersiveModeEnabled )
	{
		adConfigObj.Call( "setImmersiveMode", isImmersiveModeEnabled );
	}
	
	public void setIncentivized ( bool isIncentivized )
	{
		adConfigObj.Call( "setIncentivized", isIncentivized );
	}
	
	public void setIncentivizedUserId ( string userId )
	{
		adConfigObj.Call( "setIncentivizedUserId", userId );
	}
	
	public void setIncentivizedCancelDialogTitle ( string title )
	{
		adConfigObj.Call( "setIncentivizedCancelDialogTitle", title );
	}
	
	public void setIncentivizedCancelDialogBodyText ( string bodyText )
	{
		adConfigObj.Call( "setIncentivizedCancelDialogBodyText", bodyText );
	}
	
	public void setExtra ( int index, string value )
	{
		// Only indices 1 to 8 map to a Java setter, since the method name is built from the index
		// (3 calls setExtra3); anything else throws before any JNI call.
		if ( index < 1 || index > 8 ) {
			throw new System.ArgumentException("index must be in between 1 - 8");
		}
		
		adConfigObj.Call( "setExtra" + index, value );
	}
	
	public void setPlacement( string name )
	{
		adConfigObj.Call( "setPlacement", name );
	}

	/*
	 * IDisposable
	 */
	public void Dispose()
	{
		if(adConfigObj != null)
		{
			adConfigObj.Dispose();
		}
	}
}
