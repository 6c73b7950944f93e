using UnityEngine;

public class SimpleButtonInApp : MonoBehaviour
{
	public MAButton BuyButton;
	public tk2dTextMesh PriceTextMesh;
	public tk2dTextMesh AmountTextMesh;
	public SpriteRenderer IconRenderer;

	public PengiProduct Product { get; private set; }

	public void SetProductData(PengiProduct product, Sprite icon)
	{
		Product = product;
		PriceTextMesh.text = product.GetLocalizedPrice();
		PriceTextMesh.Commit();
		AmountTextMesh.text = product.amount.ToString();
		AmountTextMesh.Commit();
		if (icon != null)
		{
			IconRenderer.sprite = icon;
		}
	}
}
