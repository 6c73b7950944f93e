using Assets.Scripts.Model;
using UnityEngine;

public static partial class Scenes
{
    static partial void RegisterElements()
    {
        Element("Bumper", Bumper);
        Element("Rubber", Rubber);
        Element("Wall", WallElement);
        Element("Stick", Stick);
        Element("BallEaterObstacle", BallEater);
        Element("BubbleObstacle", Bubble);
        Element("Pegs_Group", group => Add<Explodable>(group));
        Element("MovingContainer", container => Add<MovingContainer>(container));
        Element("PathContainer", container => Add<PathContainer>(container).DummyPath = Add<DummyPath>(container));
        Element("Surprise", Surprise);
        Element("Flower", Flower);
        Element("Portal", Portal);
        Element("TimeBomb", TimeBomb);
        Element("FallingTimeBomb", FallingTimeBomb);
        Element("CannonObstacle", cannon => CannonObstacle(cannon, Ball()));
        Element("BigBallCannonObstacle", cannon => CannonObstacle(cannon, BigBall()));
        Element("WindObstacle", Wind);
        Element("Magnet", Magnet);
        Element("KeyElement", Key);
        Element("KeyPegObstacle", KeyLock);
        Host.RegisterScene("BombAboutToExplode", BuildBombAboutToExplode);
    }

    static void Element(string name, System.Action<GameObject> compose)
    {
        Host.RegisterAsset("LevelElements/" + name, Host.Prefab(name, compose));
    }

    static PhysicsMaterial2D Bouncy(float bounciness)
    {
        return new PhysicsMaterial2D { bounciness = bounciness };
    }

    static void Bumper(GameObject bumper)
    {
        Add<SpriteRenderer>(bumper).sprite = Blank();
        Add<CircleCollider2D>(bumper).radius = 0.3f;
        bumper.GetComponent<CircleCollider2D>().sharedMaterial = Bouncy(1.2f);
        Bumper script = Add<Bumper>(bumper);
        script.SpriteIdle = Blank();
        script.SpriteActive = Blank();
        script.BounceSound = new AudioClip();
        Add<CollisionStateSetter>(bumper);
    }

    static void Rubber(GameObject rubber)
    {
        Add<SpriteRenderer>(rubber).sprite = Blank();
        BoxCollider2D box = Add<BoxCollider2D>(rubber);
        box.size = new Vector2(1.2f, 0.15f);
        box.sharedMaterial = Bouncy(1.1f);
        Rubber script = Add<Rubber>(rubber);
        script.AnimatorControl = Add<Animator>(rubber);
        script.BounceSound = new AudioClip();
        Add<CollisionStateSetter>(rubber);
    }

    static void WallElement(GameObject wall)
    {
        Add<SpriteRenderer>(wall).sprite = Blank();
        BoxCollider2D box = Add<BoxCollider2D>(wall);
        box.size = new Vector2(1.5f, 0.2f);
        box.sharedMaterial = Bouncy(0.5f);
        Add<Wall>(wall).BounceSound = new AudioClip();
        Add<CollisionStateSetter>(wall);
    }

    static void Stick(GameObject stick)
    {
        Stick script = Add<Stick>(stick);
        GameObject pivot = Sprited("Pivot", stick.transform, Vector3.zero);
        script.StaticCollider = Add<CircleCollider2D>(pivot);
        ((CircleCollider2D)script.StaticCollider).radius = 0.1f;
        script.StaticCollider2 = Add<BoxCollider2D>(pivot);
        ((BoxCollider2D)script.StaticCollider2).size = new Vector2(0.1f, 0.1f);
        GameObject bar = Sprited("Bar", stick.transform, Vector3.zero);
        script.StickRigidbody = Add<Rigidbody2D>(bar);
        script.StickRigidbody.isKinematic = true;
        script.StickRigidbody.mass = 5f;
        Add<HingeJoint2D>(bar);
        BoxCollider2D barCollider = Add<BoxCollider2D>(bar);
        barCollider.size = new Vector2(1.6f, 0.12f);
        GameObject end = Make("End", bar.transform, new Vector3(0.8f, 0, 0));
        CircleCollider2D endCollider = Add<CircleCollider2D>(end);
        endCollider.radius = 0.08f;
        Add<EndBump>(end).BounceSound = new AudioClip();
        script.StickColliders = new Collider2D[] { barCollider, endCollider };
        GameObject shadow = Sprited("Shadow", stick.transform, Vector3.zero);
        script.ConnectedRigidbody = Add<Rigidbody2D>(shadow);
        script.ConnectedRigidbody.isKinematic = true;
    }

