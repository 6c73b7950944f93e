using UnityEngine;

public class MonetizationPlugin : MonoBehaviour
{
	public SupersonicAdsPlugin OfferWall;

	public void OpenOfferWall(string source)
	{
		Debug.Log("MonetizationPlugin - opening the offer wall from " + source);
		OfferWall.ShowOfferWall();
	}
}
