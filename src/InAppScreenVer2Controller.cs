/*
 * Shows a gem purchase screen in which each product has its own SimpleButtonInApp with a buy
 * button. ShowScreen stores the screen type and analytics source statically and loads the scene
 * additively. Awake collects the active product codes and hides the payment methods icon, and
 * Start registers the screen, assigns products to buttons and subscribes the handlers. A buy click
 * purchases the product of the clicked button, and a successful purchase evaluates
 * purchase_success rules once the "AndroidPopUp" object dispatches "complete". Closing, by button
 * or back press, pops the screen and destroys its holder.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppScreenVer2Controller : MonoBehaviour
{
    private const string ScreenID = "InAppsGemsVer2";

    public static IAPScreenType TypeOfIAPScreen;

    public GameObject ScreenHolder;
    public GameObject CloseButton;
    public SimpleButtonInApp[] SimpleButtons;

    public static string Source;
    /// <summary>
    /// Active product codes in IAPScreenProducts enumeration order, rebuilt on every Awake.
    /// </summary>
    private static string[] gemProductOrder;
    public GameObject PaymentMethodsIcon;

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
            if (keyValuePair.Value.is_active)
            {
                gemProductNames.Add(keyValuePair.Value.code);
            }
        }

        gemProductOrder = gemProductNames.ToArray();
        
        
        PaymentMethodsIcon.SetActive(false);
    }

    private void Start()
    {
        UIManager.PushScreen(ScreenID, false);

        AnalyticsManager.Instance.Track("in_app_screen", new Dictionary<string, string>
        {
            {"source", Source}
        });
        UpdateProductList();
        CloseButton.GetComponent<MAButton>().OnClicked += HandleOnCloseClicked;

        // Every buy button shares one handler; the handler tells the clicked button apart by the
        // sender passed to it.
        for (int i = 0; i < SimpleButtons.Length; i++)
        {
            SimpleButtons[i].BuyButton.OnClicked += HandleOnBuyClicked;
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

    private void HandleOnBuyClicked(GameObject sender)
    {
        UIUtils.ShowLoading();
        // The sender's parent must carry the SimpleButtonInApp, so each buy button has to sit
        // directly under its product button; if the product is null, no purchase starts.
        var product = sender.transform.parent.GetComponent<SimpleButtonInApp>().Product;
        if (product != null)
        {
            Singleton<PengiBillingManager>.Instance.Purchase(product.code, Source, delegate(
                PengiBillingManager.PurchaseStatus status, string sku, bool isSuccess, bool isCanceled)
            {
                if (isSuccess)
                {
                    Singleton<PengiBillingManager>.Instance.ShowSuccessfulPurchaseResponse(status, product, null);
                    // The Ask status shows the success response but does not arm the
                    // purchase_success rules.
                    if (status != PengiBillingManager.PurchaseStatus.Ask)
                    {
                        OnPurchaseSuccess(product);
                    }
                }
                else if (!isCanceled)
                {
                    NativeNotification.Show("Purchase failed", "Please try again later");
                }

                // Hides the loading indicator for every outcome of the purchase.
                UIUtils.HideLoading();
            });
        }
    }

    private void OnPurchaseSuccess(PengiProduct product)
    {
        // Holds the purchase_success rules until the AndroidPopUp object's EventDispatcher raises
        // "complete".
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
        // Unsubscribes each buy button and skips any that is already null.
        for (int i = 0; i < SimpleButtons.Length; i++)
        {
            MAButton maButton = SimpleButtons[i].BuyButton;
            if (maButton != null)
            {
                maButton.OnClicked -= HandleOnBuyClicked;
            }
        }
        
        MAButton closeMaButton = CloseButton.GetComponent<MAButton>();
        if (closeMaButton != null)
        {
            closeMaButton.OnClicked -= HandleOnCloseClicked;
        }
    }

    private void HandleOnCloseClicked(GameObject gameObject)
    {
        UIManager.PopScreen();
        ScreenHolder.SetActive(false);
        Destroy(ScreenHolder);
    }


    private void UpdateProductList()
    {
        switch (TypeOfIAPScreen)
        {
            case IAPScreenType.Coins:
            {
                break;
            }
            case IAPScreenType.Gems:
            {
                // Only the Gems type fills the buttons.
                UpdateForProductOrder(gemProductOrder,
                    SettingsData.GetDefault("inapp_store_gems_default_product", string.Empty));

                break;
            }
        }
    }

    private void UpdateForProductOrder(string[] productOrder, string defaultProduct)
    {
        // Uses the smaller of the two counts. With 6 products and 4 buttons, the first 4 products
        // are shown; with 2 products, buttons 3 and 4 are left unset.
        var maxIndex = Mathf.Min(productOrder.Length, SimpleButtons.Length);
        for (var index = 0; index < maxIndex; index++)
        {
            var productCode = productOrder[index];
            // Relies on each product's code also being its key in IAPScreenProducts.
            var product = Singleton<PengiBillingManager>.Instance.IAPScreenProducts[productCode];
            SimpleButtons[index].SetProductData(product, null);
        }
    }

    public enum IAPScreenType
    {
        Coins,
        Gems
    }
}
