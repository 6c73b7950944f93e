/*
 * Keeps the limited-time offer and offer-wall button state in a singleton. The constructor reloads
 * the offer strings and end time from UserData. SetLimitedTimeOffer updates and saves them from a
 * parameter dictionary, restarts the countdown through SetLimitedTimeOfferEnd, then enables the
 * promotion button and may open its popup. The Enable methods parse a dialog mode, set a show flag
 * and ask any FreeGemsController in the scene to refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OffersManager : Singleton<OffersManager>
{
	#region Public Members

	public string	LimitedOfferProductCode;
	public string	LimitedOfferScreenTitle;
	public string	LimitedOfferGemsAmount;
	public string	LimitedOfferGemsAmountTotal;
	public double	LimitedOfferMinutesToEnd;
	public string	LimitedOfferDiscount;
	public string	LimitedOfferDiscountString;

	#endregion

	#region Private Members

	private int				pendingGems;
	private TimeSpan		limitedTimeOfferTimeSpan;
	private DateTime		limitedTimeOfferEndDateTime;
	private FreeGemsMode	dialogModeStore;
	private FreeGemsMode	dialogModeMap;

	#endregion

	#region Properties

	public FreeGemsMode		DialogModeStore { get { return dialogModeStore; } }
	public FreeGemsMode		DialogModeMap { get { return dialogModeMap; } }
	
	#endregion

	#region Constructor

	protected OffersManager ()
	{
		limitedTimeOfferEndDateTime = DateTime.UtcNow;
		// With nothing saved, the default is the current time's binary form, so a fresh install
		// starts with an offer that has already ended.
		limitedTimeOfferEndDateTime = DateTime.FromBinary( Convert.ToInt64( UserData.GetValueStr("LimitedTimeOfferEnd", limitedTimeOfferEndDateTime.ToBinary().ToString() ) ) );
		// Each field is still null here, and string.Empty plus null is the empty string, so any
		// value missing from UserData loads as an empty string rather than null.
		LimitedOfferProductCode = UserData.GetValueStr ( "LimitedOfferProductCode", string.Empty + LimitedOfferProductCode );
		LimitedOfferScreenTitle = UserData.GetValueStr ( "LimitedOfferScreenTitle", string.Empty + LimitedOfferScreenTitle );
		LimitedOfferGemsAmount = UserData.GetValueStr ( "LimitedOfferGemsAmount", string.Empty + LimitedOfferGemsAmount );
		LimitedOfferGemsAmountTotal = UserData.GetValueStr ( "LimitedOfferGemsAmountTotal", string.Empty + LimitedOfferGemsAmountTotal );
		LimitedOfferDiscount = UserData.GetValueStr ( "LimitedOfferDiscount", string.Empty + LimitedOfferDiscount );
		LimitedOfferDiscountString = UserData.GetValueStr ( "LimitedOfferDiscountString", string.Empty + LimitedOfferDiscountString );
	}
	
	#endregion
	
	#region OfferWall

	public bool ShowOfferWallButtonOnMap { get; private set; }
	public bool ShowOfferWallButtonInStore { get; private set; }
	
	#endregion

	#region Free Gems

	public void AddPendingGems(int gems)
	{
		pendingGems += gems;
	}
	
	public int GetPendingGems()
	{
		return pendingGems;
	}

	#endregion

	#region Limited Time Offer

	public TimeSpan TimeUntilLimitedOfferEnd()
	{
		// No code in this class sets limitedTimeOfferTimeSpan, so it stays zero and the result is
		// end time minus now. An end 10 minutes ahead gives an elapsed of -10 minutes and a result
		// of 10. An end that passed 3 minutes ago gives -3, which the check below clamps to zero.
		TimeSpan ellapsedTimeSpan = DateTime.UtcNow.Subtract( limitedTimeOfferEndDateTime );
		TimeSpan res = limitedTimeOfferTimeSpan.Subtract( ellapsedTimeSpan );
		if (res.TotalMilliseconds < 0)
		{
			return TimeSpan.FromTicks( 0 );
		}
		return res;
	}

	public string TimeUntilLimitedOfferEndAsText( string format = "mm\\:ss" )
	{
		TimeSpan timeUntilLimitedOfferEnd = TimeUntilLimitedOfferEnd();
		// Adding the span to DateTime.MinValue makes it a date so DateTime format strings apply;
		// the default shows only minutes and seconds, so 1 hour 5 minutes 30 seconds reads 05:30.
		return DateTime.MinValue.Add( timeUntilLimitedOfferEnd ).ToString( format );
	}

	public void SetLimitedTimeOfferEnd( double minutes )
	{
		// Stored in UTC and saved as a ToBinary string, the form the constructor parses back with
		// FromBinary.
		limitedTimeOfferEndDateTime = DateTime.UtcNow.AddMinutes( minutes );
		UserData.SetValue( "LimitedTimeOfferEnd", limitedTimeOfferEndDateTime.ToBinary().ToString(), false );
	}

	public bool IsCurrentLimitedTimeOfferEnded()
	{
		// The clamp makes any past end read as exactly zero, which counts as ended.
		TimeSpan timeUntilLimitedOfferEnd = TimeUntilLimitedOfferEnd();
		if (timeUntilLimitedOfferEnd.TotalMilliseconds > 0)
		{
			return false;
		}
		return true;
	}

	#endregion

	#region Native Excute Event

	private void UpdateOfferWallButton()
	{
		// FindObjectOfType searches the loaded scene; if no controller exists nothing refreshes,
		// but the show flags stay set for later readers.
		FreeGemsController ctrl = FindObjectOfType<FreeGemsController> ();
		if (ctrl != null) 
		{
			ctrl.SetState();
		}
	}

	public void EnableOfferWallButtonOnMap( Action onComplete, Dictionary<string, object> parameters ) 
	{
		// The dialogMode value must be a string naming a FreeGemsMode member: Enum.Parse here is
		// case-sensitive and throws on an unknown name, and a null dictionary throws at
		// ContainsKey.
		dialogModeMap = parameters.ContainsKey("dialogMode") ? (FreeGemsMode)Enum.Parse (typeof(FreeGemsMode), (string)parameters ["dialogMode"] ) : FreeGemsMode.Default;
		ShowOfferWallButtonOnMap = true;

		UpdateOfferWallButton();

		if( onComplete != null ) 
		{
			onComplete();
		}
	}

	public void EnableOfferWallButtonInStore( Action onComplete, Dictionary<string, object> parameters ) 
	{
		dialogModeStore = parameters.ContainsKey("dialogMode") ? (FreeGemsMode)Enum.Parse (typeof(FreeGemsMode), (string)parameters ["dialogMode"] ) : FreeGemsMode.Default;
		ShowOfferWallButtonInStore = true;

		UpdateOfferWallButton();

		if( onComplete != null ) 
		{
			onComplete();
		}
	}
	
	public void SetLimitedTimeOffer( string Source, Dictionary<string, object> parameters, Action onComplete ) 
	{
		bool openPopup = false;

		if( parameters != null )
		{
			if( parameters.ContainsKey("productCode") )
			{
				LimitedOfferProductCode = parameters["productCode"].ToString();
				UserData.SetValue("LimitedOfferProductCode", LimitedOfferProductCode, false);
			}
			if( parameters.ContainsKey("screenTitle") )
			{
				LimitedOfferScreenTitle = parameters["screenTitle"].ToString();
				UserData.SetValue("LimitedOfferScreenTitle", LimitedOfferScreenTitle, false);
			}
			// The default is 1440 minutes, one day. TryParse writes 0 when it fails, so the
			// default is restored: "90" gives 90 minutes, "abc" gives 1440, and a missing key
			// keeps 1440. The countdown restarts on every call with a non-null dictionary.
			LimitedOfferMinutesToEnd = 24*60;
			if( parameters.ContainsKey("minutesToEnd") && double.TryParse(parameters["minutesToEnd"].ToString(), out LimitedOfferMinutesToEnd) == false )
			{
				LimitedOfferMinutesToEnd = 24*60;
			}
			SetLimitedTimeOfferEnd( LimitedOfferMinutesToEnd );
			if( parameters.ContainsKey("discount") )
			{
				LimitedOfferDiscount = parameters["discount"].ToString();
				UserData.SetValue("LimitedOfferDiscount", LimitedOfferDiscount, false);
			}
			if( parameters.ContainsKey("discountString") )
			{
				LimitedOfferDiscountString = parameters["discountString"].ToString();
				UserData.SetValue("LimitedOfferDiscountString", LimitedOfferDiscountString, false);
			}
			// Gem amounts are summed from the billing product's rewards: 100 in Gems and 20 in
			// FreeGems give "100" and "120". An unknown product code leaves the previous amounts.
			if( Singleton<PengiBillingManager>.Instance.IAPInGameProducts.ContainsKey(LimitedOfferProductCode) )
			{
				PengiInGameProduct product = Singleton<PengiBillingManager>.Instance.IAPInGameProducts[LimitedOfferProductCode];
				int paidGems = 0;
				int freeGems = 0;
				foreach( var reward in product.Rewards)
				{
					if (reward.type == PengiInGameProduct.RewardType.Gems)
					{
						paidGems += reward.amonut;
					} 
					else if (reward.type == PengiInGameProduct.RewardType.FreeGems)
					{
						freeGems += reward.amonut;
					}

				}
				LimitedOfferGemsAmount = paidGems.ToString();
				LimitedOfferGemsAmountTotal = (paidGems + freeGems).ToString();
				UserData.SetValue("LimitedOfferGemsAmount", LimitedOfferGemsAmount, false);
				UserData.SetValue("LimitedOfferGemsAmountTotal", LimitedOfferGemsAmountTotal, false);
			}
			// The value is compared as text, so only the exact string true opens the popup; a
			// boxed bool gives True and does not match.
			if( parameters.ContainsKey("openPopup") && parameters["openPopup"].ToString() == "true" ) 
			{
				openPopup = true;
			}
		}

		// The button is enabled even when parameters is null. When a popup opens, onComplete goes
		// to it; otherwise onComplete runs here.
		LimitedTimePromotionButtonController.EnableButton();
		if( openPopup == true )
		{
			LimitedTimePromotionController.ShowPopUp( Source, onComplete );
		} 
		else if( onComplete != null )
		{
			onComplete();
		}
	}
	
	#endregion
}