    static void BallEater(GameObject eater)
    {
        Add<CircleCollider2D>(eater).radius = 0.4f;
        Animator animator = Add<Animator>(eater);
        BallEaterObstacle script = Add<BallEaterObstacle>(eater);
        script.hitSoundFX = new AudioClip();
        script.explodeSoundFX = new AudioClip();
        script.creatureSpriteContainer = Sprited("Creature", eater.transform, Vector3.zero);
        script.smoke = Make("Smoke", eater.transform, Vector3.zero);
        Add<ParticleSystem>(script.smoke);
        script.smoke.SetActive(false);
        script.explodingParticles = Make("ExplodingParticles", eater.transform, Vector3.zero);
        Add<ParticleSystem>(script.explodingParticles);
        script.explodingParticles.SetActive(false);
        Add<Explodable>(eater);
        Add<GameAnimationPause>(eater).UseDarkScreen = false;
        Host.AddState(animator, "Idle");
        Host.AddState(animator, "IdleEyes", null, ScriptableObject.CreateInstance<TriggerIdleEyeMovement>());
        Host.AddState(animator, "Swallow1", "OnAnimSwallowEnd");
        Host.AddState(animator, "Swallow2", "OnAnimSwallowEnd");
        Host.AddState(animator, "Shake", null, ScriptableObject.CreateInstance<TriggerBallEaterShake>());
        Host.AddState(animator, "Grow", "OnAnimExpandStart");
        Host.AddState(animator, "Explode", null, ScriptableObject.CreateInstance<TriggerExplodeBallEater>(), ScriptableObject.CreateInstance<TriggerPauseDuringAnimation>());
        Host.AddTransition(animator, "Idle", null, "IdleEyes");
        Host.AddTransition(animator, "IdleEyes", "Idle", "Idle");
        Host.AddTransition(animator, "Idle", "Swallow", "Swallow1");
        Host.AddTransition(animator, "IdleEyes", "Swallow", "Swallow1");
        Host.AddTransition(animator, "Swallow1", null, "Full1");
        Host.AddTransition(animator, "Full1", "Swallow", "Swallow2");
        Host.AddTransition(animator, "Swallow2", null, "Full2");
        Host.AddTransition(animator, "Full2", "Swallow", "Shake");
        Host.AddTransition(animator, null, "BonusTime", "Hungry");
        Host.AddTransition(animator, "Hungry", "Swallow", "Shake");
        Host.AddTransition(animator, "Shake", null, "Shaken");
        Host.AddTransition(animator, "Shaken", "GrowBeforeExplode", "Grow");
        Host.AddTransition(animator, "Grow", null, "Explode");
        Host.AddTransition(animator, "Explode", null, "Gone");
    }

    static void Bubble(GameObject bubble)
    {
        Add<SpriteRenderer>(bubble).sprite = Blank();
        CircleCollider2D skin = Add<CircleCollider2D>(bubble);
        skin.radius = 0.45f;
        skin.sharedMaterial = Bouncy(0.8f);
        CircleCollider2D core = Add<CircleCollider2D>(bubble);
        core.radius = 0.45f;
        core.isTrigger = true;
        Add<Animator>(bubble);
        BubbleObstacle script = Add<BubbleObstacle>(bubble);
        script.BubblePopSound = new AudioClip();
        script.BubbleDeflectSound = new AudioClip();
        script.popSpeed = 5f;
        script.ParticlesAnim = new[] { Add<Animator>(Make("Particles", bubble.transform, Vector3.zero)) };
        Add<Explodable>(bubble);
    }

    static void Surprise(GameObject surprise)
    {
        Add<SpriteRenderer>(surprise).sprite = Blank();
        Add<BoxCollider2D>(surprise).size = new Vector2(0.5f, 0.5f);
    }

    static void Flower(GameObject flower)
    {
        Add<SpriteRenderer>(flower).sprite = Blank();
        Add<Animator>(flower);
        Flower script = Add<Flower>(flower);
        script.ChildObstacle = Make("ChildObstacle", flower.transform, Vector3.zero).transform;
        Make("Placeholder", script.ChildObstacle, Vector3.zero);
    }

    static void Portal(GameObject portal)
    {
        Add<SpriteRenderer>(portal).sprite = Blank();
        CircleCollider2D area = Add<CircleCollider2D>(portal);
        area.radius = 0.3f;
        area.isTrigger = true;
        Add<Animator>(portal);
        Add<Portal>(portal).portalSFX = new AudioClip();
    }

    static void TimeBomb(GameObject bomb)
    {
        Add<CircleCollider2D>(bomb).radius = 0.3f;
        TimeBomb script = Add<TimeBomb>(bomb);
        script.TurnsText = Add<tk2dTextMesh>(Make("Turns", bomb.transform, Vector3.zero));
        script.VisualObject = Sprited("Visual", bomb.transform, Vector3.zero);
        script.ExplodeObject = Make("AboutToExplode", bomb.transform, Vector3.zero);
        script.explosionSFX = new AudioClip();
        script.hitSFX = new AudioClip();
        Add<ParticleSystem>(Make("Disarm", bomb.transform, Vector3.zero));
        Add<Animator>(Make("Explosion", bomb.transform, Vector3.zero));
        Add<Explodable>(bomb);
    }

