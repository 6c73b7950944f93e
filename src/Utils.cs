using System;
using UnityEngine;

public static class Utils {
	private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static int BoolToInt(bool value) {
		return value ? 1 : 0;
	}

	public static bool IntToBool(int value) {
		return value != 0;
	}

	public static bool IsExplodable(this GameObject gameObject) {
		return gameObject != null && gameObject.GetComponent<Explodable>() != null;
	}

	public static bool PreventAppearance(Transform transform) {
		for (Transform parent = transform.parent; parent != null; parent = parent.parent) {
			if (parent.GetComponent<PreventChildAppearance>() != null) {
				return true;
			}
		}
		return false;
	}

	public static DateTime UnixTimeStampToDateTime(double unixTimeStamp) {
		return UnixEpoch.AddSeconds(unixTimeStamp);
	}

	public static Vector3 ClampPositionWithScreenMargin(Vector3 position, float margin) {
		Camera camera = Camera.main;
		if (camera == null) {
			return position;
		}

		Vector3 bottomLeft = camera.ScreenToWorldPoint(Vector3.zero);
		Vector3 topRight = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));

		position.x = ClampWithMargin(position.x, bottomLeft.x, topRight.x, margin);
		position.y = ClampWithMargin(position.y, bottomLeft.y, topRight.y, margin);
		return position;
	}

	private static float ClampWithMargin(float value, float min, float max, float margin) {
		if (max - min <= margin * 2f) {
			return (min + max) * 0.5f;
		}
		return Mathf.Clamp(value, min + margin, max - margin);
	}

	public static float easeInOutQuad(float start, float end, float value) {
		value /= 0.5f;
		end -= start;
		if (value < 1f) {
			return end * 0.5f * value * value + start;
		}
		value--;
		return -end * 0.5f * (value * (value - 2f) - 1f) + start;
	}

	public static Vector3 easeSineX3SineOut(Vector2 start, Vector2 end, float value) {
		float sine = Mathf.Sin(Mathf.Clamp01(value) * Mathf.PI * 0.5f);
		return new Vector3(Mathf.Lerp(start.x, end.x, sine * sine * sine), Mathf.Lerp(start.y, end.y, sine), 0f);
	}

	public static string ReverseRTLString(string text) {
		if (string.IsNullOrEmpty(text)) {
			return text;
		}

		bool hasRTL = false;
		foreach (char c in text) {
			if ((c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF')) {
				hasRTL = true;
				break;
			}
		}

		if (!hasRTL) {
			return text;
		}

		char[] chars = text.ToCharArray();
		Array.Reverse(chars);
		return new string(chars);
	}
}
