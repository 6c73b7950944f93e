/*
 * Launches the rigidbody at a random slant: 0.6–2 units sideways, either way, and 5–8 up.
 */
using UnityEngine;

public class BallStartDirection : MonoBehaviour
{
	void Start ()
	{
		float LEFT_RIGHT = 1;
		if (UnityEngine.Random.value >= 0.5f)
			LEFT_RIGHT *= -1; 

		GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range (0.6f, 2f)*LEFT_RIGHT, UnityEngine.Random.Range (5f, 8f));
	}
}
