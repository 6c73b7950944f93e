using System;
using UnityEngine;

public class VisibilityNotifier : MonoBehaviour
{
	public float Height = 10f;

	public event Action<VisibilityNotifier, bool> VisibilityChanged;

	private bool isVisible;

	void Update()
	{
		float bottom = Camera.main.WorldToViewportPoint(transform.position - Vector3.up * Height / 2f).y;
		float top = Camera.main.WorldToViewportPoint(transform.position + Vector3.up * Height / 2f).y;
		bool visible = top > 0f && bottom < 1f;
		if (visible != isVisible)
		{
			isVisible = visible;
			if (VisibilityChanged != null)
			{
				VisibilityChanged(this, visible);
			}
		}
	}
}
