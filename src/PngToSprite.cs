using UnityEngine;

public class PngToSprite : MonoBehaviour {
	public TextAsset PngImage;
	public float PixelsPerUnit = 100;
	public Vector2 Pivot = new Vector2(0.5f, 0.5f);

	private Sprite sprite;

	public Sprite GetSprite() {
		if (sprite == null) {
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(PngImage.bytes);
			sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Pivot, PixelsPerUnit);
		}
		return sprite;
	}

	public void Apply() {
		GetComponent<SpriteRenderer>().sprite = GetSprite();
	}
}
