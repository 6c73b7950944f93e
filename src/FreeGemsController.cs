/*
 * Shows or hides a free-gems button from the OffersManager flags for its placement. On click, the
 * placement's dialog mode chooses between the offer wall and the free-gems dialog.
 */
using UnityEngine;

public class FreeGemsController : MonoBehaviour
{
	public FreeGemsController.Placement ButtonPlacement;

	public MAButton FreeGemsButton;
	public string   Source = "map";

	private void Start () 
	{
		this.SetState();
	}

	public void SetState()
	{
		var visible = false;

		switch (ButtonPlacement)
		{
			case Placement.Map:
				visible = OffersManager.Instance.ShowOfferWallButtonOnMap;
				break;

			case Placement.Store:
				visible = OffersManager.Instance.ShowOfferWallButtonInStore;
				break;
		}

		FreeGemsButton.gameObject.SetActive(visible);
	}

	private void OnEnable()
	{
		FreeGemsButton.OnClicked += HandleOnClicked;
	}

	private void OnDisable()
	{
		FreeGemsButton.OnClicked -= HandleOnClicked;
	}

	private void HandleOnClicked(GameObject gameObject)
	{
		// OfferWall is only the starting value, because both Placement values override it from
		// OffersManager.
		var mode = FreeGemsMode.OfferWall;

		switch (ButtonPlacement)
		{
			case Placement.Map:
				mode = OffersManager.Instance.DialogModeMap;
				break;

			case Placement.Store:
				mode = OffersManager.Instance.DialogModeStore;
				break;
		}

		switch (mode)
		{
			case FreeGemsMode.OfferWall:
				ShowOfferWall();
				break;

			case FreeGemsMode.Dialog:
				FreeGemsDialogController.Show(Source, null);
				break;
		}
	}

	private void ShowOfferWall()
	{
		// Looks the plugin up at click time; when none exists, the click only logs an error.
		var monetizationPlugin = FindObjectOfType<MonetizationPlugin>();

		if (monetizationPlugin == null)
		{
			Debug.LogError("Cannot find the MonetizationPlugin object!");
		}
		else
		{
			monetizationPlugin.OpenOfferWall(Source);
		}
	}

	public enum Placement
	{
		Map,
		Store
	}
}
