using UnityEngine;

public class JpegToSprite : MonoBehaviour {
	public TextAsset JpegImage;
	public float PixelsPerUnit = 100;

	void OnEnable() {
		GetComponent<SpriteRenderer>().sprite = CreateSprite(JpegImage, PixelsPerUnit);
	}

	void OnDisable() {
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null && spriteRenderer.sprite != null) {
			Destroy(spriteRenderer.sprite.texture);
			Destroy(spriteRenderer.sprite);
			spriteRenderer.sprite = null;
		}
	}

	public static Sprite CreateSprite(TextAsset jpegAsset, float pixelsPerUnit) {
		Texture2D texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
		texture.LoadImage(jpegAsset.bytes);
		return CreateSprite(texture, pixelsPerUnit);
	}

	public static Sprite CreateSprite(Texture2D texture, float pixelsPerUnit) {
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), pixelsPerUnit);
	}
}
