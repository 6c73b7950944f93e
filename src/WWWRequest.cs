using UnityEngine;

public class WWWRequest : CustomYieldInstruction {
	private readonly WWW www;

	public WWWRequest(WWW www) {
		this.www = www;
	}

	public override bool keepWaiting {
		get { return !www.isDone; }
	}
}
