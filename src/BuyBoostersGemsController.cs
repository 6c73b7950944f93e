/*
 * Shows a one-time bundle offer popup for an in-app product and lists the product's first three
 * rewards with icons and amounts. ShowPopUp stores the offer in static fields and loads the screen
 * scene additively. Start then copies those statics into the UI once the scene's instance starts.
 * Buying sends an analytics event and starts the purchase. Closing by button, by back key or after
 * a successful purchase notification pops the screen, destroys it and runs the completion
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyBoostersGemsController : MonoBehaviour 
{
	
	private const string ScreenID = "BuyBoostersGemsPack";
	
	public GameObject ScreenHolder;
	public MAButton CloseButton;
	public MAButton BuyButton;
	
	public tk2dTextMesh [] TitleTextMeshes;
	public tk2dTextMesh [] DiscountTextMeshes;
	public tk2dTextMesh [] AmountTextMeshes;
	
	public SpriteRenderer [] ItemsSpriteRenderers;
	public tk2dTextMesh PriceTextMesh;
	
	public Vector3 GemsIconScale;
	
	/// <summary>
	/// Static because ShowPopUp runs before any screen instance exists; Start copies it into
	/// onCompleteAction.
	/// </summary>
	static System.Action onComplete;
	
	/// <summary>
	/// Per-instance copy, so a later ShowPopUp that overwrites the static onComplete does not
	/// change which callback this open screen invokes.
	/// </summary>
	private System.Action onCompleteAction;
	
	/// <summary>
	/// Offer data passes from ShowPopUp to Start through these statics. ShowPopUp resets each one
	/// to empty first, so values from a previous offer never carry over.
	/// </summary>
	static string Source;
	static string ProductCode;
	static string ScreenTitle;
	
	static string Item1;
	static string Item1Amount;
	
	static string Item2;
	static string Item2Amount;
	
	static string Item3;
	static string Item3Amount;
	
	static string DiscountString;
	
	static Dictionary<string, int> bfs;
	
	// Use this for initialization
	void Start () 
	{
		// Registers this screen with UIManager; HandleOnCloseClicked pops it, so each open pairs
		// with exactly one close.
		UIManager.PushScreen(ScreenID);
		
		onCompleteAction = onComplete;
		
		foreach (tk2dTextMesh tm in TitleTextMeshes)
			tm.text = ScreenTitle;
		
		foreach (tk2dTextMesh tm in DiscountTextMeshes)
			tm.text = DiscountString;
		
		// Expects three entries in each array. ShowPopUp fills the items only when the product has
		// at least three rewards; otherwise these slots show empty strings.
		AmountTextMeshes[0].text = Item1Amount;
		AmountTextMeshes[1].text = Item2Amount;
		AmountTextMeshes[2].text = Item3Amount;
		
		SetIcon(ItemsSpriteRenderers[0], Item1);
		SetIcon(ItemsSpriteRenderers[1], Item2);
		SetIcon(ItemsSpriteRenderers[2], Item3);
		
		InitPrice(ProductCode);
	}
	
	void InitPrice(string productCode)
	{
		// The indexer is reached only after ShowPopUp found ProductCode with ContainsKey, because
		// the scene is loaded only in that case.
		PengiInGameProduct product = PengiBillingManager.Instance.IAPInGameProducts[productCode];
		
		PriceTextMesh.text = product.GetLocalizedPrice();
	}
	
	void SetIcon(SpriteRenderer itemSpriteRenderer, string itemName)
	{
		// The four booster names all load a sprite from the path BoostersManager returns. Gems
		// takes its sprite from the attached PngToSprite and applies GemsIconScale. Any other
		// name, including empty, leaves the renderer's sprite as it was in the scene.
		switch (itemName)
		{
			case "BigBallBooster":
				itemSpriteRenderer.sprite = Resources.Load<Sprite>(BoostersManager.Instance.GetBoosterSpritePath(itemName));
				break;
			case "GhostBooster":
				itemSpriteRenderer.sprite = Resources.Load<Sprite>(BoostersManager.Instance.GetBoosterSpritePath(itemName));
				break;
			case "ThreeBallsBooster":
				itemSpriteRenderer.sprite = Resources.Load<Sprite>(BoostersManager.Instance.GetBoosterSpritePath(itemName));
				break;
			case "LaserBooster":
				itemSpriteRenderer.sprite = Resources.Load<Sprite>(BoostersManager.Instance.GetBoosterSpritePath(itemName));
				break;
			
			case "Gems":
			{
				itemSpriteRenderer.transform.localScale = this.GemsIconScale;
				itemSpriteRenderer.sprite = this.GetComponent<PngToSprite>().GetSprite();
				break;
			}
		}
	}
	
	/// <summary>
	/// Handlers are attached only while the screen is enabled. OnDisable removes them, so a
	/// destroyed screen leaves no subscription on the static AppHelper event.
	/// </summary>
	void OnEnable()
	{
		AppHelper.OnBackPressed += HandleOnBackPressed;
		CloseButton.OnClicked += HandleOnCloseClicked;
		
		BuyButton.OnClicked += HandleOnBuyClicked;
	}
	
	void OnDisable()
	{
		AppHelper.OnBackPressed -= HandleOnBackPressed;
		CloseButton.OnClicked -= HandleOnCloseClicked;
		
		BuyButton.OnClicked -= HandleOnBuyClicked;
	}

	void HandleOnBuyClicked (GameObject gameObject)
	{
		// The loading overlay stays up until the purchase callback hides it, whatever the outcome.
		UIUtils.ShowLoading();
		
		PengiInGameProduct product = PengiBillingManager.Instance.IAPInGameProducts[ProductCode];
	
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		
		parameters.Add("product_id", ProductCode);
		parameters.Add("title", ScreenTitle);
		parameters.Add("item1", Item1);
		parameters.Add("item1_amount", Item1Amount);
		parameters.Add("item2", Item2);
		parameters.Add("item2_amount", Item2Amount);
		parameters.Add("item3", Item3);
		parameters.Add("item3_amount", Item3Amount);
		parameters.Add("discount_string", DiscountString);
		parameters.Add ("event_name", Source);

		AnalyticsManager.Instance.Track("bundle_buy", parameters);		
		
		// For example, source "level_end" gives the tracking ref "bundle_level_end".
		string trackingRef = "bundle_" + Source;
		
		PengiBillingManager.Instance.Purchase(
			ProductCode,
			trackingRef,
			(status, sku, isSuccess, isCanceled) =>
			{
				// On success, the purchase response is shown and the popup closes once that
				// notification is dismissed. A cancel shows nothing and leaves the popup open. Any
				// other failure shows a generic retry message.
				if (isSuccess)
				{
					PengiBillingManager.Instance.ShowSuccessfulPurchaseResponse(status, product, OnPurchaseNotificationClosed);
				}
				else if (!isCanceled)
				{
					NativeNotification.Show("Purchase failed", "Please try again later");
				}
				
				UIUtils.HideLoading();
			});
	}
	
	/// <summary>
	/// The result argument is ignored. The ScreenHolder test uses Unity's destroyed-object check,
	/// so a screen that was already closed is not popped or destroyed a second time.
	/// </summary>
	void OnPurchaseNotificationClosed(bool result)
	{
		if (ScreenHolder)
			HandleOnCloseClicked(null);
	}
	
	void HandleOnBackPressed ()
	{
		HandleOnCloseClicked(null);
	}

	void HandleOnCloseClicked (GameObject gameObject)
	{
		// Pops, hides and destroys the screen before invoking the callback, so the callback runs
		// with this screen already off UIManager's stack.
		UIManager.PopScreen();
		
		ScreenHolder.SetActive(false);
		Destroy(ScreenHolder);
		
		if (onCompleteAction != null)
			onCompleteAction();
	}
	
	static public void ShowPopUp(string source, Dictionary<string, object> parameters, System.Action onComplete = null)
	{
		BuyBoostersGemsController.onComplete = onComplete;
		
		Source = source;
		
		ProductCode = string.Empty;
		ScreenTitle = string.Empty;
		
		Item1 = string.Empty;
		Item1Amount = string.Empty;
		
		Item2 = string.Empty;
		Item2Amount = string.Empty;
		
		Item3 = string.Empty;
		Item3Amount = string.Empty;
		
		DiscountString = string.Empty;
		
		// With null parameters every field stays empty, and the product lookup below alone decides
		// whether anything is shown.
		if (parameters != null)
		{
			if (parameters.ContainsKey("productCode"))
				ProductCode = string.Empty + parameters["productCode"].ToString();
			
			if (parameters.ContainsKey("screenTitle"))
				ScreenTitle = string.Empty + parameters["screenTitle"].ToString();
			
			if (PengiBillingManager.Instance.IAPInGameProducts.ContainsKey(ProductCode))
			{
				PengiInGameProduct product = PengiBillingManager.Instance.IAPInGameProducts[ProductCode];
			
				// Fewer than three rewards leaves all item fields empty; rewards past the third
				// are not shown.
				if (product.Rewards.Length >= 3)
				{
					Item1 = string.Empty + product.Rewards[0].type.ToString();
					Item1Amount = string.Empty + product.Rewards[0].amonut.ToString();
					
					Item2 = string.Empty + product.Rewards[1].type.ToString();
					Item2Amount = string.Empty + product.Rewards[1].amonut.ToString();
					
					Item3 = string.Empty + product.Rewards[2].type.ToString();
					Item3Amount = string.Empty + product.Rewards[2].amonut.ToString();
				}
			}
			
			if (parameters.ContainsKey("discountString"))
				DiscountString = string.Empty + parameters["discountString"].ToString();
		}
		
				// Only a known product opens the screen. Otherwise onComplete runs at once, so the
				// caller's flow continues without the popup.
				if (PengiBillingManager.Instance.IAPInGameProducts.ContainsKey(ProductCode))
				{
					Application.LoadLevelAdditive (ScreenID);
				}
				else
				{
					Debug.LogError("Error showing the one time promotion dialog - ProductCode=" + ProductCode + " - Not found. source: " + source);
					if (onComplete != null)
						onComplete();
				}
	}
}
