/*
 * Shows a one-time bucket explanation: while enabled the game is paused and the cannon's aim
 * trajectory hidden, the bucket picture matches whether the big-bucket power-up is active, and the
 * button restores both and destroys the object.
 */
using UnityEngine;

public class FirstTimeInBucketController : MonoBehaviour {
    public MAButton GotItButton;
    public GameObject RegularBucket;
    public GameObject BigBucket;

    void Start() {
        GotItButton.OnClicked += HandleOnClicked;
        if(PowerUpBase.IsPowerUpActive(typeof(BigBucketPowerUp))){
            BigBucket.SetActive(true);
        } else {
            RegularBucket.SetActive(true);
        }
    }

    void OnEnable() {
        Singleton<GameManager>.Instance.SetGamePaused(true);

        GameObject cannon = GameObject.FindGameObjectWithTag("Cannon");
        if (cannon)
        {
            cannon.GetComponent<Canon>().HideActiveTrajectory();
        }
    }

    void HandleOnClicked(GameObject gameObject) {
        Singleton<GameManager>.Instance.SetGamePaused(false);

        // The cannon is looked up by tag again and skipped if absent.
        GameObject cannon = GameObject.FindGameObjectWithTag("Cannon");
        if (cannon) {
            cannon.GetComponent<Canon>().ShowActiveTrajectory();
        }

        Destroy(this.gameObject);
    }
}
