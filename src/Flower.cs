using UnityEngine;

public class Flower : MonoBehaviour {
	public enum ChildType {
		Peg,
		Bumper,
		Rubber
	}

	public Transform ChildObstacle;
	public ChildType ChildObstacleType;
	public bool StartVisible = true;
	public float VisibleTime = 3;
	public float HiddenTime = 3;
	public float DelayTime;
	public bool IsWhite;

	private bool visible;
	private float timer;
	private Animator animator;

	void Start() {
		animator = GetComponent<Animator>();
		if (animator != null) {
			animator.SetBool("IsWhite", IsWhite);
		}
		timer = -DelayTime;
		SetVisible(StartVisible);
	}

	void Update() {
		if (Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Paused) {
			return;
		}
		timer += Time.deltaTime;
		float period = visible ? VisibleTime : HiddenTime;
		if (timer >= period) {
			timer -= period;
			SetVisible(!visible);
		}
	}

	private void SetVisible(bool isVisible) {
		visible = isVisible;
		ChildObstacle.localScale = isVisible ? Vector3.one : Vector3.zero;
		if (animator != null) {
			animator.SetBool("Visible", isVisible);
		}
	}
}
