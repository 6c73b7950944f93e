using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    static partial void RegisterPowerUps()
    {
        Host.RegisterAsset("Ball", Ball());
        foreach (PowerUpType type in Enum.GetValues(typeof(PowerUpType)))
        {
            if (type != PowerUpType.None)
            {
                Host.RegisterAsset("PowerUps/Data/" + type, Descriptor(type));
            }
        }
        Host.RegisterAsset("LevelElements/RepositionContainer", Host.Prefab("RepositionContainer", c => Add<RepositionPowerUpContainer>(c).SoundEffect = new AudioClip()));
        Host.RegisterAsset("CannonRain", Host.Prefab("CannonRain", rain =>
        {
            Animator animator = Add<Animator>(rain);
            Host.AddState(animator, "Idle");
            Host.AddTransition(animator, "Idle", "Enter", "Enter");
            Host.AddTransition(animator, "Enter", null, "Shooting");
            Host.AddTransition(animator, "Shooting", "Exit", "Exit");
            Host.AddTransition(animator, "Exit", null, "EndState");
            CannonRainLogic logic = Add<CannonRainLogic>(rain);
            logic.shootingsSound = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
            logic.Cannons = new CRCannon[8];
            for (int i = 0; i < 8; i++)
            {
                float side = i < 4 ? -1f : 1f;
                CRCannon cannon = Add<CRCannon>(Make("CRCannon", rain.transform, new Vector3(side * 3.2f, 3f - (i % 4) * 1.5f, 0)));
                GameObject barrel = Sprited("Barrel", cannon.transform, Vector3.zero);
                Animator barrelAnimator = Add<Animator>(barrel);
                Host.AddState(barrelAnimator, "Idle");
                Host.AddState(barrelAnimator, "Shoot", "CreateBall");
                Host.AddTransition(barrelAnimator, null, "Shoot", "Shoot");
                Host.AddTransition(barrelAnimator, "Shoot", null, "EndState");
                Add<CannonRainCannon>(barrel);
                cannon.BallPrefab = Ball();
                cannon.BallExitPosition = Make("Exit", cannon.transform, new Vector3(-side * 0.3f, 0, 0)).transform;
                cannon.InitialBallVelocity = new Vector2(-side * 3f, 2f);
                logic.Cannons[i] = cannon;
            }
        }));
        Host.RegisterAsset("BlueTrajectory", Host.Prefab("BlueTrajectory", t =>
        {
            BlueTrajectoryLogic logic = Add<BlueTrajectoryLogic>(t);
            logic.canonSightPreFab = Host.Prefab("CanonSight", sight => Add<SpriteRenderer>(sight));
            logic.canonHitPreFab = Host.Prefab("CanonHit", hit => Add<SpriteRenderer>(hit));
        }));
        Host.RegisterAsset("BigBall", BallLike("BigBall", 0.3f, b => Add<BigBallDamageRadius>(b).DamageRadius = 0.8f));
        Host.RegisterAsset("CactusBigBall", BallLike("CactusBigBall", 0.3f, b => Add<BigBallPegDamageRadius>(b).DamageRadius = 0.8f));
        Host.RegisterAsset("Grenade", BallLike("Grenade", 0.15f, b =>
        {
            Add<Animator>(b);
            GrenadeExplosion grenade = Add<GrenadeExplosion>(b);
            grenade.ExplosionPrefab = Host.Prefab("GrenadeBoom", boom => Add<ParticleSystem>(boom)).transform;
            grenade.BallTrail = Make("Trail", b.transform, Vector3.zero);
            grenade.DamageRadius = 1.2f;
            grenade.Torque = 360f;
        }));
        Host.RegisterAsset("HorizontalBlow", Blow("HorizontalBlow"));
        Host.RegisterAsset("RainbowGrenade", Blow("RainbowGrenade"));
        Host.RegisterAsset("Boomerang", BallLike("Boomerang", 0.15f, b =>
        {
            BoomerangGraphic graphic = Add<BoomerangGraphic>(b);
            graphic.sprite = Blank();
            graphic.boomerangShot = new AudioClip();
            Add<BoomerangRotation>(b).AngularVelocity = 720f;
            BoomerangMinSpeed speed = Add<BoomerangMinSpeed>(b);
            speed.MinAnguarSpeed = 360f;
            speed.MaxAngularSpeed = 1080f;
        }));
        Host.RegisterAsset("RedLaserBall", BallLike("RedLaserBall", 0.15f, b =>
        {
            b.GetComponent<Rigidbody2D>().isKinematic = true;
            RedLaserDamage damage = Add<RedLaserDamage>(b);
            damage.DamageSegment = Host.Prefab("LaserSegment", s => Add<SpriteRenderer>(s));
            damage.ExplosionPrefab = Host.Prefab("LaserHit", s => Add<ParticleSystem>(s));
            damage.laserShot = new AudioClip();
        }));
        Host.RegisterAsset("RedLaserTrajectory", RedTrajectory("RedLaserTrajectory", 6f));
        Host.RegisterAsset("LongLaserTrajectory", RedTrajectory("LongLaserTrajectory", 12f));
        Host.RegisterAsset("BlueLaserBall", BallLike("BlueLaserBall", 0.15f, b =>
        {
            b.GetComponent<Rigidbody2D>().isKinematic = true;
            BlueLaserDamage damage = Add<BlueLaserDamage>(b);
            damage.DamageSegment = Host.Prefab("LaserSegment", s => Add<SpriteRenderer>(s));
            damage.ExplosionPrefab = Host.Prefab("LaserHit", s => Add<ParticleSystem>(s));
            damage.laserShot = new AudioClip();
        }));
        Host.RegisterAsset("BlueLaserTrajectory", Host.Prefab("BlueLaserTrajectory", t =>
        {
            BlueLaserTrajectory trajectory = Add<BlueLaserTrajectory>(t);
            trajectory.NumberOfLaserSplits = 3;
            trajectory.AngleBetweenLaserBeams = 90f;
            trajectory.beamSegmentPrefab = Host.Prefab("LaserBeam", s => Add<SpriteRenderer>(s));
            trajectory.LaserSightSegment = Host.Prefab("LaserSight", s => Add<SpriteRenderer>(s));
            trajectory.PegHighlight = Host.Prefab("PegHighlight", s => Add<SpriteRenderer>(s));
        }));
        Host.RegisterAsset("TriangleBall", BallLike("TriangleBall", 0.15f, b =>
        {
            TriangleHit hit = Add<TriangleHit>(b);
            hit.AttachedBall = b.GetComponent<Ball>();
            hit.color = Color.yellow;
            hit.RegularBallSprite = Blank();
            hit.RegularTrail = Add<ParticleSystem>(Make("TriangleTrail", b.transform, Vector3.zero));
            hit.RegularTrail.gameObject.SetActive(false);
        }));
        Host.RegisterAsset("FallingPegsBall", BallLike("FallingPegsBall", 0.15f, b => Add<FallingPegsBall>(b)));
        Host.RegisterAsset("SplitingPowerUpBall", BallLike("SplitingPowerUpBall", 0.15f, b =>
        {
            SplitingPowerUpHit hit = Add<SplitingPowerUpHit>(b);
            hit.BallLimit = 6;
            hit.FireworkPrefab = Firework2();
            hit.fireworkColors = new[] { Color.red, Color.green };
            hit.Shred = Host.Prefab("SplitingShred", shred =>
            {
                shred.tag = "SplitingShred";
                Add<SpriteRenderer>(shred).sprite = Blank();
                Add<Rigidbody2D>(shred);
                Add<CircleCollider2D>(shred).radius = 0.1f;
                SplitingPowerUpShred piece = Add<SplitingPowerUpShred>(shred);
                piece.FireworkPrefab = Firework2();
                piece.fireworkColors = new[] { Color.red, Color.green };
            });
        }));
        Host.RegisterAsset("FlyingBall", BallLike("FlyingBall", 0.15f, b =>
        {
            Add<Animator>(b).enabled = false;
            FlyingBall flying = Add<FlyingBall>(b);
            Set(flying, "MaxPegHits", 20);
            Set(flying, "image", Blank());
            Set(flying, "sr", b.GetComponent<SpriteRenderer>());
            Set(flying, "forceToApply", new Vector2(0f, 12f));
        }));
        Host.RegisterAsset("GoldenProjectile", Host.Prefab("GoldenProjectile", p =>
        {
            Add<SpriteRenderer>(p).sprite = Blank();
            GoldenProjectile projectile = Add<GoldenProjectile>(p);
            projectile.FireworkPrefab = Firework2().gameObject;
            projectile.FireworksColor = Color.yellow;
        }));
        Host.RegisterAsset("GoldenAppear", Host.Prefab("GoldenAppear", a => Add<ParticleSystem>(a)));
        Host.RegisterAsset("Powerup_Ghost_Pre", Host.Prefab("Powerup_Ghost_Pre", g =>
        {
            Add<Animator>(g);
            Add<PowerupGhostPre>(g);
        }));
        Host.RegisterAsset("RedPegGlow", Host.Prefab("RedPegGlow", g =>
        {
            Add<SpriteRenderer>(g).sprite = Blank();
            Add<Animator>(g);
            Add<RedPegGlow>(g);
        }));
        Host.RegisterAsset("WhitePegGlow", Host.Prefab("WhitePegGlow", g => Add<SpriteRenderer>(g).sprite = Blank()));
        Host.RegisterAsset("BlackScreen", Host.Prefab("BlackScreen", g => Add<SpriteRenderer>(g).sprite = Blank()));
    }

    static void BuildPowerUpObjects(GameObject camera, GameObject indicator)
    {
        Add<CameraShaker>(camera);
        Add<tk2dTextMesh>(indicator);
        GameObject assets = Make("LevelAssets", null, Vector3.zero);
        assets.tag = "LevelAssets";
        Add<PowerUpAssets>(assets).BombFx = new AudioClip();
        Add<ThreeBallsData>(Make("ThreeBalls", null, Vector3.zero)).Created = new AudioClip();
        Add<GameDarkScreen>(Sprited("GameDarkScreen", null, Vector3.zero));
        Make("TopUI", null, Vector3.zero);
        GameObject bucketTurns = Make("BucketTurnsLeft", null, new Vector3(0, -4.2f, 0));
        Add<tk2dTextMesh>(bucketTurns);
        Add<BucketUpTurnsLeftIndicator>(bucketTurns);
        GameObject ghostTurns = Make("GhostTurnsLeft", null, new Vector3(0, 4.6f, 0));
        Add<ShootThroughPowerUpTurnsLeftIndicator>(ghostTurns).NumberOfTurnsMesh = Add<tk2dTextMesh>(ghostTurns);

        GameObject drums = Make("DrumPowerUpManager", null, Vector3.zero);
        GameObject hits = Make("DrumHits", drums.transform, new Vector3(0, -3.8f, 0));
        hits.SetActive(false);
        DrumPowerUpManager manager = Add<DrumPowerUpManager>(drums);
        manager.HitsText = Add<tk2dTextMesh>(hits);
        manager.BunnyDrumSprite = Drum("BunnyDrum", drums.transform);
        manager.ElephantDrumSprite = Drum("ElephantDrum", drums.transform);
        manager.DrumSprite = manager.BunnyDrumSprite;

        GameObject canon = GameObject.Find("Canon");
        canon.tag = "Cannon";
        Add<SpriteRenderer>(canon).sprite = Blank();
        Add<SpriteRenderer>(canon.GetComponent<Canon>().cannonTop).sprite = Blank();
    }

    static GameObject Drum(string name, Transform parent)
    {
        GameObject drum = Sprited(name, parent, Vector3.zero);
        BoxCollider2D box = Add<BoxCollider2D>(drum);
        box.size = new Vector2(1.6f, 0.3f);
        box.sharedMaterial = new PhysicsMaterial2D { bounciness = 1f };
        Animator animator = Add<Animator>(drum);
        Host.AddState(animator, "DrumUpAnim");
        Host.AddTransition(animator, "DrumUpAnim", null, "DrumIdle");
        Host.AddTransition(animator, "DrumHitAnim", null, "DrumIdle");
        Host.AddTransition(animator, "DrumDownAnim", null, "Finished");
        DrumObject drumObject = Add<DrumObject>(drum);
        drumObject.DrumEnter = new AudioClip();
        drumObject.DrumExit = new AudioClip();
        drumObject.DrumHit = new AudioClip();
        drum.SetActive(false);
        return drum;
    }

    static PowerUpDescriptor Descriptor(PowerUpType type)
    {
        PowerUpDescriptor descriptor = Descriptor();
        descriptor.AnimationPrefab.AddComponent<PowerUpAnim>().SoundEffect = new AudioClip();
        if (type == PowerUpType.Wheel || type == PowerUpType.Wheel2)
        {
            GameObject wheel = descriptor.AnimationPrefab;
            WheelRandomizer randomizer = Add<WheelRandomizer>(wheel);
            randomizer.BackWheel = Make("BackWheel", wheel.transform, Vector3.zero).transform;
            randomizer.IconsContainer = Make("Icons", wheel.transform, Vector3.zero).transform;
            randomizer.Icons = new SpriteRenderer[3];
            for (int i = 0; i < 3; i++)
            {
                randomizer.Icons[i] = Add<SpriteRenderer>(Make("Icon", randomizer.IconsContainer, Vector3.zero));
            }
            PowerUpType[] all = (PowerUpType[])Enum.GetValues(typeof(PowerUpType));
            randomizer.PowerupsIcons = Array.ConvertAll(all, t => new WheelRandomizer.SpriteIconPowerup { PowerUp = t, Sprite = Blank() });
        }
        descriptor.ConfigurationPrefab = Configuration(type);
        return descriptor;
    }

    static GameObject Configuration(PowerUpType type)
    {
        switch (type)
        {
            case PowerUpType.BearBomb:
            case PowerUpType.HippoBomb:
            case PowerUpType.NinjaBomb:
                return Host.Prefab("BombConfig", c => Add<BombPowerupConfig>(c).explosionSound = new AudioClip());
            case PowerUpType.BumperWall:
                return Host.Prefab("WallContainer", c =>
                {
                    WallContainer container = Add<WallContainer>(c);
                    container.hitText = Add<tk2dTextMesh>(Make("Hits", c.transform, new Vector3(0, -4f, 0)));
                    container.hitText.gameObject.SetActive(false);
                    container.walls = new[] { WallPart(c.transform, -1), WallPart(c.transform, 1) };
                });
            case PowerUpType.Fireworks:
                return Host.Prefab("FireworksConfig", c =>
                {
                    Animator animator = Add<Animator>(c);
                    Host.AddState(animator, "FireworksExplode", "DoFireworksPowerup");
                    Host.AddState(animator, "FireworksFade", "UnActivateObject");
                    Host.AddTransition(animator, "FireworksExplode", null, "FireworksFade");
                    Host.AddTransition(animator, "FireworksFade", null, "FireworksExplode");
                    FireworksPowerupApplier applier = Add<FireworksPowerupApplier>(c);
                    applier.FireworkPrefab = Host.Prefab("Firework", f =>
                    {
                        Sprited("Spark", f.transform, Vector3.zero);
                        Add<FireworkColor>(f);
                    });
                    applier.TotalTime = 0.8f;
                    applier.SegmentSize = 1.5f;
                    applier.explosionSound = new AudioClip();
                    c.SetActive(false);
                });
            case PowerUpType.TripleFireworks:
                return Host.Prefab("TripleFireworksConfig", c =>
                {
                    Animator animator = Add<Animator>(c);
                    Host.AddState(animator, "Powerup_TripleFireworksFuse", "FireNext");
                    Host.AddTransition(animator, "Powerup_TripleFireworksFuse", null, "Powerup_TripleFireworksFuse");
                    Host.AddTransition(animator, null, "Done", "Powerup_TripleFireworksOut");
                    Host.AddTransition(animator, "Powerup_TripleFireworksOut", null, "Powerup_TripleFireworksEnd");
                    TripleFireworksPowerupApplier applier = Add<TripleFireworksPowerupApplier>(c);
                    applier.TailGameObject = Host.Prefab("FireworkTrail", f =>
                    {
                        Add<SpriteRenderer>(f).sprite = Blank();
                        Add<Rigidbody2D>(f).gravityScale = 0f;
                        Add<CircleCollider2D>(f).isTrigger = true;
                        Add<FireworkColor>(f);
                        FireworkTrail trail = Add<FireworkTrail>(f);
                        trail.MoveSpeed = 6f;
                        trail.ExplosionRadius = 0.6f;
                        trail.MaxTravelDistance = 8f;
                        trail.Firework = Host.Prefab("Firework", w => Add<FireworkColor>(w));
                    });
                    applier.TrailsColors = new[] { Color.red, Color.green, Color.blue };
                    applier.BlueGlow = Make("BlueGlow", c.transform, Vector3.zero).transform;
                    applier.fuseSound = new AudioClip();
                    applier.explosionsSound = new[] { new AudioClip() };
                    c.SetActive(false);
                });
            case PowerUpType.BlueLaser:
                return Host.Prefab("BlueLaserConfig", c => Add<BlueLaserConfig>(c).CannonTipSprite = Blank());
            case PowerUpType.Triangle:
                return Host.Prefab("TriangleConfig", c =>
                {
                    TriangleConfig config = Add<TriangleConfig>(c);
                    config.Star = Sprited("Star", c.transform, Vector3.zero);
                    config.Star.SetActive(false);
                    config.explosionSound = new AudioClip();
                });
            case PowerUpType.FallingPegs:
            case PowerUpType.HippoFallingPegs:
                return Host.Prefab("FallingPegsHelper", c =>
                {
                    FallingPegsHelper helper = Add<FallingPegsHelper>(c);
                    helper.Color = Color.magenta;
                    helper.fxSound = new AudioClip();
                });
            case PowerUpType.SplitingShreds:
                return Host.Prefab("SplitingPowerUpHelper", c => Add<SplitingPowerUpHelper>(c));
            case PowerUpType.GoldenBall:
                return Host.Prefab("GoldenBallHelper", c =>
                {
                    GoldenBallHelper helper = Add<GoldenBallHelper>(c);
                    helper.FirstExplode = new AudioClip();
                    helper.FlyingSound = new AudioClip();
                    helper.HitExplodes = new[] { new AudioClip(), new AudioClip() };
                });
            case PowerUpType.PharaohFireTutorial:
                return Host.Prefab("FirePowerupTutorial", c =>
                {
                    FirePowerupTutorial tutorial = Add<FirePowerupTutorial>(c);
                    tutorial.TutorialAnimation = Add<Animation>(c);
                    tutorial.BlueOnSprite = Blank();
                    tutorial.FakePeg = Host.Prefab("FakePeg", p => Add<FakePegAnimation>(p).FakeSpriteRenderer = Add<SpriteRenderer>(p)).GetComponent<FakePegAnimation>();
                });
        }
        return null;
    }

    static WallPart WallPart(Transform parent, float side)
    {
        GameObject wall = Sprited("Wall", parent, new Vector3(side * 3.3f, 0, 0));
        Add<BoxCollider2D>(wall).size = new Vector2(0.3f, 10f);
        Add<Animator>(wall);
        WallPart part = Add<WallPart>(wall);
        part.starParticles = new ParticleSystem[0];
        part.directionChangeForce = -side;
        part.onHitForceAdded = 0.1f;
        part.HitSound = new AudioClip();
        wall.SetActive(false);
        return part;
    }

    static GameObject BallLike(string name, float radius, Action<GameObject> compose)
    {
        return Host.Prefab(name, ball =>
        {
            ball.tag = "Ball";
            Add<SpriteRenderer>(ball).sprite = Blank();
            Add<Rigidbody2D>(ball);
            Add<CircleCollider2D>(ball).radius = radius;
            Ball script = Add<Ball>(ball);
            script.RegularTrail = Add<ParticleSystem>(Make("Trail", ball.transform, Vector3.zero));
            compose(ball);
        });
    }

    static GameObject Blow(string name)
    {
        return BallLike(name, 0.15f, b =>
        {
            HorizontalBlowDamage blow = Add<HorizontalBlowDamage>(b);
            blow.AttachedBall = b.GetComponent<Ball>();
            blow.BallRenderer = b.GetComponent<SpriteRenderer>();
            blow.BallTrail = b.GetComponent<Ball>().RegularTrail.gameObject;
            blow.HorizontalExplosion = Make("HorizontalExplosion", b.transform, Vector3.zero);
            Add<ParticleSystem>(blow.HorizontalExplosion);
            blow.HorizontalExplosion.SetActive(false);
            blow.explosionSound = new AudioClip();
        });
    }

    static GameObject RedTrajectory(string name, float length)
    {
        return Host.Prefab(name, t =>
        {
            RedLaserTrajectory trajectory = Add<RedLaserTrajectory>(t);
            trajectory.Length = length;
            trajectory.MaxTargets = 10;
            trajectory.LaserSightSegment = Host.Prefab("LaserSight", s => Add<SpriteRenderer>(s));
            trajectory.PegHighlight = Host.Prefab("PegHighlight", s => Add<SpriteRenderer>(s));
        });
    }

    static FireworkColor2 Firework2()
    {
        return Host.Prefab("Firework", f =>
        {
            Add<SpriteRenderer>(f).sprite = Blank();
            Animator animator = Add<Animator>(f);
            Host.AddState(animator, "Explode");
            Host.AddTransition(animator, "Explode", null, "Finished");
            Add<FireworkColor2>(f).animator = animator;
        }).GetComponent<FireworkColor2>();
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }
}
