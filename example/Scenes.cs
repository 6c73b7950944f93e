using System;
using UnityEngine;

public static partial class Scenes
{
    public const string Game = "sheep";

    public static void Register()
    {
        Host.SetScreen(640, 960);
        Host.RegisterAsset("LevelElements/Peg", Peg());
        Host.RegisterScene(Start, BuildStart);
        Host.RegisterScene(Game, BuildGame);
        Host.RegisterScene("LevelFailed", BuildLevelFailed);
        Host.RegisterScene("LevelComplete", BuildLevelComplete);
        RegisterMap();
        RegisterPowerUps();
        RegisterElements();
        RegisterDialogs();
        RegisterStore();
        RegisterSocial();
    }

    static partial void RegisterMap();

    static partial void RegisterPowerUps();

    static partial void RegisterElements();

    static partial void RegisterDialogs();

    static partial void RegisterStore();

    static partial void RegisterSocial();

    static GameObject Make(string name, Transform parent, Vector3 position)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = position;
        return go;
    }

    static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    static Sprite Blank()
    {
        return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100);
    }

    static GameObject Sprited(string name, Transform parent, Vector3 position)
    {
        GameObject go = Make(name, parent, position);
        Add<SpriteRenderer>(go).sprite = Blank();
        return go;
    }

    static GameObject Peg()
    {
        return Host.Prefab("Peg", peg =>
        {
            Add<SpriteRenderer>(peg).sprite = Blank();
            Add<CircleCollider2D>(peg).radius = 0.2f;
            GameObject explosion = Make("Explosion", peg.transform, Vector3.zero);
            Add<Animator>(explosion);
            explosion.SetActive(false);
            GameObject score = Make("Score", peg.transform, Vector3.zero);
            tk2dTextMesh scoreText = Add<tk2dTextMesh>(score);
            score.SetActive(false);
            Pinn pinn = Add<Pinn>(peg);
            pinn.explosionAnimator = explosion.GetComponent<Animator>();
            pinn.ScoreText = scoreText;
            pinn.SpriteRedOn = Blank();
            pinn.SpriteRedOff = Blank();
            pinn.SpriteWhiteOn = Blank();
            pinn.SpriteWhiteOff = Blank();
            pinn.SpriteBlueOn = Blank();
            pinn.SpriteBlueOff = Blank();
            pinn.SpriteGoldOn = Blank();
            pinn.SpriteGoldOff = Blank();
            pinn.Sprite2Hits = Blank();
            pinn.Sprite3Hits = Blank();
            pinn.BounceMaterial = new PhysicsMaterial2D { bounciness = 0.6f };
            pinn.NoBounceMaterial = new PhysicsMaterial2D { bounciness = 0.2f };
            pinn.HitSounds = new[] { new AudioClip() };
            pinn.PegAppear = Host.Prefab("PegAppear", appear => Add<PegAppear>(appear));
            pinn.PegExplosion = Host.Prefab("PegExplosion", explode => Add<ParticleSystem>(explode));
            pinn.PegRedFail = Host.Prefab("PegRedFail", fail => Add<ParticleSystem>(fail));
            Add<PowerUp>(peg);
            Add<Explodable>(peg);
            GameObject overlay = Sprited("Overlay", peg.transform, Vector3.zero);
            Add<PegColor>(peg).PegOverlay = overlay;
            GameObject sparks = Make("Sparks", peg.transform, Vector3.zero);
            sparks.SetActive(false);
            Add<FallingPeg>(peg).particleEffect = Add<ParticleSystem>(sparks);
        });
    }

    static PowerUpDescriptor Descriptor()
    {
        PowerUpDescriptor descriptor = ScriptableObject.CreateInstance<PowerUpDescriptor>();
        descriptor.AnimationPrefab = Host.Prefab("PowerUpAnimation", animation => Add<Animator>(animation));
        return descriptor;
    }

    static GameObject Ball()
    {
        return Host.Prefab("Ball", ball =>
        {
            ball.tag = "Ball";
            Add<SpriteRenderer>(ball).sprite = Blank();
            Add<Rigidbody2D>(ball);
            Add<CircleCollider2D>(ball).radius = 0.15f;
            Ball script = Add<Ball>(ball);
            script.RegularTrail = Add<ParticleSystem>(Make("Trail", ball.transform, Vector3.zero));
            script.StarryTrail = Add<ParticleSystem>(Make("StarryTrail", ball.transform, Vector3.zero));
            script.StarryTrail.gameObject.SetActive(false);
            BallRebound rebound = Add<BallRebound>(ball);
            rebound.AttachedBall = script;
            rebound.FakeBall = Host.Prefab("FakeBall", fake => Add<FakeBallAnimation>(fake).FakeSpriteRenderer = Add<SpriteRenderer>(fake)).GetComponent<FakeBallAnimation>();
            BallCombos(ball);
        });
    }

    static void BuildGame()
    {
        GameObject camera = Make("Main Camera", null, new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        Add<Camera>(camera).orthographicSize = 5f;

        GameObject background = Sprited("BKG", null, Vector3.zero);
        BackgroundSetup setup = Add<BackgroundSetup>(background);
        setup.LevelNameTextMesh = Add<tk2dTextMesh>(Make("LevelName", background.transform, Vector3.zero));
        setup.FallbackBackground = new TextAsset(string.Empty);

        GameObject indicator = Make("PowerUpTurnsLeft", null, new Vector3(0, 4.6f, 0));
        Add<PowerUpTurnsLeftIndicator>(indicator);

        Wall("LeftWall", new Vector3(-3.5f, 0, 0), new Vector2(0.2f, 12f));
        Wall("RightWall", new Vector3(3.5f, 0, 0), new Vector2(0.2f, 12f));
        GameObject floor = Wall("Floor", new Vector3(0, -5.6f, 0), new Vector2(8f, 0.2f));
        floor.tag = "Finish";

        BuildBuckets();
        BuildCanon();
        BuildLevelHud();
        BuildPowerUpObjects(camera, indicator);
    }

    static void BuildLevelFailed()
    {
        GameObject screen = Make("LevelFailed", null, new Vector3(0, 0, -1));
        LevelFailedController controller = Add<LevelFailedController>(screen);
        controller.MessageTextMesh = Add<tk2dTextMesh>(Make("Message", screen.transform, new Vector3(0, 1, 0)));
        controller.LevelTextMesh = Add<tk2dTextMesh>(Make("Level", screen.transform, new Vector3(0, 2, 0)));
        controller.ButtonMap = Button("Map", screen.transform, new Vector3(-1, -1, 0));
        controller.ButtonRetry = Button("Retry", screen.transform, new Vector3(1, -1, 0));
    }

    static void BuildLevelComplete()
    {
        GameObject screen = Make("LevelComplete", null, new Vector3(0, 0, -1));
        LevelCompleteController controller = Add<LevelCompleteController>(screen);
        GameObject score = Make("Score", screen.transform, new Vector3(0, 1, 0));
        controller.ScoreTextCounter = Add<TextCounter>(score);
        controller.ScoreTextCounter.TextMesh = Add<tk2dTextMesh>(score);
        controller.LevelTextMesh = Add<tk2dTextMesh>(Make("Level", screen.transform, new Vector3(0, 2, 0)));
        controller.StarAnimator = Add<Animator>(Make("Stars", screen.transform, new Vector3(0, 0.5f, 0)));
        controller.FlashingLights = Make("FlashingLights", screen.transform, Vector3.zero);
        controller.FlashingLights.SetActive(false);
        controller.RestartButton = Button("Restart", screen.transform, new Vector3(-1, -1, 0)).GetComponent<MAButton>();
        controller.NextButton = Button("Next", screen.transform, new Vector3(1, -1, 0)).GetComponent<MAButton>();
    }

    public static GameObject Button(string name, Transform parent, Vector3 position)
    {
        GameObject button = Sprited(name, parent, position);
        Add<BoxCollider>(button).size = new Vector3(1.2f, 0.6f, 0.2f);
        Add<MAButton>(button);
        return button;
    }

    static GameObject Wall(string name, Vector3 position, Vector2 size)
    {
        GameObject wall = Make(name, null, position);
        Add<BoxCollider2D>(wall).size = size;
        return wall;
    }

    static void BuildBuckets()
    {
        Bucket normal = BuildBucket("Bucket", Bucket.BucketType.Normal, 0.8f);
        Bucket big = BuildBucket("BigBucket", Bucket.BucketType.Big, 1.6f);
        normal.IsMain = true;
        foreach (Bucket bucket in new[] { normal, big })
        {
            bucket.NormalBucket = normal.gameObject;
            bucket.BigBucket = big.gameObject;
        }
        big.gameObject.SetActive(false);
    }

    static Bucket BuildBucket(string name, Bucket.BucketType type, float width)
    {
        GameObject bucketObject = Make(name, null, new Vector3(0, -4.6f, 0));
        Add<ParticleSystem>(bucketObject);
        Add<Rigidbody2D>(bucketObject).isKinematic = true;
        GameObject inside = Make("InBucket", bucketObject.transform, Vector3.zero);
        inside.tag = "InBucket";
        Add<BoxCollider2D>(inside).size = new Vector2(width, 0.2f);
        foreach (float side in new[] { -0.5f, 0.5f })
        {
            GameObject edge = Make("Side", bucketObject.transform, new Vector3(side * (width + 0.2f), 0.1f, 0));
            edge.tag = "Bucket";
            Add<BoxCollider2D>(edge).size = new Vector2(0.1f, 0.4f);
        }
        Bucket bucket = Add<Bucket>(bucketObject);
        bucket.type = type;
        bucket.PointAX = -2.5f;
        bucket.PointBX = 2.5f;
        bucket.DurationInSeconds = 3f;
        bucket.FreeBallTextMesh = Make("FreeBall", bucketObject.transform, Vector3.zero);
        bucket.ScoreTextMesh = Add<tk2dTextMesh>(Make("BucketScore", bucketObject.transform, Vector3.zero));
        bucket.FirstTimeInBucket = Make("FirstTimeInBucket", null, new Vector3(0, -4.6f, 0));
        FirstTimeInBucket(bucket.FirstTimeInBucket);
        bucket.FirstTimeInBucket.SetActive(false);
        GameObject badge = Make("PowerUpImage", bucketObject.transform, Vector3.zero);
        bucket.PowerUpImage = Add<BadgeAnimationController>(badge);
        bucket.PowerUpImage.BadgeAnimator = Add<Animator>(badge);
        bucket.PowerUpImage.PowerUpFreeBallTextMesh = Add<tk2dTextMesh>(badge);
        return bucket;
    }

    static void BuildCanon()
    {
        GameObject canonObject = Make("Canon", null, new Vector3(0, 4.2f, 0));
        Add<Animator>(canonObject);
        Canon canon = Add<Canon>(canonObject);
        canon.ball = Ball();
        canon.canonSightPreFab = Host.Prefab("CanonSight", sight => Add<SpriteRenderer>(sight));
        canon.canonHitPreFab = Host.Prefab("CanonHit", hit => Add<SpriteRenderer>(hit));
        canon.cannonTip = Sprited("CannonTip", canonObject.transform, new Vector3(0, -0.5f, 0));
        canon.cannonTop = Make("CannonTop", canonObject.transform, Vector3.zero);
    }
}
