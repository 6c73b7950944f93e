public interface IMAController {
	void OnButtonDown(MAButton button);

	void OnButtonUp(MAButton button);

	void OnButtonClicked(MAButton button);
}
