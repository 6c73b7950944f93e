/*
 * Gives the cannon the triangle ball for one turn: the constructor loads the named prefab from
 * Resources, activation swaps it into the cannon, deactivation restores the cannon's ball and
 * switches the power-up off, and turn ends go to the TriangleConfig component on the shared
 * configuration object.
 */
using UnityEngine;
public class TrianglePowerUp : NextTurnPowerUp
{
    private const float MAX_VELOCITY_FOR_CAMERA_SHAKE = 6f;
    private const float MAX_SHAKE_MAGNITUDE = 0.1f;
    private const int POWERUP_TURNS = 1;

    GameObject TriangleBallPrefab;

    static GameObject originalBallPrefab;
    static Sprite originalBallSprite;


    public TrianglePowerUp(string prefabName) : base(POWERUP_TURNS, true)
    {
        ShouldHandleTurnEnd = true;
        TriangleBallPrefab = Resources.Load<GameObject>(prefabName);
    }

    protected override void OnPowerUpActivated()
    {
        base.OnPowerUpActivated();

        GameManager.Instance.Canon.ReplaceBall(TriangleBallPrefab);
    }

    protected override void OnPowerUpDeactivated()
    {
        base.OnPowerUpDeactivated();
        GameManager.Instance.Canon.RestoreBall();
        // Zeroing the turn count before SetActive(false) leaves no turn of this power-up pending.
        TurnsLeft = 0;
        SetActive(false);
    }

    protected override void HandleTurnEnd(System.Action turnEndCallback)
    {
        // The config receives turnEndCallback and decides when to invoke it; this class never
        // calls it directly.
        PowerUp.ConfigurationGameObject.GetComponent<TriangleConfig>().OnTurnEnd(turnEndCallback);
    }
}
