/*
 * Booster that splits a shot into three balls. After ApplyBooster, the first Pinn.OnPegHit spawns
 * two extra balls at the main ball. Once a ball destruction leaves no ball active, the booster
 * ends through BoostFinished. Both static events are subscribed only while no ball is active,
 * either at once in ApplyBooster or later from Update.
 */
using UnityEngine;

public class ThreeBallsBooster : BoosterBase 
{
    private bool addedEvents;
    private bool canSplit;
    private bool activated;
    private AudioClip createdSound;

    private void Start()
    {
        // Needs an active object named ThreeBalls carrying ThreeBallsData; its Created clip is
        // played when the balls split.
        GameObject obj = GameObject.Find("ThreeBalls");
        ThreeBallsData data = obj.GetComponent<ThreeBallsData>();


        createdSound = data.Created;
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void Update()
    {
        // Subscribing is held back while a ball is in play, so the ball already in flight can
        // neither split nor end the booster.
        if (activated && !addedEvents && !Ball.IsActive)
        {
            addedEvents = true;
            Ball.OnDestroyed += OnBallDestroyed;
            Pinn.OnPegHit += HandleOnPegHit;
        }
    }
    
    public override void ApplyBooster()
    {
        activated = true;
        canSplit = true;
        addedEvents = false;
        if (!Ball.IsActive)
        {
            addedEvents = true;
            Ball.OnDestroyed += OnBallDestroyed;
            Pinn.OnPegHit += HandleOnPegHit;
        }
      
    }

    private void HandleOnPegHit()
    {
        if (activated && canSplit)
        {
            canSplit = false;
            // The spawn point is the main ball's 2D position; the Ball prefab is loaded through
            // Resources.Load.
            Vector2 mainBallPos = Ball.Main.transform.position;

            GameObject ball = Resources.Load("Ball") as GameObject;

            GameObject leftBall = Instantiate(ball) as GameObject;
            leftBall.transform.position = mainBallPos;
            // This ball moves +2 on x and the other -2, each with a random upward speed between 4
            // and 8.
            leftBall.GetComponent<Rigidbody2D>().velocity = new Vector3(2f, Random.Range(4f, 8f));
            leftBall.GetComponent<Rigidbody2D>().gravityScale = 1;
            leftBall.GetComponent<SpriteRenderer>().color = Color.green;

            GameObject rightBall = Instantiate(ball) as GameObject;
            rightBall.transform.position = mainBallPos;
            rightBall.GetComponent<Rigidbody2D>().velocity = new Vector3(-2f, Random.Range(4f, 8f));
            rightBall.GetComponent<Rigidbody2D>().gravityScale = 1;
            rightBall.GetComponent<SpriteRenderer>().color = Color.red;

            Singleton<GameManager>.Instance.PlayFx(createdSound);

            // Unsubscribing here, along with canSplit, limits the split to once per activation.
            Pinn.OnPegHit -= HandleOnPegHit;
        }
    }

    private void OnBallDestroyed(bool inBucket)
    {
        // The booster ends only when Ball.IsActive is false at the time of a destruction; both
        // handlers are then removed until ApplyBooster runs again.
        if (activated && !Ball.IsActive)
        {
            activated = false;
            BoostFinished();
            Ball.OnDestroyed -= OnBallDestroyed;
            Pinn.OnPegHit -= HandleOnPegHit;
        }
    }
}
