/*
 * Shows a purchase screen for gem products, with one radio button per product and a single buy
 * button. ShowScreen stores the screen type and analytics source in static fields and loads the
 * screen's scene additively. Awake then collects the codes of active products, and Start registers
 * the screen, fills the radio buttons and wires the button handlers. A purchase starts from the
 * checked radio button through PengiBillingManager.Purchase, and on success the follow-up rules
 * run once the "AndroidPopUp" object dispatches "complete". Closing, by button or back press, pops
 * the screen, destroys its holder and evaluates "store_closed" rules.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppScreenController : MonoBehaviour
{
    private const string ScreenID = "InAppsGems";

    /// <summary>
    /// Read by UpdateProductList in Start, so ShowScreen sets it before loading the scene.
    /// </summary>
    public static IAPScreenType TypeOfIAPScreen;

    public GameObject ScreenHolder;
    public GameObject[] RadioButtons;
    public GameObject CloseButton;
    public MAButton BuyButton;

    public static string Source;
    /// <summary>
    /// Codes of active products in the enumeration order of IAPScreenProducts; static, and rebuilt
    /// on every Awake.
    /// </summary>
    private static string[] gemProductOrder;

    public static void ShowScreen(IAPScreenType typeOfIAPScreen, string source)
    {
        TypeOfIAPScreen = typeOfIAPScreen;
        Source = source;
        Application.LoadLevelAdditive(ScreenID);
    }

    private void Awake()
    {
        List<string> gemProductNames = new List<string>();
        foreach (KeyValuePair<string, PengiProduct> keyValuePair in Singleton<PengiBillingManager>.Instance.IAPScreenProducts)
        {
            // Inactive products are skipped, so the radio buttons only ever receive active ones.
            if (keyValuePair.Value.is_active)
            {
                gemProductNames.Add(keyValuePair.Value.code);
            }
        }

        gemProductOrder = gemProductNames.ToArray();
    }

    private void Start()
    {
        UIManager.PushScreen(ScreenID, false);

        AnalyticsManager.Instance.Track("in_app_screen", new Dictionary<string, string>
        {
            {"source", Source}
        });
        UpdateProductList();
        BuyButton.OnClicked += HandleOnBuyClicked;
        CloseButton.GetComponent<MAButton>().OnClicked += HandleOnCloseClicked;
        for (int i = 0; i < RadioButtons.Length; i++)
        {
            RadioButtons[i].GetComponent<MAButton>().OnClicked += HandleRadioOnClicked;
        }
    }

    private void OnEnable()
    {
        AppHelper.OnBackPressed += HandleOnBackPressed;
    }

    private void OnDisable()
    {
        AppHelper.OnBackPressed -= HandleOnBackPressed;
    }

    private void HandleOnBackPressed()
    {
        HandleOnCloseClicked(null);
    }

    private void HandleOnBuyClicked(GameObject gameObject)
    {
        UIUtils.ShowLoading();
        // Null when no radio button is checked, in which case no purchase is started.
        PengiProduct product = GetSelectedProduct();
        if (product != null)
        {
            Singleton<PengiBillingManager>.Instance.Purchase(product.code, Source, delegate(
                PengiBillingManager.PurchaseStatus status, string sku, bool isSuccess, bool isCanceled)
            {
                if (isSuccess)
                {
                    Singleton<PengiBillingManager>.Instance.ShowSuccessfulPurchaseResponse(status, product, null);
                    // For the Ask status the success response is still shown, but the
                    // purchase_success rules are not armed.
                    if (status != PengiBillingManager.PurchaseStatus.Ask)
                    {
                        OnPurchaseSuccess(product);
                    }
                }
                else if (!isCanceled)
                {
                    NativeNotification.Show("Purchase failed", "Please try again later");
                }

                // Runs for success, failure and cancel alike, hiding the loading indicator shown
                // on the click.
                UIUtils.HideLoading();
            });
        }
    }

    private void OnPurchaseSuccess(PengiProduct product)
    {
        // Defers the purchase_success rules until the EventDispatcher on the scene object named
        // "AndroidPopUp" raises "complete".
        EventDispatcher eventDispatcher = GameObject.Find("AndroidPopUp").GetComponent<EventDispatcher>();
        eventDispatcher.addEventListener("complete",
            delegate(CEvent ce) { PostPurchaseSuccess(product); });
    }

    private void PostPurchaseSuccess(PengiProduct product)
    {
        Singleton<ActionManager>.Instance.EvaluateRules("purchase_success", null, new Dictionary<string, object>()
        {
            { "productCode", product.code },
        });
    }

    private void OnDestroy()
    {
        for (int i = 0; i < RadioButtons.Length; i++)
        {
            MAButton maButton = RadioButtons[i].GetComponent<MAButton>();
            if (maButton != null)
            {
                maButton.OnClicked -= HandleRadioOnClicked;
            }
        }

        MAButton closeMaButton = CloseButton.GetComponent<MAButton>();
        if (closeMaButton != null)
        {
            closeMaButton.OnClicked -= HandleOnCloseClicked;
        }

        BuyButton.OnClicked -= HandleOnBuyClicked;

        // Frees assets that are no longer referenced now that the screen is going away.
        Resources.UnloadUnusedAssets();
    }

    private void HandleRadioOnClicked(GameObject clickedGameObject)
    {
        // Checks the clicked button and unchecks all the others, so after any click exactly one
        // product is selected.
        for (int i = 0; i < RadioButtons.Length; i++)
        {
            if (RadioButtons[i] == clickedGameObject)
            {
                RadioButtons[i].GetComponent<RadioInApp>().SetChecked(true);
            }
            else
            {
                RadioButtons[i].GetComponent<RadioInApp>().SetChecked(false);
            }
        }
    }

    private void HandleOnCloseClicked(GameObject gameObject)
    {
        UIManager.PopScreen();
        ScreenHolder.SetActive(false);
        Destroy(ScreenHolder);

        Singleton<ActionManager>.Instance.EvaluateRules("store_closed");
    }


    private void UpdateProductList()
    {
        // Only the Gems type fills the buttons; the default product code comes from settings, with
        // string.Empty passed as the fallback.
        switch (TypeOfIAPScreen)
        {
            case IAPScreenType.Coins:
            {
                break;
            }
            case IAPScreenType.Gems:
            {
                UpdateForProductOrder(gemProductOrder,
                    SettingsData.GetDefault("inapp_store_gems_default_product", string.Empty));

                break;
            }
        }

        // Runs for every screen type, after the buttons have received their price texts.
        AdjustPriceVisualProperties();
    }

    private void AdjustPriceVisualProperties()
    {
        int textLength = 0;
        foreach (GameObject radioButton in RadioButtons)
        {
            int textLengthOfCurrent = radioButton.GetComponent<RadioInApp>().PriceTextMesh.text.Length;
            if (textLengthOfCurrent > textLength)
            {
                textLength = textLengthOfCurrent;
            }
        }

        // Shrinks the price on every button, not just the long one, so all prices stay the same
        // size. For example, a longest price of "$19.99" has 6 characters and triggers this, while
        // "$9.99" with 5 does not.
        if (textLength >= 6)
        {
            foreach (GameObject radioButton in RadioButtons)
            {
                radioButton.GetComponent<RadioInApp>().SetPriceSize(0.55f, 0.04f);
            }
        }
    }

    private void UpdateForProductOrder(string[] productOrder, string defaultProduct)
    {
        // Fills only as many buttons as there are both products and buttons. With 5 products and 4
        // buttons the fifth product is not shown; with 3 products the fourth button keeps whatever
        // data it had.
        var maxIndex = Mathf.Min(productOrder.Length, RadioButtons.Length);
        for (var index = 0; index < maxIndex; index++)
        {
            var productCode = productOrder[index];
            // Looks the product up by its code, so each code must also be its key in
            // IAPScreenProducts.
            var product = Singleton<PengiBillingManager>.Instance.IAPScreenProducts[productCode];
            RadioButtons[index].GetComponent<RadioInApp>().SetProductData(product);

            // Only the product that matches the settings default starts checked; if none matches,
            // no button is checked and buying does nothing until the player picks one.
            if (productCode.Equals(defaultProduct))
            {
                RadioButtons[index].GetComponent<RadioInApp>().SetChecked(true);
            }
        }
    }

    private PengiProduct GetSelectedProduct()
    {
        // Returns the product of the first checked button in array order, or null when none is
        // checked; buttons without a RadioInApp are skipped.
        foreach (GameObject radioButton in RadioButtons)
        {
            var radioInApp = radioButton.GetComponent<RadioInApp>();
            if (radioInApp != null && radioInApp.IsChecked)
            {
                return radioInApp.Product;
            }
        }

        return null;
    }

    public enum IAPScreenType
    {
        Coins,
        Gems
    }
}
