/*
 * Keeps a running score from GameManager.OnScoreChanged deltas and shows it on a tk2d text mesh.
 */
using UnityEngine;

public class ScoreCounter : MonoBehaviour
{
    public tk2dTextMesh Mesh;
    public int CurrentScore;

    private void Start()
    {
        // Resets any inspector value so the count starts at zero before any deltas arrive.
        CurrentScore = 0;

        UpdateScoreMesh();

        GameManager.OnScoreChanged += HandleScoreChanged;
    }

    private void OnDestroy()
    {
        // Unsubscribes so the static event no longer calls into this destroyed object.
        GameManager.OnScoreChanged -= HandleScoreChanged;
    }

    private void HandleScoreChanged(int delta)
    {
        CurrentScore += delta;
        UpdateScoreMesh();
    }

   private void UpdateScoreMesh()
   {
       Mesh.text = string.Format("{0:n0}", CurrentScore);
       Mesh.Commit();
   }
}
