/*
 * Shows a discounted limited-time offer screen and runs its purchase. ShowPopUp stores the source
 * and completion callback in static fields, logs an analytics event and loads the screen's scene
 * additively. If the offer's product code is missing from the billing catalogue, it instead calls
 * the callback at once. Once loaded, Start pushes the screen, copies the callback into the
 * instance and fills the texts from OffersManager, while Update keeps the countdown current.
 * Close, back and a confirmed purchase all end in HandleOnCloseClicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LimitedTimePromotionController : MonoBehaviour
{
    const string ScreenID = "LimitedTimePromotion";

    public GameObject ScreenHolder;

    public MAButton CloseButton;
    public MAButton BuyButton;
    public tk2dTextMesh[] TitleTextMeshes;
    public tk2dTextMesh[] DiscountTextMeshes;

    public tk2dTextMesh AmountTextMesh;
    public tk2dTextMesh OldPriceTextMesh;
    public tk2dTextMesh NewPriceTextMesh;
    public tk2dTextMesh CounterTextMesh;

    public Sprite GemsIcon;

    /// <summary>
    /// Static because ShowPopUp sets it before the scene, and so this instance, exists; Start reads
    /// it.
    /// </summary>
    static Action onComplete;
    Action onCompleteAction;
    static string Source;

    void Start()
    {
        UIManager.PushScreen(ScreenID, false);
        // Copying here keeps this screen's callback even if a later ShowPopUp overwrites the
        // static field.
        onCompleteAction = onComplete;

        foreach (var textMesh in TitleTextMeshes)
        {
            textMesh.text = "" + OffersManager.Instance.LimitedOfferScreenTitle;
        }

        foreach (var discountMesh in DiscountTextMeshes)
        {
            discountMesh.text = "" + OffersManager.Instance.LimitedOfferDiscountString;
        }

        if (AmountTextMesh)
        {
            AmountTextMesh.text = "" + OffersManager.Instance.LimitedOfferGemsAmount;
        }

        InitPrice("" + OffersManager.Instance.LimitedOfferProductCode, "" + OffersManager.Instance.LimitedOfferDiscount);
    }

    void Update()
    {
        // This is rewritten every frame so the countdown ticks while the screen is open. Unlike
        // the meshes checked in Start and InitPrice, CounterTextMesh must be assigned.
        CounterTextMesh.text = OffersManager.Instance.TimeUntilLimitedOfferEndAsText(@"mm\:ss");
    }

    /// <summary>
    /// Shows the store price and an old price found by dividing it by the discount. For a price
    /// value "4.99" and a discount "0.5", 4.99 / 0.5 = 9.98, which is rounded up to 10 and shown
    /// after the currency symbol. The indexer needs the product code to exist, which ShowPopUp
    /// checks before loading the scene.
    /// </summary>
    void InitPrice(string productCode, string discountString)
    {
        var product = PengiBillingManager.Instance.IAPInGameProducts[productCode];

        if (NewPriceTextMesh)
        {
            NewPriceTextMesh.text = product.GetLocalizedPrice();
        }               

        float discountValue;
        if (!float.TryParse(discountString, out discountValue))
        {
            // This fallback applies when the discount text does not parse, and it makes the old
            // price double the new one.
            discountValue = 0.5f;
        }

        var priceString = product.GetLocalizedPriceValue();
        float priceValue;
        if (!float.TryParse(priceString, out priceValue))
        {
            // If the price text does not parse, the old price becomes ceil(1 / discount), which is
            // 2 with the 0.5 fallback.
            priceValue = 1f;
        }

        if (OldPriceTextMesh)
        {
            OldPriceTextMesh.text = "" + product.GetLocalizedPriceSymbol() + Mathf.CeilToInt(priceValue / discountValue);
        }
    }

    void OnEnable()
    {
        // These subscriptions are undone in OnDisable, so a destroyed screen no longer reacts to
        // the shared back-button event.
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

    void HandleOnBuyClicked(GameObject gameObject)
    {
        // The loading indicator stays until the purchase callback hides it, whichever way the
        // purchase ends.
        UIUtils.ShowLoading();

        var product = PengiBillingManager.Instance.IAPInGameProducts[OffersManager.Instance.LimitedOfferProductCode];

        AnalyticsManager.Instance.Track("limited_offer_buy", new Dictionary<string, string> 
        { 
            { "product_id", OffersManager.Instance.LimitedOfferProductCode }, 
            { "title", OffersManager.Instance.LimitedOfferScreenTitle },
            { "amount", OffersManager.Instance.LimitedOfferGemsAmountTotal },
            { "discount", OffersManager.Instance.LimitedOfferDiscount },
            { "discount_string", OffersManager.Instance.LimitedOfferDiscountString },
            { "event_name", Source }
        });
        var sourceInAnalyticsParam = "limited_offer_" + Source;
        PengiBillingManager.Instance.Purchase(OffersManager.Instance.LimitedOfferProductCode, sourceInAnalyticsParam, (status, sku, isSuccess, isCanceled) =>
        {
            // On success the confirmation is shown, and this screen closes only once that is
            // dismissed. A cancel shows nothing, and any other failure shows a native notice.
            if (isSuccess)
            {
                PengiBillingManager.Instance.ShowSuccessfulPurchaseResponse(status, product, OnPurchaseNotificationClosed);
            }
            else if(!isCanceled)
            {
                NativeNotification.Show("Purchase failed", "Please try again later");
            }
            UIUtils.HideLoading();
        });
    }

    void OnPurchaseNotificationClosed(bool result)
    {
        // The user may already have closed the screen. A destroyed holder tests false in Unity, so
        // the close is not run twice.
        if (ScreenHolder)
        {
            HandleOnCloseClicked(null);
        }
    }

    void HandleOnBackPressed()
    {
        HandleOnCloseClicked(null);
    }

    /// <summary>
    /// The screen leaves the UI stack and is destroyed before the callback runs.
    /// </summary>
    void HandleOnCloseClicked(GameObject gameObject)
    {
        UIManager.PopScreen();
        ScreenHolder.SetActive(false);
        Destroy(ScreenHolder);

        if (onCompleteAction != null)
        {
            onCompleteAction();
        }
    }

    public static void ShowPopUp(string source, Action onComplete = null)
    {
        LimitedTimePromotionController.onComplete = onComplete;

        Source = source;
        if (PengiBillingManager.Instance.IAPInGameProducts.ContainsKey(OffersManager.Instance.LimitedOfferProductCode))
        {
            var additionalTrackingParams = new Dictionary<string, string>();
            additionalTrackingParams.Add("source", Source);
            additionalTrackingParams.Add("product_id", "" + OffersManager.Instance.LimitedOfferProductCode);
            additionalTrackingParams.Add("title", "" + OffersManager.Instance.LimitedOfferScreenTitle);
            additionalTrackingParams.Add("amount", "" + OffersManager.Instance.LimitedOfferGemsAmount);
            additionalTrackingParams.Add("discount", "" + OffersManager.Instance.LimitedOfferDiscount);
            additionalTrackingParams.Add("discount_string", "" + OffersManager.Instance.LimitedOfferDiscountString);

            AnalyticsManager.Instance.Track("limited_offer_popup", additionalTrackingParams);
            Application.LoadLevelAdditive(ScreenID);
        }
        else
        {
            Debug.LogError("Can't open Limited Time Promotion window - ProductCode=" + OffersManager.Instance.LimitedOfferProductCode + " - Not found. source: " + source);
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
