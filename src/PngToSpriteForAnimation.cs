using UnityEngine;

public class PngToSpriteForAnimation : MonoBehaviour {
	public TextAsset[] PngFrames;
	public float PixelsPerUnit = 100;
	public Vector2 Pivot = new Vector2(0.5f, 0.5f);
	public int Frame;

	private Sprite[] sprites;
	private SpriteRenderer spriteRenderer;

	public void Apply() {
		spriteRenderer = GetComponent<SpriteRenderer>();
		sprites = new Sprite[PngFrames.Length];
		for (int i = 0; i < PngFrames.Length; i++) {
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(PngFrames[i].bytes);
			sprites[i] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Pivot, PixelsPerUnit);
		}
		ShowFrame();
	}

	void LateUpdate() {
		ShowFrame();
	}

	private void ShowFrame() {
		if (sprites == null || sprites.Length == 0 || spriteRenderer == null) {
			return;
		}
		spriteRenderer.sprite = sprites[Mathf.Clamp(Frame, 0, sprites.Length - 1)];
	}
}
