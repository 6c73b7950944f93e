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
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			prevColor = sprite.color;
			sprite.color = color;
			BaseSprite = pegComponent.SpriteWhiteOn;
			sprite.sprite = BaseSprite;
			pegComponent.HasControlOnColor = false;

			PegOverlay.SetActive( true );
			PegOverlay.GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	public void RestorecColor( bool shouldChangeMode = true )
	{
		Pinn pegComponent = GetComponent<Pinn>();
		pegComponent.HasControlOnColor = true;
		if (shouldChangeMode) 
		{
			pegComponent.SetMode( prevMode );
		}
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		sprite.color = prevColor;
		pegComponent.RefreshVisuals();
		PegOverlay.SetActive( false );
	}

	public void SetTopSortingLayer()
	{
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		renderer.sortingLayerID = GameDarkScreen.darkLayerID;

		renderer = PegOverlay.GetComponent<SpriteRenderer>();
		renderer.sortingLayerID = GameDarkScreen.darkLayerID;
	}
}
