using UnityEngine;

public class MakeItRainPowerUp : PowerUpBase {
	private const int NUMBER_OF_BALLS = 5;
	private const float TOP_OFFSET = 0.5f;

	public override void ApplyPowerUp() {
		GameObject ball = Resources.Load("Ball") as GameObject;
		Vector3 topLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		Vector3 topRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

		for (int i = 0; i < NUMBER_OF_BALLS; i++) {
			GameObject obj = GameObject.Instantiate(ball) as GameObject;
			obj.transform.position = new Vector3(Mathf.Lerp(topLeft.x, topRight.x, (i + 0.5f) / NUMBER_OF_BALLS), topLeft.y - TOP_OFFSET, 0);
			obj.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-1f, 1f), 0);
			obj.GetComponent<Rigidbody2D>().gravityScale = 1f;
		}
	}
}
