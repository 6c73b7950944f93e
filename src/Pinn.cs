/*
 * Models one peg on the board and keeps static counters and shared state for every peg in the
 * level. Start adds each peg to the counters, and from then on collisions, triggers and power-ups
 * reach HandleHit, which lights the peg, adds score, updates the counters and checks whether the
 * level is complete. Pegs that are ready to go explode at TurnEnded, or earlier when an object
 * keeps pressing on them or when they are hit too many times. State shared between pegs includes
 * the counters, LastPeg, the temporary middle-bounce flag, the per-turn hit order that is reset on
 * each cannon shot, and the destroy-sound timer. Score reads PegScore, so UpdatePegScores has to
 * fill it before any peg is hit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// Instance fields hold one peg's state; static members are shared by all pegs in the scene and are
/// rebuilt by UpdateCounters.
/// </summary>
public class Pinn : MonoBehaviour
{
	/// <summary>
	/// Picks the collider material in SetColliderMaterial; a NoBounce peg still gets BounceMaterial
	/// when IsMiddleBounce is set.
	/// </summary>
	public enum PhysicsMode
	{
		Bounce,
		NoBounce,
	}

	/// <summary>
	/// Red, TwoHits and ThreeHits complete the level; each hit on a TwoHits or ThreeHits peg steps
	/// it down one mode in HandleHit.
	/// </summary>
	public enum PegMode
	{
		Blue,
		Red,
		White,
		Gold,
		TwoHits,
		ThreeHits
	}

	public enum RandomType
	{
		Normal,
		Hard
	}

	public PegMode Mode;

	public PhysicsMode Bounciness;

	public bool IsMiddleBounce;

	/// <summary>
	/// Capacity is the number of PegMode names, but UpdatePegScores only adds entries for Red,
	/// Blue, White and Gold.
	/// </summary>
	public static Dictionary<PegMode,int> PegScore = new Dictionary<PegMode,int>(Enum.GetNames(typeof(PegMode)).Length);

	/// <summary>
	/// Level-completing hits still needed: a Red peg counts 1, TwoHits 2, ThreeHits 3. When it
	/// reaches zero or below, TryCompleteLevel picks the last peg.
	/// </summary>
	private static int numberOfCompletePegs;

	public bool HasControlOnColor = true;

	public delegate void MiddleBounceUpdated(bool temp);

	/// <summary>
	/// Raised by HandleHit whenever the shared isMiddleBounceTemp flag flips; every peg subscribes
	/// in Start.
	/// </summary>
	public static event MiddleBounceUpdated OnMiddleBounceUpdated;

	public delegate void Destroyed(bool completesLevel);

	public static event Destroyed OnDestroyed;

	public delegate void PegHit();

	public static event PegHit OnLastPegHit;

	public static event PegHit OnPegHit;

	/// <summary>
	/// Per-instance event raised after every hit on this peg.
	/// </summary>
	public event PegHit OnCurrentPegHit;

	public delegate void CanDestroyPeg();

	/// <summary>
	/// Raised at most once per peg, the first time CanDestroy becomes true.
	/// </summary>
	public event CanDestroyPeg OnCanDestroyPeg;

	public static int NumberOfCompletePegs
	{
		get { return Pinn.numberOfCompletePegs; }
		private set { Pinn.numberOfCompletePegs = value; }
	}

	/// <summary>
	/// Only UpdateCounter increases this and nothing lowers it, so it keeps the level's starting
	/// total.
	/// </summary>
	public static int TotalNumberOfCompletePegs { get; private set; }

	public static int NumberOfRegularPegs { get; private set; }

	public static int NumberOfPegs { get; private set; }

	/// <summary>
	/// UpdateCounter adds 1 for each peg, plus 1 more for TwoHits and 2 more for ThreeHits.
	/// </summary>
	public static int NumberOfPegsOnStart { get; private set; }

	public static int NumberOfRandomPegsOnStart { get; private set; }

	public static int NumberOfHardRandomPegs { get; private set; }

	public static int NumberOfNormalRandomPegs { get; private set; }

	public static int NumberOfGoldenPegsHit { get; private set; }

	public static int NumberOfBluePegs { get; private set; }

	/// <summary>
	/// Set by TryCompleteLevel and cleared in OnDestroy; DoDestroy and DoBallPressure never explode
	/// this peg.
	/// </summary>
	public static Pinn LastPeg { get; private set; }

	/// <summary>
	/// Shared by all pegs: set when a non-middle NoBounce peg is hit, cleared by a hit on a Bounce
	/// peg or by any score change.
	/// </summary>
	private static bool isMiddleBounceTemp = false;

	public bool CompletesLevel { get { return completesLevel; } }

	public int Score { get { return PegScore[Mode]; } }

	bool hasSentCanDestroyPeg = false;

	/// <summary>
	/// The peg becomes destroyable once hitCount exceeds minHits, and is destroyed during the turn
	/// once it exceeds maxHits.
	/// </summary>
	private int hitCount = 0;
	private int minHits;
	private int maxHits;

	SpriteRenderer spriteRenderer;
	public SpriteRenderer ShadowSpriteRenderer;
	/// <summary>
	/// Slot in this turn's explosion sequence; DoDestroy waits hitOrder * 0.05 s, so explosions are
	/// spaced one after another.
	/// </summary>
	private int hitOrder;
	/// <summary>
	/// Set back to 0 by CanonShootBall on every shot.
	/// </summary>
	private static int turnPegsHitCount;

	public Animator explosionAnimator;

	// лампочки
	public Sprite SpriteRedOn;
	public Sprite SpriteRedOff;
	public Sprite SpriteWhiteOn;
	public Sprite SpriteWhiteOff;
	public Sprite SpriteBlueOn;
	public Sprite SpriteBlueOff;
	public Sprite SpriteGoldOn;
	public Sprite SpriteGoldOff;
	public Sprite Sprite2Hits;
	public Sprite Sprite3Hits;

	// отскоки
	public PhysicsMaterial2D BounceMaterial;
	public PhysicsMaterial2D NoBounceMaterial;

	private Collider2D bodyCollider;

	// спрайты для состояния "попадания тут уже были"
	Sprite spriteOn;
	
	// спрайты для состояния "попадание сюда пропадает"
	Sprite spriteOff;

	// анимации
	public ParticleSystem Effect2Hit;
	public ParticleSystem Effect3Hit;

	// текст со счетом
	public tk2dTextMesh ScoreText;
	public Vector3 ScoreTextPosition;
	public Color ScoreTextColorBlue1;
	public Color ScoreTextColorBlue2;
	public Color ScoreTextColorRed1;
	public Color ScoreTextColorRed2;
	public Color ScoreTextColorWhite1;
	public Color ScoreTextColorWhite2;
	public Color ScoreTextColorGold1;
	public Color ScoreTextColorGold2;
	
	// параметры, зависящие от типа гвоздя
	bool completesLevel;

	// звуки
	public AudioClip[] HitSounds;
	public AudioClip HitTwoThreeSound;
	public AudioClip HitGoldSound;
    public AudioClip HitPowerUpSound;
	public AudioClip HitLastPegSound;
	public AudioClip DestroySound;
	public AudioClip AppearSound;
	/// <summary>
	/// Static, so only the first Appear coroutine to finish its wait plays AppearSound; Start sets
	/// it again for each peg.
	/// </summary>
	private static bool playAppearSound = false;
	/// <summary>
	/// Minimum gap between two destroy sounds.
	/// </summary>
	const double destroySoundLimitMs = 600.0f;
	private static DateTime timeDestroySoundPlayed;

	public GameObject PegAppear;
	public GameObject PegExplosion;
	public GameObject PegRedFail;

	/// <summary>
	/// Marks that score and counters were already applied by HandleHit or DoDestroy, so DoDestroy
	/// does not apply them a second time.
	/// </summary>
	bool didCalculateHit;

	// good hit random
	public RandomType RandomMode;
	public bool IsRandom;

	// base sorting layer
	public int BaseSotringLayerID;

	bool editorLevel = false;
	bool destroyed;

	/// <summary>
	/// Instance IDs of objects currently pressing on this peg; DoBallPressure adds them and
	/// OnCollisionExit2D removes them.
	/// </summary>
	private List<int> pressureIDs;
	const float appearanceOffset = 8;
    const float appearanceScale = 0.2f;
	/// <summary>
	/// How long contact must last before the peg explodes; SetPressureExplosionTime can change the
	/// default.
	/// </summary>
	private float pressureExplodeTime = PRESSURE_EXPLODE_TIME;
	const float PRESSURE_EXPLODE_TIME = 0.183f;

	/// <summary>
	/// Global collidable state, applied again in OnEnable so pegs enabled later match it.
	/// </summary>
	private static bool isCollidable = true;
	/// <summary>
	/// A peg made gold by HitByGoldenBallPowerUp keeps its gold status and never passes it on.
	/// </summary>
	private bool isMarkedGoldenByPowerup = false;

	/// <summary>
	/// Moves the shared timer back by the limit, so a destroy sound can play right away.
	/// </summary>
	public Pinn()
	{
		hitCount = 0;
		timeDestroySoundPlayed = DateTime.Now.AddMilliseconds(-destroySoundLimitMs);
	}

	/// <summary>
	/// Runs once for the type, so every cannon shot restarts the turn's hit order.
	/// </summary>
	static Pinn()
	{
		Canon.OnShootBall += CanonShootBall;
	}

	/// <summary>
	/// Caches the collider used by SetColliderState; this overwrites any inspector value of
	/// BaseSotringLayerID with the renderer's layer.
	/// </summary>
	void Awake()
	{
		bodyCollider = GetComponent<Collider2D>();

		BaseSotringLayerID = GetComponent<Renderer>().sortingLayerID;
		HasControlOnColor = true;

		pressureIDs = new List<int>();
	}

	/// <summary>
	/// Shows all sprites again, since Appear and DoDestroy hide them, and applies the global
	/// collidable state.
	/// </summary>
	void OnEnable()
	{
		spriteRenderer = GetComponent<Renderer>() as SpriteRenderer;

        foreach ( SpriteRenderer subSpriteRenderer in GetComponentsInChildren<SpriteRenderer>() )
		{
			subSpriteRenderer.enabled = true;
        }

		spriteRenderer.enabled = true;

		GameManager.OnFailEffectStart += RedFailEffect;

        SetColliderState(isCollidable);
	}

	void OnDisable()
	{
        GameManager.OnFailEffectStart -= RedFailEffect;
	}

	// Use this for initialization
	void Start()
	{
		// Adds this peg to the static counters. Level 0 counts as the editor level, which turns
		// off last-peg detection and the last-peg sound.
		UpdateCounter(this);

		if (GameManager.Instance.CurrentLevel == 0) editorLevel = true;

		spriteRenderer = GetComponent<Renderer>() as SpriteRenderer;

		playAppearSound = true;

		// подписались
		GameManager.TurnEnded += OnTurnEnd;
		OnMiddleBounceUpdated += HandleOnMiddleBounceUpdated;
		GameManager.OnScoreChanged += OnScoreChanged;

		// если красный - вешаем тэг и триггерим что уровень закончен при попадании
		if (Mode == PegMode.Red || Mode == PegMode.TwoHits || Mode == PegMode.ThreeHits)
		{
			// The "CompletePeg" tag is also the key used to count hit sounds in HandleHit.
			completesLevel = true;
		
			gameObject.tag = "CompletePeg";
		}

		// Level 6 is capped at 3 hits; other levels read peg_max_hits, and int.Parse throws if the
		// setting is not a number.
		if (GameManager.Instance.CurrentLevel == 6)
		{
			maxHits = 3;
		}
		else
		{
			maxHits = int.Parse(SettingsData.GetDefault("peg_max_hits", "8"));
		}

		minHits = 0;

		// Multi-hit pegs raise both limits. With the default of 8, a ThreeHits peg gets minHits 2
		// and maxHits 10: it becomes destroyable on its third hit and is forced to explode on its
		// eleventh.
		if (Mode == PegMode.TwoHits)
		{
			maxHits += 1;
			minHits = 1;
		}

		else if (Mode == PegMode.ThreeHits)
		{
			maxHits += 2;
			minHits = 2;
		}

		destroyed = false;

		SetSpriteForMode();
		SetColliderMaterial();

		// When PreventAppearance returns true, the peg skips the staggered reveal and stays
		// visible.
		if (!Utils.PreventAppearance(transform))
		{			
			StartCoroutine(Appear());
		}
	}

	void CheckAndSendCanDestroy()
	{
		if (CanDestroy && !hasSentCanDestroyPeg && OnCanDestroyPeg != null)
		{
			hasSentCanDestroyPeg = true;
			OnCanDestroyPeg();
		}
	}

	/// <summary>
	/// Turns a multi-hit peg straight into a hit Red peg. It removes the extra counts (1 for
	/// TwoHits, 2 for ThreeHits) and leaves the single Red count for DoDestroy to remove. It sets
	/// hitCount to minHits + 1 so CanDestroy holds. Other modes are left unchanged.
	/// </summary>
	public void SetPegAsCompleteForFallingPegs()
	{
		switch (Mode)
		{
			case PegMode.TwoHits:
				NumberOfCompletePegs--;
				hitCount = minHits + 1;
				CheckAndSendCanDestroy();

				SetMode(PegMode.Red);
				break;
			case PegMode.ThreeHits:
				NumberOfCompletePegs -= 2;
				hitCount = minHits + 1;
				CheckAndSendCanDestroy();

				SetMode(PegMode.Red);
				break;
		}
	}

	/// <summary>
	/// Start sets maxHits, so a value set before Start runs is overwritten.
	/// </summary>
	public void SetMaxHits(int hits)
	{
		maxHits = hits;
	}

	/// <summary>
	/// Any score change ends the temporary state and puts back this peg's normal material.
	/// </summary>
	void OnScoreChanged(int delta)
	{
		isMiddleBounceTemp = false;
		SetColliderMaterial();
	}

	/// <summary>
	/// Only NoBounce pegs react: true forces NoBounceMaterial even on middle-bounce pegs, and false
	/// restores their usual material.
	/// </summary>
	void HandleOnMiddleBounceUpdated(bool temp)
	{
		if (Bounciness == PhysicsMode.NoBounce)
		{
			if (temp)
			{
				SetTempColliderMaterial();
			}
			else
			{
				SetColliderMaterial();
			}
		}
	}

	/// <summary>
	/// The material is swapped while the collider is disabled, and the collider's previous enabled
	/// state is restored afterwards.
	/// </summary>
	void SetColliderMaterial()
	{
		bool enabled = GetComponent<Collider2D>().enabled;
		GetComponent<Collider2D>().enabled = false;
		switch (Bounciness)
		{
			case PhysicsMode.Bounce:
				if (GetComponent<Collider2D>().sharedMaterial != BounceMaterial)
					GetComponent<Collider2D>().sharedMaterial = BounceMaterial;
				break;
			case PhysicsMode.NoBounce:
				if (IsMiddleBounce)
				{
					GetComponent<Collider2D>().sharedMaterial = BounceMaterial;
				}
				else
				{
					GetComponent<Collider2D>().sharedMaterial = NoBounceMaterial;
				}
				break;
		}
		GetComponent<Collider2D>().enabled = enabled;
	}

	/// <summary>
	/// Only changes anything on a NoBounce peg whose material is not already NoBounceMaterial, such
	/// as a middle-bounce peg.
	/// </summary>
	void SetTempColliderMaterial()
	{
		Collider2D collider2d = GetComponent<Collider2D>();
		bool enabled = collider2d.enabled;
		if (Bounciness == PhysicsMode.NoBounce && collider2d.sharedMaterial != NoBounceMaterial)
		{
			collider2d.enabled = false;
			collider2d.sharedMaterial = NoBounceMaterial;
			collider2d.enabled = enabled;
		}
	}

	/// <summary>
	/// Hides the peg, then waits (x + 8) * 0.2 s before showing it, so pegs appear from left to
	/// right: x = -8 waits 0 s and x = 2 waits 2 s.
	/// </summary>
	IEnumerator Appear()
	{
		foreach (SpriteRenderer subSpriteRenderer in GetComponentsInChildren<SpriteRenderer>())
        {
            subSpriteRenderer.enabled = false;
        }

		spriteRenderer.enabled = false;

		yield return new WaitForSeconds((this.transform.position.x + appearanceOffset) * appearanceScale);

		if (playAppearSound)
		{
			GameManager.Instance.PlayFx(AppearSound);
			playAppearSound = false;
		}

		foreach (SpriteRenderer subSpriteRenderer in GetComponentsInChildren<SpriteRenderer>())
		{
			subSpriteRenderer.enabled = true;
		}

		spriteRenderer.enabled = true;

		GameObject pegAppear = Instantiate(PegAppear, transform.position, Quaternion.identity) as GameObject;
		// Only a Red peg gets the red version of the appear effect; multi-hit pegs do not.
		pegAppear.GetComponent<PegAppear>().isRed = Mode == PegMode.Red;
	}

	/// <summary>
	/// Only level-completing pegs that were not hit show the fail effect. IsHit is always false for
	/// TwoHits and ThreeHits, so those always show it.
	/// </summary>
	void RedFailEffect()
	{
        if (Mode != PegMode.Red && Mode != PegMode.TwoHits && Mode != PegMode.ThreeHits)
        {
            return;
        }

        if (IsHit)
        {
            return;
        }
		
		StartCoroutine(RedFailEffectAnimate());
	}
	
	IEnumerator RedFailEffectAnimate()
	{
        // Delay is (x + 4) * 0.1 s; for example x = 6 gives 1 s. The last wait only keeps the
        // coroutine alive until about 10 s.
        float appearTime = (transform.position.x + appearanceOffset/2) * 0.1f;

        yield return new WaitForSeconds(appearTime);

        Instantiate(PegRedFail, transform.position, Quaternion.identity);

        yield return new WaitForSeconds(10 - appearTime);
	}

	/// <summary>
	/// Unsubscribes first. OnDestroyed is raised only while playing, and LastPeg is cleared when it
	/// points to this peg.
	/// </summary>
	void OnDestroy()
	{
		// отписались
		GameManager.TurnEnded -= OnTurnEnd;
		OnMiddleBounceUpdated -= HandleOnMiddleBounceUpdated;
		GameManager.OnScoreChanged -= OnScoreChanged;
		
		if (OnDestroyed != null && GameManager.Instance.CurLevelState == GameManager.PlayState.Playing)
		{
			OnDestroyed(completesLevel);
		}

		NumberOfPegs--;

		if (LastPeg == this)
		{
			LastPeg = null;
		}
	}

	static void CanonShootBall()
	{
		turnPegsHitCount = 0;
	}

	static void ResetCounters()
	{
		NumberOfCompletePegs = 0;
		TotalNumberOfCompletePegs = 0;
		NumberOfRegularPegs = 0;
		NumberOfHardRandomPegs = 0;
		NumberOfNormalRandomPegs = 0;
		NumberOfPegsOnStart = 0;
		NumberOfRandomPegsOnStart = 0;
		NumberOfGoldenPegsHit = 0;
		NumberOfPegs = 0;
		NumberOfBluePegs = 0;
	}

	/// <summary>
	/// Recounts from zero using every Pinn that FindObjectsOfType returns.
	/// </summary>
	public static void UpdateCounters()
	{
		ResetCounters();

		Pinn[] pins = GameObject.FindObjectsOfType<Pinn>();
		foreach (Pinn pin in pins)
		{
			UpdateCounter(pin);
		}
	}

	/// <summary>
	/// Example: a TwoHits peg adds 2 to both complete counters and 2 to NumberOfPegsOnStart. The
	/// White branch is an else of the ThreeHits check, so only White pegs count as regular.
	/// </summary>
	public static void UpdateCounter(Pinn pegScript)
	{
		if (pegScript != null)
		{
			if (pegScript.Mode == PegMode.Red)
			{
				NumberOfCompletePegs++;
				TotalNumberOfCompletePegs++;
			}
			if (pegScript.Mode == PegMode.TwoHits)
			{
				NumberOfPegsOnStart++;
				NumberOfCompletePegs += 2;
				TotalNumberOfCompletePegs += 2;
			}
			if (pegScript.Mode == PegMode.ThreeHits)
			{
				NumberOfPegsOnStart += 2;
				NumberOfCompletePegs += 3;
				TotalNumberOfCompletePegs += 3;
			}
			else if (pegScript.Mode == PegMode.White)
			{
				NumberOfRegularPegs++;
			}
			if (pegScript.Mode == PegMode.Blue)
			{
				NumberOfBluePegs++;
			}
			if (pegScript.IsRandom)
			{
				NumberOfRandomPegsOnStart++;
				if (pegScript.RandomMode == RandomType.Hard)
				{
					NumberOfHardRandomPegs++;
				}
				else
				{
					NumberOfNormalRandomPegs++;
				}
			}

			NumberOfPegsOnStart++;
			NumberOfPegs++;
		}
	}

	/// <summary>
	/// Shows spriteOn once the peg is hit and spriteOff otherwise, but only when the peg controls
	/// its own color.
	/// </summary>
	public void RefreshVisuals()
	{
		SetSpriteForMode();
		if (HasControlOnColor)
		{
			if (IsHit)
			{
				spriteRenderer.sprite = spriteOn;
			}
			else
			{
				spriteRenderer.sprite = spriteOff;
			}
		}
	}

	/// <summary>
	/// Multi-hit pegs use one sprite for both states. The renderer is fetched here if it is not
	/// cached yet, so SetMode works even before OnEnable has run.
	/// </summary>
	void SetSpriteForMode()
	{
		switch (Mode)
		{
			case PegMode.Red:
				spriteOn = SpriteRedOn;
				spriteOff = SpriteRedOff;
				break;
			case PegMode.White:
				spriteOn = SpriteWhiteOn;
				spriteOff = SpriteWhiteOff;
				break;
			case PegMode.Blue:
				spriteOn = SpriteBlueOn;
				spriteOff = SpriteBlueOff;
				break;
			case PegMode.TwoHits:
				spriteOn = Sprite2Hits;
				spriteOff = Sprite2Hits;
				break;
			case PegMode.ThreeHits:
				spriteOn = Sprite3Hits;
				spriteOff = Sprite3Hits;
				break;
			case PegMode.Gold:
				spriteOn = SpriteGoldOn;
				spriteOff = SpriteGoldOff;
				break;
		}	

		if (HasControlOnColor)
		{
			if (spriteRenderer == null)
			{
				spriteRenderer = GetComponent<SpriteRenderer>();
				spriteRenderer.sprite = spriteOff;
			}
			else
			{
				spriteRenderer.sprite = spriteOff;
			}
		}
	}

	/// <summary>
	/// Destroyable pegs explode. A gold peg that was not hit hands gold to another peg once no ball
	/// is active, unless a power-up made it gold.
	/// </summary>
	void OnTurnEnd()
	{
		if (CanDestroy)
		{
			StartCoroutine(DoDestroy());
		}
		else if (Mode == PegMode.Gold && !Ball.IsActive && !isMarkedGoldenByPowerup)
		{
			ChangeGoldenPeg();
		}
	}

	/// <summary>
	/// Added when a gold peg is hit. After a ball is destroyed and none is active, it moves gold
	/// and removes itself and its exit handler.
	/// </summary>
	void OneTimeChangeGoldenPeg(bool inBucket)
	{
        if (!Ball.IsActive)
        {
            ChangeGoldenPeg();
			Ball.OnDestroyed -= OneTimeChangeGoldenPeg;
			GameManager.ExitingLevel -= OneTimeChangeGoldenPegDisable;
        }
	}

	/// <summary>
	/// Removes both one-time handlers when the level is exited.
	/// </summary>
	void OneTimeChangeGoldenPegDisable()
	{
		Ball.OnDestroyed -= OneTimeChangeGoldenPeg;
		GameManager.ExitingLevel -= OneTimeChangeGoldenPegDisable;
	}

	/// <summary>
	/// Picks pegs at random and drops each one that fails, so every peg is tried at most once. The
	/// first White peg that was not hit becomes gold and this peg turns White. If none qualifies,
	/// nothing changes. The this != null check uses Unity's destroyed-object comparison.
	/// </summary>
	void ChangeGoldenPeg()
	{
		try
		{
			var pins = new List<Pinn>(FindObjectsOfType<Pinn>());
			while (pins.Count > 0)
			{
				int index = UnityEngine.Random.Range(0, pins.Count);
				Pinn pin = pins[index];
				if (pin != null && pin.Mode == PegMode.White && !pin.IsHit)
				{
					if (this != null)
					{
						SetMode(PegMode.White);
					}

					pin.SetMode(PegMode.Gold);
					break;
				}

				pins.RemoveAt(index);
			}
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	/// <summary>
	/// A non-collidable peg becomes a trigger, so balls pass through it but OnTriggerEnter2D still
	/// reports the hit.
	/// </summary>
	public void SetColliderState(bool collidable)
	{
        bodyCollider.isTrigger = !collidable;
	}

	public static void SetPegsCollisionState(bool isCollidable)
	{
        Pinn.isCollidable = isCollidable;

        var allPegs = GameObject.FindObjectsOfType<Pinn>();
        foreach (var pinn in allPegs)
        {
            pinn.SetColliderState(isCollidable);
        }
	}

	/// <summary>
	/// For TwoHits and ThreeHits the raised minHits means it only becomes true after the peg has
	/// turned Red and been hit once more.
	/// </summary>
	public bool CanDestroy
	{
		get { return hitCount > minHits; }
	}

	/// <summary>
	/// Multi-hit pegs never report a hit. A TwoHits peg becomes Red with hitCount 1 and minHits 1,
	/// so it only counts as hit after the next hit.
	/// </summary>
	public bool IsHit
	{
		get { return hitCount > minHits && !(Mode == PegMode.TwoHits || Mode == PegMode.ThreeHits); }
	}

	/// <summary>
	/// True when the peg had not been hit before this hit.
	/// </summary>
	public bool JustGotHit { get; private set; }

	public int PinnID { get; set; }

	/// <summary>
	/// The first block repeats HandleHit's accounting for pegs that reach destruction without it.
	/// Any remaining multi-hit peg is turned into Red first, and its extra counts are removed.
	/// </summary>
	private IEnumerator DoDestroy(bool immediate = false, bool playSound = true)
	{
		if (!didCalculateHit)
		{
			if (Mode == PegMode.ThreeHits)
			{
				NumberOfCompletePegs -= 2;
				SetMode(PegMode.Red);
			}

			if (Mode == PegMode.TwoHits)
			{
				NumberOfCompletePegs--;
				SetMode(PegMode.Red);
			}

			if (completesLevel)
			{
				NumberOfCompletePegs--;
			}
			else if (Mode == PegMode.White)
			{
				NumberOfRegularPegs--;
			}
			else if (Mode == PegMode.Gold)
			{
				NumberOfGoldenPegsHit++;
			}
			else if (Mode == PegMode.Blue)
			{
				NumberOfBluePegs--;
			}

			if (IsRandom)
			{
				if (RandomMode == RandomType.Hard)
				{
					NumberOfHardRandomPegs--;
				}
				else
				{
					NumberOfNormalRandomPegs--;
				}
			}

			GameManager.Instance.AddTurnScore(Score);

			if (CompletesLevel)
			{
				GameManager.Instance.PegDestroyed(PinnID);
			}

            // Immediate destructions get slot 0 and do not use a turn slot; the others take the
            // next slot.
            if (immediate || Mode == Pinn.PegMode.TwoHits || Mode == Pinn.PegMode.ThreeHits)
			{
				hitOrder = 0;
			}
			else
			{
				hitOrder = turnPegsHitCount;
				turnPegsHitCount++;
			}

			didCalculateHit = true;
		}

		// The destroyed flag makes the explosion sequence run only once, even when several callers
		// start DoDestroy.
		if (LastPeg != this && !destroyed)
		{
			destroyed = true;

			if (!immediate)
			{
				// For example, the third peg in a turn (hitOrder 2) waits 0.1 s.
				yield return new WaitForSeconds(hitOrder * 0.05f);
			}

            foreach(SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>() )
			{
				sr.enabled = false;
            }

			spriteRenderer.enabled = false;

			Instantiate(PegExplosion, transform.position, Quaternion.identity);

            if (ShadowSpriteRenderer != null)
			{
				ShadowSpriteRenderer.enabled = false;
            }

			GetComponent<Collider2D>().enabled = false;

			if (playSound)
			{
				PlayDestroySound();
			}
		
			// The GameObject stays in the scene for 2 s, hidden and without a collider, before it
			// is destroyed.
			yield return new WaitForSeconds(2.0f);

			Destroy(gameObject);
		}
	}

	public void SetPressureExplosionTime(float time)
	{
		pressureExplodeTime = time;
	}

	/// <summary>
	/// Records the contact. If the same object is still listed after pressureExplodeTime, the peg
	/// explodes during the turn. It is started by name so that OnCollisionExit2D can stop it by
	/// name.
	/// </summary>
	IEnumerator DoBallPressure(int gameObjectID)
	{
		if (LastPeg != this)
		{
			pressureIDs.Add(gameObjectID);
			

			float destroyTime = Time.time + pressureExplodeTime;
			while (destroyTime > Time.time && pressureIDs.Contains(gameObjectID))
			{
				yield return null;
			}

			if (pressureIDs.Contains(gameObjectID))
			{
				StartCoroutine(DoDestroy());
			}
		}
	}

	/// <summary>
	/// With no colliding object there is no combo check, and the explosion animation plays only if
	/// the peg is not yet destroyable.
	/// </summary>
	void Hit()
	{
		HandleHit(null);
	}

	void HitWithoutSound()
	{
		HandleHit(null, false);
	}

	void HandleHit(GameObject collGameObject, bool makeHitSound = true)
	{
		// The animation plays for every real collision, and also for a hit without an object while
		// the peg is not yet destroyable.
		if (collGameObject != null || !CanDestroy)
		{
			explosionAnimator.gameObject.SetActive(true);
            explosionAnimator.SetTrigger("Explode");
		}

		// The first branch handles pegs that were not hit yet; destroyable pegs only report a
		// repeat combo to the ball.
		if (!CanDestroy)
		{
			if (GameManager.Instance.CurLevelState == GameManager.PlayState.Playing && collGameObject != null)
			{
				var ball = collGameObject.GetComponent<Ball>();
				if (ball != null)
				{
					ball.CheckCombo(this, false);

					// A Bounce-peg hit ends the temporary state, and a hit on a non-middle
					// NoBounce peg starts it. Every peg then updates its material through the
					// event.
					if (isMiddleBounceTemp && Bounciness == PhysicsMode.Bounce)
					{
						isMiddleBounceTemp = false;
						if (OnMiddleBounceUpdated != null)
						{
							OnMiddleBounceUpdated(false);
						}
					}
					else if (!isMiddleBounceTemp && Bounciness == PhysicsMode.NoBounce && !IsMiddleBounce)
					{
						isMiddleBounceTemp = true;
						if (OnMiddleBounceUpdated != null)
						{
							OnMiddleBounceUpdated(true);
						}
					}
				}
			}

			//меняем спрайт на "потух"
			if (HasControlOnColor && Mode != PegMode.TwoHits && Mode != PegMode.ThreeHits)
			{
				spriteRenderer.sprite = spriteOn;
			}

			// A gold peg hit by a ball gets one-time handlers that move gold when the ball is
			// gone, unless a power-up made it gold.
			if (Mode == PegMode.Gold)
			{
                if (!isMarkedGoldenByPowerup)
                {
                    Ball.OnDestroyed += OneTimeChangeGoldenPeg;
				    GameManager.ExitingLevel += OneTimeChangeGoldenPegDisable;
                }

				GoldPegAnimationManager.PlayAnimation(this);
			}

			// Multi-hit pegs skip scoring here; they score once they have stepped down to Red.
			if (Mode != PegMode.TwoHits && Mode != PegMode.ThreeHits)
			{
				if (completesLevel)
				{
					NumberOfCompletePegs--;
				}
				else if (Mode == PegMode.White)
				{
					NumberOfRegularPegs--;
				}
				else if (Mode == PegMode.Gold)
				{
					NumberOfGoldenPegsHit++;
				}
				else if (Mode == PegMode.Blue)
				{
					NumberOfBluePegs--;
				}

				if (IsRandom)
				{
					if (RandomMode == RandomType.Hard)
					{
						NumberOfHardRandomPegs--;
					}
					else
					{
						NumberOfNormalRandomPegs--;
					}
				}

				ShowScoreElement();


				GameManager.Instance.AddTurnScore(Score);


				if (CompletesLevel)
				{
					GameManager.Instance.PegDestroyed(PinnID);
				}

				didCalculateHit = true;
				
				hitOrder = turnPegsHitCount;
				turnPegsHitCount++;
			}

            // Sound priority is Blue, then multi-hit, then Gold, then the last level-completing
            // peg, then the tag-based sequence.
            if (makeHitSound)
			{
				if (Mode == PegMode.Blue)
				{
					GameManager.Instance.PlayFx(HitPowerUpSound);
				}
                else if (Mode == PegMode.TwoHits || Mode == PegMode.ThreeHits)
                {
                    GameManager.Instance.PlayFx(HitTwoThreeSound);
                }
                else if (Mode == PegMode.Gold)
                {
                    GameManager.Instance.PlayFx(HitGoldSound);
                }
                else if (!editorLevel && completesLevel && NumberOfCompletePegs <= 0 && LastPeg == null)
				{
					GameManager.Instance.PlayFx(HitLastPegSound);
				}
				else
				{
					// The counter for this tag, minus 1, gives a zero-based index, capped at the
					// last clip. For example, with 3 clips the fifth hit plays clip index 2.
					int objectHits = GameManager.Instance.IncrementHitCountForObjectName(this.tag) - 1;

					if (objectHits >= HitSounds.Length)
					{
						GameManager.Instance.PlayFx(HitSounds[HitSounds.Length - 1]);
					}
					else
					{
						GameManager.Instance.PlayFx(HitSounds[objectHits]);
				}
				}
			}
		}
		else
		{
			if (GameManager.Instance.CurLevelState == GameManager.PlayState.Playing && collGameObject != null)
			{
				var ball = collGameObject.GetComponent<Ball>();
				if (ball != null)
				{
					ball.CheckCombo(this, true);
				}
			}
		}
		
		
		JustGotHit = false;
		if (!IsHit)
		{
			JustGotHit = true;
		}

		// The counter goes up only after JustGotHit and the combo checks have read the old value.
		hitCount++;

		CheckAndSendCanDestroy();
		// Done after the CanDestroy event, so the last-peg check sees the counters already updated
		// by this hit.
		TryCompleteLevel();

		if (OnPegHit != null)
		{
			OnPegHit();
		}
		
		if (OnCurrentPegHit != null)
		{
			OnCurrentPegHit();
		}

		// Forces the explosion during the turn. With the default of 8, a ninth hit on a Red peg
		// destroys it.
		if (hitCount > maxHits)
		{
			StartCoroutine(DoDestroy());
		}

		// Each hit on a multi-hit peg drops one mode and removes one complete count: ThreeHits
		// becomes TwoHits, and TwoHits becomes Red.
		if (Mode == PegMode.TwoHits)
		{
            if (Effect2Hit) 
			{
				Effect2Hit.Play();
            }

			Mode = PegMode.Red;
			NumberOfCompletePegs--;
			SetSpriteForMode();
		}
		else if (Mode == PegMode.ThreeHits)
		{
            if (Effect3Hit)
            {
                Effect3Hit.Play();
            }

			Mode = PegMode.TwoHits;
			NumberOfCompletePegs--;
			SetSpriteForMode();
		}
	}

    /// <summary>
    /// Marks this peg as LastPeg when the complete count reaches zero or below and none was marked
    /// yet. The event is raised only outside bonus time.
    /// </summary>
    private void TryCompleteLevel()
    {
		if (!editorLevel && completesLevel && NumberOfCompletePegs <= 0 && LastPeg == null)
		{
			Debug.Log("Last Peg hit. NumberOfCompletePegs= " + NumberOfCompletePegs);
			LastPeg = this;

            if ( GameManager.Instance.CurLevelState != GameManager.PlayState.BonusTime && OnLastPegHit != null)
			{
				OnLastPegHit();
			}
		}
    }

	/// <summary>
	/// Forwards only while hitCount is 0, so constant contact adds no more hits after the first
	/// one.
	/// </summary>
	void OnCollisionStay2D(Collision2D coll)
	{
		if (hitCount > 0)
		{
			return;
		}
		
		HandleCollision(coll.gameObject);
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		HandleCollision(coll.gameObject);
	}

	/// <summary>
	/// "NonDestroying" objects are ignored. Pressure tracking runs only for single-hit modes.
	/// Objects tagged Finish, Bucket or InBucket destroy the peg at once after the hit.
	/// </summary>
	void HandleCollision(GameObject collGameObject, bool makeHitSound = true)
	{
		if (collGameObject != null && collGameObject.CompareTag("NonDestroying"))
		{
			return;
		}

		if (collGameObject != null && Mode != PegMode.TwoHits && Mode != PegMode.ThreeHits)
		{
			StartCoroutine("DoBallPressure", collGameObject.GetInstanceID());
		}

		HandleHit(collGameObject, makeHitSound);

		if (collGameObject != null && 
				LastPeg != this && 
				(collGameObject.CompareTag("Finish") ||
				 collGameObject.CompareTag("Bucket") ||
				 collGameObject.CompareTag("InBucket")))
		{
			StartCoroutine(DoDestroy(true));
		}
	}

	/// <summary>
	/// "n0" formats the score with group separators and no decimals, so 1500 shows as 1,500 under
	/// an English culture. Multi-hit modes keep their current colors.
	/// </summary>
	void ShowScoreElement()
	{
		ScoreText.gameObject.SetActive(true);
		ScoreText.text = String.Format("{0:n0}", Score);

		switch (Mode)
		{
			case PegMode.Red:
				ScoreText.color = ScoreTextColorRed1;
				ScoreText.color2 = ScoreTextColorRed2;
				break;
			case PegMode.White:
				ScoreText.color = ScoreTextColorWhite1;
				ScoreText.color2 = ScoreTextColorWhite2;
				break;
			case PegMode.Blue:
				ScoreText.color = ScoreTextColorBlue1;
				ScoreText.color2 = ScoreTextColorBlue2;
				break;
			case PegMode.Gold:
				ScoreText.color = ScoreTextColorGold1;
				ScoreText.color2 = ScoreTextColorGold2;
				break;
		}

		ScoreText.transform.position = this.transform.position + ScoreTextPosition;
		ScoreText.transform.rotation = Quaternion.identity;
		ScoreText.Commit();
	}

	/// <summary>
	/// Ignores other triggers, so only solid colliders hit a trigger-mode peg.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
        if (other.isTrigger)
        {
            return;
        }
  
		HandleCollision(other.gameObject);
	}

	/// <summary>
	/// Blue pegs are not affected. Any other peg counts a hit without sound and, if destroyable,
	/// explodes at once and silently.
	/// </summary>
	void DestroyByPowerUp()
	{
		//Pin's state can be "Did not hit at all".
		if (Mode != PegMode.Blue)
		{
			HandleCollision(null, false);

			if (this != null)
			{
				if (CanDestroy && !destroyed)
				{
					StartCoroutine(DoDestroy(true, false));
				}
			}
		}
	}

	void DestroyByPowerUpWithBlue()
	{
		PowerUp powerup = this.GetComponent<PowerUp>();
		StartCoroutine(DestroyByPowerUpWithBlueInternal(powerup));
	}

	/// <summary>
	/// Waits for the PowerUp's activation to finish if one is attached, then counts a silent hit
	/// and starts the staggered explosion.
	/// </summary>
	private IEnumerator DestroyByPowerUpWithBlueInternal(PowerUp p)
	{
		if (p != null)
		{
			yield return StartCoroutine(p.ActivatePowerUp());
		}

		HandleCollision(null, false);
		if (CanDestroy)
		{
			StartCoroutine(DoDestroy(false, false));
		}
	}

	/// <summary>
	/// Removing the ID lets DoBallPressure end without an explosion. When no contacts remain, every
	/// pressure coroutine started by name is stopped.
	/// </summary>
	void OnCollisionExit2D(Collision2D coll)
	{
		if (pressureIDs.Contains(coll.gameObject.GetInstanceID()))
		{
			pressureIDs.Remove(coll.gameObject.GetInstanceID());
		}

		if (pressureIDs.Count == 0)
		{
			StopCoroutine("DoBallPressure");
		}
	}

	/// <summary>
	/// Plays only while the level is playing and at most once per 600 ms, across all pegs.
	/// </summary>
	void PlayDestroySound()
	{
        if (GameManager.Instance.CurLevelState != GameManager.PlayState.Playing)
        {
            return;
        }

        if (DateTime.Now.Subtract(timeDestroySoundPlayed).TotalMilliseconds > destroySoundLimitMs)
        {
            GameManager.Instance.PlayFx(DestroySound);
            ResetDestroySoundTimer();
        }
	}

	public static void ResetDestroySoundTimer()
	{
		timeDestroySoundPlayed = DateTime.Now;
	}

    /// <summary>
    /// Clears and refills the table: Red 250, Blue 250, White 60, Gold 1500 unless the settings
    /// override them. TwoHits and ThreeHits get no entry.
    /// </summary>
    public static void UpdatePegScores()
	{
		PegScore.Clear();
		PegScore[PegMode.Red] = SettingsData.GetDefaultInt("score_peg_red", 250);
        PegScore[PegMode.Blue] = SettingsData.GetDefaultInt("score_peg_blue", 250);
		PegScore[PegMode.White] = SettingsData.GetDefaultInt("score_peg_silver", 60);
		PegScore[PegMode.Gold] = SettingsData.GetDefaultInt("score_peg_gold", 1500);
	}

    /// <summary>
    /// Disables the collider and fades only the sprites on this object, not those on its children.
    /// </summary>
    public void EnableGhostMode(bool doFadeAnim = false)
    {
		GetComponent<Collider2D>().enabled = false;
		SpriteRenderer[] sprites = GetComponents<SpriteRenderer>();
        for (int i = 0; i < sprites.Length; i++)
        {
            StartCoroutine(FadeOut(sprites[i], doFadeAnim));
        }
    }

    /// <summary>
    /// With the animation, it waits a random 0 to 0.3 s, spawns a glow, and lowers alpha by 0.02
    /// each frame; this takes about 38 frames and ends near 0.26. Without it, alpha is set to 0.25
    /// at once.
    /// </summary>
    private IEnumerator FadeOut(SpriteRenderer rndr, bool doFadeAnim)
    {
        if(doFadeAnim)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 0.3f));
            Instantiate(Resources.Load<GameObject>("WhitePegGlow"), transform.position, Quaternion.identity);
        }
        
        Color col = rndr.color;
        if (doFadeAnim)
        {
            for (float alpha = 1; alpha > 0.25f; alpha -= 0.02f)
            {
                col.a = alpha;
                rndr.color = col;
                yield return null;
            }
        }
        else
        {
            col.a = 0.25f;
            rndr.color = col;
        }
    }

    /// <summary>
    /// Turns the collider back on and sets full alpha on this object's sprites.
    /// </summary>
    public void DisableGhostMode(bool bringToFront = false)
    {
		GetComponent<Collider2D>().enabled = true;

		SpriteRenderer[] sprites = GetComponents<SpriteRenderer>();
        for (int i = 0; i < sprites.Length; i++)
        {
            Color col = sprites[i].color;
            col.a = 1;
            sprites[i].color = col;
        }
    }

	/// <summary>
	/// Changes only the mode and sprites; counters, completesLevel and the tag stay as they were.
	/// </summary>
	public void SetMode(PegMode mode)
	{
		Mode = mode;
		SetSpriteForMode();
	}

	public void BringToFront(float returnToBackAfter = 0)
	{
		foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
		{
			StartCoroutine(BringToFrontAndBack(sr, returnToBackAfter));
		}
	}

	/// <summary>
	/// Moves the sprite to the "InGameDark" layer, 5 orders up, and restores it when the time runs
	/// out or bonus time begins. With the default 0 it is restored right away in the same frame.
	/// </summary>
	private IEnumerator BringToFrontAndBack(SpriteRenderer spr, float returnToBackAfter = 0)
	{
		string baseLayer = spr.sortingLayerName;
		spr.sortingLayerName = "InGameDark";
		spr.sortingOrder += 5;

		float targetTime = Time.time + returnToBackAfter;
		while (Time.time < targetTime && GameManager.Instance.CurLevelState != GameManager.PlayState.BonusTime)
		{
			yield return null;
		}
		spr.sortingOrder -= 5;
		spr.sortingLayerName = baseLayer;
	}

	public void FireworkHit()
	{
		DestroyByPowerUp();
	}

	/// <summary>
	/// Removes this peg's remaining complete counts, for example 3 for ThreeHits. completesLevel
	/// stays true only if that empties the count, and then TryCompleteLevel can make this peg
	/// LastPeg. hitCount is set back to minHits, so the gold peg is neither destroyable nor lit.
	/// </summary>
	public void HitByGoldenBallPowerUp()
	{
		switch (Mode)
		{
			case PegMode.Red: NumberOfCompletePegs--;
				break;
			case PegMode.TwoHits: NumberOfCompletePegs -= 2;
				break;
			case PegMode.ThreeHits: NumberOfCompletePegs -= 3;
				break;
		}

		if(NumberOfCompletePegs > 0)
		{
			completesLevel = false;
		}

		hitCount = minHits;
		SetMode(PegMode.Gold);

	    tag = "Peg";

        isMarkedGoldenByPowerup = true;

		TryCompleteLevel();
	}
}
