using UnityEngine;

public class Map : MonoBehaviour
{
	public float MinY;
	public float MaxY;
	public float Deceleration = 10f;

	private bool dragging;
	private float lastMouseY;
	private float velocity;

	public void StopScroll()
	{
		dragging = false;
		velocity = 0f;
	}

	void Update()
	{
		if (!UIManager.IsTopScreen(Application.loadedLevelName))
		{
			StopScroll();
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			dragging = true;
			velocity = 0f;
			lastMouseY = MouseY();
		}
		else if (dragging && Input.GetMouseButton(0))
		{
			float delta = lastMouseY - MouseY();
			velocity = delta / Time.deltaTime;
			Scroll(delta);
			lastMouseY = MouseY();
		}
		else
		{
			dragging = false;
			Scroll(velocity * Time.deltaTime);
			velocity = Mathf.MoveTowards(velocity, 0f, Deceleration * Time.deltaTime);
		}
	}

	float MouseY()
	{
		return Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
	}

	void Scroll(float delta)
	{
		Transform cameraTransform = Camera.main.transform;
		Vector3 position = cameraTransform.position;
		position.y = Mathf.Clamp(position.y + delta, MinY, MaxY);
		cameraTransform.position = position;
	}
}
