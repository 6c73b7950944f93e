/*
 * Tints every child sprite with Color's RGB but keeps each sprite's own alpha. It does this in
 * Start and again every frame, so later Color changes and animated alpha both show.
 */
using UnityEngine;

public class FireworkColor : MonoBehaviour
{
	public Color Color;

	private SpriteRenderer[] spriteRenderers;

	private void Start()
	{
		spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
		for (int i = 0; i < spriteRenderers.Length; i++)
		{
			spriteRenderers[i].color = new Color(Color.r, Color.g, Color.b, spriteRenderers[i].color.a);
		}
	}

	private void Update()
	{
		for (int i = 0; i < spriteRenderers.Length; i++)
		{
			spriteRenderers[i].color = new Color(Color.r, Color.g, Color.b, spriteRenderers[i].color.a);
		}
	}
}
