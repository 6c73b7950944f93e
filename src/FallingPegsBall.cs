/*
 * Listens to its Ball for newly hit pegs and tells each peg's FallingPeg it was hit. Each one is
 * then queued in the scene's FallingPegsHelper. A level-completing peg not already hit is first
 * marked complete for this mode.
 */
using UnityEngine;

public class FallingPegsBall : MonoBehaviour {
	FallingPegsHelper helper;
    
    void Start() {
		helper = FindObjectOfType<FallingPegsHelper>();
    }

    void OnEnable() {
		GetComponent<Ball>().OnBallHitNewPeg += HandleOnBallHitNewPeg;
	}

	void OnDisable() {
		GetComponent<Ball>().OnBallHitNewPeg -= HandleOnBallHitNewPeg;
	}

	void HandleOnBallHitNewPeg(Pinn pegScript, bool isHit)
	{
		if (pegScript != null)
		{
			if (pegScript.CompletesLevel && !isHit)
			{
				DecrementPegCount(pegScript);
			}
			var fp = pegScript.GetComponent<FallingPeg>();
			fp.OnHit();
			helper.AddPeg(fp);
		}
	}
	
	void DecrementPegCount(Pinn peg) {
		peg.SetPegAsCompleteForFallingPegs();
	}
}
