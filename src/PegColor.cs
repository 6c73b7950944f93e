/*
 * Temporarily recolors a peg. SetColor records the Pinn's mode and the renderer's color, switches
 * to the white sprite with the given tint, takes color control from the Pinn and shows the
 * overlay; RestorecColor undoes these steps. Calls must pair, because a second SetColor would
 * record the tint as the color to restore.
 */
using UnityEngine;

public class PegColor : MonoBehaviour
{
	public GameObject PegOverlay;

	private Sprite BaseSprite;
	private Pinn.PegMode prevMode;
	private Color prevColor;

	void Start()
	{
		PegOverlay.SetActive( false );
	}

	public void SetColor( Color color, bool changeMode = true )
	{
		Pinn pegComponent = GetComponent<Pinn>();
		if (pegComponent != null)
		{
			prevMode = pegComponent.Mode;
			if (changeMode) 
			{
				pegComponent.SetMode( Pinn.PegMode.White );
			}
			SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
			prevColor = spriteRenderer.color;
			spriteRenderer.color = color;
			BaseSprite = pegComponent.SpriteWhiteOn;
			spriteRenderer.sprite = BaseSprite;
			pegComponent.HasControlOnColor = false;

			PegOverlay.SetActive( true );
			PegOverlay.GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	/// <summary>
	/// Expects a Pinn on the object; once color control is handed back, RefreshVisuals lets the
	/// Pinn redraw its own sprite.
	/// </summary>
	public void RestorecColor( bool shouldChangeMode = true )
	{
		Pinn pegComponent = GetComponent<Pinn>();
		pegComponent.HasControlOnColor = true;
		if (shouldChangeMode) 
		{
			pegComponent.SetMode( prevMode );
		}
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.color = prevColor;
		pegComponent.RefreshVisuals();
		PegOverlay.SetActive( false );
	}

	public void SetTopSortingLayer()
	{
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		// The peg and its overlay move to the same layer so the overlay keeps drawing along with
		// the peg.
		renderer.sortingLayerID = GameDarkScreen.darkLayerID;

		renderer = PegOverlay.GetComponent<SpriteRenderer>();
		renderer.sortingLayerID = GameDarkScreen.darkLayerID;
	}
}
