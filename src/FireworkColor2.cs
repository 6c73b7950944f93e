/*
 * Tints child sprites with Color at half alpha and destroys its object once the animator's base
 * layer reaches the Finished state. A static counter tracks live instances, incremented in Start
 * and decremented in OnDestroy.
 */
using UnityEngine;

public class FireworkColor2 : MonoBehaviour
{
	private static int activeFireworks;

	public Color Color;

	public Animator animator;

	private SpriteRenderer[] spriteRenderers;

	public static int ActiveFireworks
	{
		get
		{
			return activeFireworks;
		}
	}

	private void Start()
	{
		activeFireworks++;
		spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
		for (int i = 0; i < spriteRenderers.Length; i++)
		{
			spriteRenderers[i].color = new Color(Color.r, Color.g, Color.b, 0.5f);
		}
	}

	private void Update()
	{
		if (animator.GetCurrentAnimatorStateInfo(0).IsName("Finished"))
		{
			Object.Destroy(base.gameObject);
		}
	}

	private void OnDestroy()
	{
		activeFireworks--;
	}
}
