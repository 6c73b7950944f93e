/*
 * Shows a map button with a countdown to the end of the current limited-time offer; a click opens
 * the promotion popup, and the button hides itself once the offer has ended.
 */
using UnityEngine;

public class LimitedTimePromotionButtonController : MonoBehaviour
{
    public static LimitedTimePromotionButtonController Instance;

    public MAButton OpenWindowButton;
    public tk2dTextMesh CounterTextMesh;
    public string Source = "map";

    void Start()
    {
        // Instance is set only in Start, so EnableButton does nothing before this button has
        // started once.
        Instance = this;
        if (OffersManager.Instance.IsCurrentLimitedTimeOfferEnded())
        {
            gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        OpenWindowButton.OnClicked += HandleOnOpenWindowClicked;
    }

    private void OnDisable()
    {
        OpenWindowButton.OnClicked -= HandleOnOpenWindowClicked;
    }

    private void Update()
    {
        CounterTextMesh.text = OffersManager.Instance.TimeUntilLimitedOfferEndAsText("mm\\:ss");
        if (OffersManager.Instance.IsCurrentLimitedTimeOfferEnded())
        { 
            // Deactivating stops Update and, through OnDisable, the click handler, until
            // EnableButton reactivates the button.
            gameObject.SetActive(false);
        }
    }

    private void HandleOnOpenWindowClicked(GameObject gameObject)
    {
        LimitedTimePromotionController.ShowPopUp(Source, null);
    }

    public static void EnableButton()
    {
        if (Instance != null)
        {
            Instance.gameObject.SetActive(true);
        }
    }
}