    static void FallingTimeBomb(GameObject bomb)
    {
        Rigidbody2D body = Add<Rigidbody2D>(bomb);
        body.isKinematic = true;
        body.gravityScale = 0.05f;
        Add<CircleCollider2D>(bomb).radius = 0.3f;
        FallingTimeBomb script = Add<FallingTimeBomb>(bomb);
        script.CountdownTime = 3;
        script.BombAnimator = Add<Animator>(Sprited("Bomb", bomb.transform, Vector3.zero));
        script.TurnsText = Add<tk2dTextMesh>(Make("Turns", bomb.transform, Vector3.zero));
        script.ExplodeObject = Make("AboutToExplode", bomb.transform, Vector3.zero);
        Add<CollisionStateSetterKinematic>(bomb).ShouldSetCollider = false;
    }

    static void CannonObstacle(GameObject cannon, GameObject ball)
    {
        Add<SpriteRenderer>(cannon).sprite = Blank();
        Add<CircleCollider2D>(cannon).radius = 0.35f;
        Add<Animator>(cannon);
        CannonObstacle script = Add<CannonObstacle>(cannon);
        GameObject barrel = Sprited("Barrel", cannon.transform, Vector3.zero);
        Animator barrelAnimator = Add<Animator>(barrel);
        Host.AddState(barrelAnimator, "CannonIdle");
        Host.AddTransition(barrelAnimator, "CannonIdle", "Shoot", "CannonCooldown");
        Host.AddTransition(barrelAnimator, "CannonCooldown", "DoneCooldown", "CannonIdle");
        script.CannonBarrel = barrel.transform;
        script.Tip = Make("Tip", barrel.transform, new Vector3(0, 0.6f, 0)).transform;
        script.HitSound = new AudioClip();
        script.Ball = ball;
    }

    static GameObject BigBall()
    {
        GameObject ball = Ball();
        ball.GetComponent<CircleCollider2D>().radius = 0.3f;
        Add<BigBallDamageRadius>(ball).DamageRadius = 0.8f;
        Add<SpawnOnHit>(ball).ToSpawn = Host.Prefab("PegSpark", spark => Add<ParticleSystem>(spark)).transform;
        return ball;
    }

    static void Wind(GameObject wind)
    {
        Add<SpriteRenderer>(wind).sprite = Blank();
        Add<BoxCollider2D>(wind).size = new Vector2(0.5f, 0.3f);
        Add<Animator>(wind);
        WindObstacle script = Add<WindObstacle>(wind);
        script.WindForceBigBall = 2f;
        script.hitSoundFX = new AudioClip();
        script.onSoundFX = new AudioClip();
        GameObject field = Make("Wind", wind.transform, new Vector3(0, 2.15f, 0));
        BoxCollider2D area = Add<BoxCollider2D>(field);
        area.size = new Vector2(1.5f, 4f);
        area.isTrigger = true;
        Add<ForceField>(field);
    }

    static void Magnet(GameObject magnet)
    {
        Add<SpriteRenderer>(magnet).sprite = Blank();
        Add<CircleCollider2D>(magnet).radius = 0.25f;
        CircleCollider2D field = Add<CircleCollider2D>(magnet);
        field.radius = 2f;
        field.isTrigger = true;
        Add<Animator>(magnet);
        Add<Magnet>(magnet).hitSoundFX = new AudioClip();
    }

    static void Key(GameObject key)
    {
        Add<SpriteRenderer>(key);
        CircleCollider2D area = Add<CircleCollider2D>(key);
        area.radius = 0.25f;
        area.isTrigger = true;
        KeyElement script = Add<KeyElement>(key);
        script.KeySprites = new[] { Blank(), Blank(), Blank(), Blank() };
        script.CollectSound = new AudioClip();
    }

    static void KeyLock(GameObject keyLock)
    {
        Add<SpriteRenderer>(keyLock);
        Add<BoxCollider2D>(keyLock).size = new Vector2(1.2f, 0.3f);
        Add<Animator>(keyLock);
        KeyPegObstacle script = Add<KeyPegObstacle>(keyLock);
        script.LockSprites = new[] { Blank(), Blank(), Blank(), Blank() };
        script.UnlockSound = new AudioClip();
    }

    static void BuildBombAboutToExplode()
    {
        GameObject screen = Popup("BombAboutToExplode", -1.2f);
        BombAboutToExplodeController controller = Add<BombAboutToExplodeController>(screen);
        controller.ScreenHolder = screen;
        controller.TurnsText = Add<tk2dTextMesh>(Make("Turns", screen.transform, new Vector3(0, 1, 0)));
        controller.PriceText = Add<tk2dTextMesh>(Make("Price", screen.transform, new Vector3(0, 0.5f, 0)));
        controller.BuyButton = Button("Buy", screen.transform, new Vector3(1, -1, 0)).GetComponent<MAButton>();
        controller.CloseButton = Button("Close", screen.transform, new Vector3(-1, -1, 0)).GetComponent<MAButton>();
    }
}
