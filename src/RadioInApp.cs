using UnityEngine;

public class RadioInApp : MonoBehaviour {
	public tk2dTextMesh PriceTextMesh;
	public tk2dTextMesh AmountTextMesh;
	public GameObject CheckedMark;

	private float priceY;

	public PengiProduct Product { get; private set; }

	public bool IsChecked { get; private set; }

	private void Awake() {
		priceY = PriceTextMesh.transform.localPosition.y;
	}

	public void SetProductData(PengiProduct product) {
		Product = product;
		PriceTextMesh.text = product.GetLocalizedPrice();
		PriceTextMesh.Commit();
		AmountTextMesh.text = product.amount.ToString();
		AmountTextMesh.Commit();
	}

	public void SetChecked(bool isChecked) {
		IsChecked = isChecked;
		CheckedMark.SetActive(isChecked);
	}

	public void SetPriceSize(float size, float offsetY) {
		PriceTextMesh.scale = new Vector3(size, size, 1f);
		Vector3 position = PriceTextMesh.transform.localPosition;
		PriceTextMesh.transform.localPosition = new Vector3(position.x, priceY + offsetY, position.z);
		PriceTextMesh.Commit();
	}
}
