/*
 * String-keyed dictionary serialized to JSON for iOS playback; both interface setters do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class IOSVungleAdConfig : Dictionary<string, object>, IVungleAdConfiguration
{
	public IOSVungleAdConfig ()
	{

	}

	public void setIncentivized (bool isIncentivized)
	{
	}

	public void setExtra (int index, string value)
	{
	}
}
