using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager> {
	public enum PlayState {
		NotPlaying,
		Playing,
		Paused,
		BonusTime,
		Success,
		Failure,
		Complete
	}

	public const float FIXED_DELTA_TIME = 0.02f;

	private const string LevelsPath = "Levels/";
	private const string LevelElementsPath = "LevelElements/";
	private const string UnlockDataPath = "Data/UnlockData";
	private const string MapSceneName = "Map";
	private const string LevelCompleteSceneName = "LevelComplete";
	private const string LastOpenLevelKey = "LastOpenLevel";
	private const string LevelScoreKey = "LevelScore";
	private const string LevelStarsKey = "LevelStars";
	private const string FxOnKey = "FxOn";
	private const string MusicOnKey = "MusicOn";
	private const float EndLevelDelay = 2f;
	private const int CheatLevelsToOpen = 10;

	public delegate void LevelStateChanged(PlayState newState);
	public static event LevelStateChanged OnLevelStateChanged;

	public delegate void PauseStateChanged(bool paused);
	public static event PauseStateChanged OnPauseStateChanged;

	public delegate void ScoreChanged(int delta);
	public static event ScoreChanged OnScoreChanged;

	public delegate void FxStateChanged(bool isFxOn);
	public static event FxStateChanged OnFxStateChanged;

	public static event Action OnNumberOfBallsChanged;
	public static event Action OnFailEffectStart;
	public static event Action OnLevelLoaded;
	public static event Action OnLevelStarted;
	public static event Action TurnEnded;
	public static event Action ExitingLevel;

	public Canon Canon { get; set; }

	public PlayState CurLevelState { get; private set; }
	public int CurrentLevel { get; private set; }
	public int LastLevel { get; private set; }
	public int NumberOfBalls { get; private set; }
	public int LevelScore { get; private set; }
	public int PrevScore { get; private set; }
	public bool EndedSuccess { get; private set; }
	public bool UnlockedLevel { get; private set; }
	public bool HasLifeBeenDeductedThisLevel { get; private set; }

	public int MaxLevel {
		get { return LevelOperator.MaxLevel; }
	}

	public bool IsPlaying {
		get { return CurLevelState == PlayState.Playing || CurLevelState == PlayState.Paused || CurLevelState == PlayState.BonusTime; }
	}

	private PlayState stateBeforePause;
	private int turnScore;
	private bool turnInProgress;
	private bool loadingLevel;
	private bool pauseRequestedWhileLoading;
	private bool isFxOn = true;
	private bool isMusicOn = true;
	private AudioSource fxSource;
	private AudioSource musicSource;
	private MusicManager musicManager;
	private readonly List<SoundPoolItem> soundPool = new List<SoundPoolItem>();
	private readonly Dictionary<string, int> hitCounts = new Dictionary<string, int>();
	private readonly Dictionary<string, string> gameEndValues = new Dictionary<string, string>();
	private readonly HashSet<int> destroyedPegIds = new HashSet<int>();

	void Awake() {
		Time.fixedDeltaTime = FIXED_DELTA_TIME;
		CurrentLevel = LevelType.LobbyLevel;
		CurLevelState = PlayState.NotPlaying;

		fxSource = gameObject.AddComponent<AudioSource>();
		GameObject music = new GameObject("Music");
		music.transform.parent = transform;
		musicSource = music.AddComponent<AudioSource>();
		musicManager = music.AddComponent<MusicManager>();

		UpdateLastLevel(UserData.GetValueInt(LastOpenLevelKey, 1));
		InitAudioSettings();

		Canon.OnShootBall += HandleShootBall;
		Ball.OnDestroyed += HandleBallDestroyed;
		Pinn.OnLastPegHit += HandleLastPegHit;
	}

	void OnDestroy() {
		Canon.OnShootBall -= HandleShootBall;
		Ball.OnDestroyed -= HandleBallDestroyed;
		Pinn.OnLastPegHit -= HandleLastPegHit;
	}

	public void LoadLevel(int level) {
		LeaveLevel();

		LevelParams levelParams = LevelOperator.GetLevelParams(level);
		CurrentLevel = level;
		LevelScore = 0;
		PrevScore = UserData.GetValueInt(LevelScoreKey + level, 0);
		turnScore = 0;
		turnInProgress = false;
		EndedSuccess = false;
		UnlockedLevel = false;
		HasLifeBeenDeductedThisLevel = false;
		hitCounts.Clear();
		gameEndValues.Clear();
		destroyedPegIds.Clear();
		SetNumberOfBalls(levelParams.Balls);
		SetLevelState(PlayState.NotPlaying);
		loadingLevel = true;
		pauseRequestedWhileLoading = false;

		Application.LoadLevel(LevelController.ScreenID);
		StartCoroutine(BuildLevel(levelParams));
	}

	public void RestartLevel() {
		if (Singleton<UserData>.Instance.Lives <= 0) {
			NoMoreLivesController.ShowPop("restart_level");
			return;
		}
		LoadLevel(CurrentLevel);
	}

	public void LoadMap(string source) {
		LeaveLevel();

		Singleton<AnalyticsManager>.Instance.Track("open_map", new Dictionary<string, string> { { "source", source } });

		CurrentLevel = LevelType.LobbyLevel;
		SetLevelState(PlayState.NotPlaying);
		Application.LoadLevel(MapSceneName);
	}

	public void UpdateLastLevel(int level) {
		LastLevel = level;
	}

	public void CheatOpenMoreLevels() {
		UpdateLastLevel(Mathf.Max(LastLevel, Mathf.Min(MaxLevel, LastLevel + CheatLevelsToOpen)));
		UserData.SetValue(LastOpenLevelKey, LastLevel, true);
	}

	public string GetCurrentLockedWorldPublicName() {
		UnlockData unlockData = Resources.Load<UnlockData>(UnlockDataPath);
		if (unlockData == null) {
			return string.Empty;
		}

		UnlockData.UnlockBundle[] bundles = unlockData.UnlockBundles;
		for (int i = 0; i < bundles.Length; i++) {
			if (bundles[i].level > LastLevel) {
				int lastWorldLevel = i + 1 < bundles.Length ? bundles[i + 1].level - 1 : MaxLevel;
				return string.Format("levels {0}-{1}", bundles[i].level, lastWorldLevel);
			}
		}
		return string.Empty;
	}

	public void AddBalls(int count) {
		SetNumberOfBalls(NumberOfBalls + count);
	}

	public void AddTurnScore(int score) {
		turnScore += score;
	}

	public void PegDestroyed(int pinnId) {
		if (destroyedPegIds.Add(pinnId)) {
			IncrementGameEndValue("red_pegs_destroyed", 1);
		}
	}

	public int IncrementHitCountForObjectName(string objectName) {
		int count;
		hitCounts.TryGetValue(objectName, out count);
		count++;
		hitCounts[objectName] = count;
		return count;
	}

	public void IncrementGameEndValue(string key, int delta) {
		string current;
		int value = 0;
		if (gameEndValues.TryGetValue(key, out current)) {
			int.TryParse(current, out value);
		}
		gameEndValues[key] = (value + delta).ToString();
	}

	public void SetGameEndValue(string key, string value) {
		gameEndValues[key] = value;
	}

	public void WheelPowerupChosen(PowerUpType powerUpType) {
		SetGameEndValue("wheel_powerup", powerUpType.ToString());
	}

	public void SetGamePaused(bool paused) {
		if (loadingLevel) {
			pauseRequestedWhileLoading = paused;
			return;
		}

		if (paused) {
			if (CurLevelState != PlayState.Playing && CurLevelState != PlayState.BonusTime) {
				return;
			}
			stateBeforePause = CurLevelState;
			SetLevelState(PlayState.Paused);
		} else {
			if (CurLevelState != PlayState.Paused) {
				return;
			}
			SetLevelState(stateBeforePause);
		}

		if (OnPauseStateChanged != null) {
			OnPauseStateChanged(paused);
		}
	}

	public void SetLevelStateFailure() {
		if (!IsPlaying || EndedSuccess) {
			return;
		}

		SetLevelState(PlayState.Failure);
		ReportLevelEnd("failure");
	}

	public void InitAudioSettings() {
		isFxOn = UserData.GetValueBool(FxOnKey, true);
		isMusicOn = UserData.GetValueBool(MusicOnKey, true);
		musicSource.mute = !isMusicOn;

		if (OnFxStateChanged != null) {
			OnFxStateChanged(isFxOn);
		}
	}

	public bool IsFxOn() {
		return isFxOn;
	}

	public void SetFxOn(bool fxOn) {
		isFxOn = fxOn;
		UserData.SetValue(FxOnKey, fxOn, true);

		if (!fxOn) {
			fxSource.Stop();
		}

		if (OnFxStateChanged != null) {
			OnFxStateChanged(fxOn);
		}
	}

	public bool IsMusicOn() {
		return isMusicOn;
	}

	public void SetMusicOn(bool musicOn) {
		isMusicOn = musicOn;
		UserData.SetValue(MusicOnKey, musicOn, true);
		musicSource.mute = !musicOn;
	}

	public bool IsFullScreen() {
		return Screen.fullScreen;
	}

	public void SetFullScreen(bool fullScreen) {
		Screen.fullScreen = fullScreen;
	}

	public void PlayFx(AudioClip clip) {
		if (clip == null || !isFxOn) {
			return;
		}

		fxSource.clip = clip;
		fxSource.Play();
	}

	public SoundPoolItem PlaySoundFromPool(AudioClip clip, bool loop) {
		soundPool.RemoveAll(poolItem => poolItem == null);

		SoundPoolItem item = soundPool.Find(poolItem => !poolItem.gameObject.activeSelf);
		if (item == null) {
			item = new GameObject("SoundPoolItem").AddComponent<SoundPoolItem>();
			soundPool.Add(item);
		}

		item.gameObject.SetActive(true);
		item.ItemAudioSource.clip = clip;
		item.ItemAudioSource.loop = loop;
		item.ItemAudioSource.Play();
		return item;
	}

	public void PlayBackgroundMusic(AudioClip clip) {
		musicManager.MusicClip = clip;
	}

	private IEnumerator BuildLevel(LevelParams levelParams) {
		yield return null;

		Pinn.UpdatePegScores();
		TextAsset levelData = Resources.Load<TextAsset>(LevelsPath + CurrentLevel);
		if (levelData == null || SerializationManager.LoadLevelFromJSON(levelData.text, levelParams, true, MakeLevelElement) == null) {
			Debug.LogError("GameManager - cannot load level data at Resources/" + LevelsPath + CurrentLevel);
			loadingLevel = false;
			yield break;
		}

		if (OnLevelLoaded != null) {
			OnLevelLoaded();
		}

		yield return null;

		Pinn.UpdateCounters();
		UIUtils.HideLoading();
		loadingLevel = false;
		SetLevelState(PlayState.Playing);

		if (OnLevelStarted != null) {
			OnLevelStarted();
		}

		if (pauseRequestedWhileLoading) {
			SetGamePaused(true);
		}
	}

	private GameObject MakeLevelElement(string objectName) {
		GameObject prefab = Resources.Load<GameObject>(LevelElementsPath + objectName);
		if (prefab == null) {
			return null;
		}

		GameObject element = (GameObject)Instantiate(prefab);
		element.name = objectName;
		return element;
	}

	private void LeaveLevel() {
		StopAllCoroutines();
		loadingLevel = false;

		if (IsPlaying) {
			ReportLevelEnd("quit");
		}

		if (ExitingLevel != null) {
			ExitingLevel();
		}
	}

	private void SetLevelState(PlayState newState) {
		CurLevelState = newState;

		if (OnLevelStateChanged != null) {
			OnLevelStateChanged(newState);
		}
	}

	private void SetNumberOfBalls(int balls) {
		NumberOfBalls = balls;

		if (OnNumberOfBallsChanged != null) {
			OnNumberOfBallsChanged();
		}
	}

	private void HandleShootBall() {
		if (!IsPlaying) {
			return;
		}

		turnInProgress = true;
		hitCounts.Clear();

		if (!PowerUpBase.IsActive || PowerUpBase.ShouldDeductBalls) {
			SetNumberOfBalls(NumberOfBalls - 1);
		}

		if (!HasLifeBeenDeductedThisLevel) {
			HasLifeBeenDeductedThisLevel = Singleton<UserData>.Instance.DeductLife();
		}
	}

	private void HandleBallDestroyed(bool inBucket) {
		if (!IsPlaying) {
			return;
		}

		if (inBucket && !EndedSuccess) {
			AddBalls(1);
		}

		if (turnInProgress && !Ball.IsActive) {
			EndTurn();
		}
	}

	private void HandleLastPegHit() {
		if (!IsPlaying) {
			return;
		}

		EndedSuccess = true;

		if (CurLevelState == PlayState.Playing) {
			SetLevelState(PlayState.BonusTime);
		} else if (CurLevelState == PlayState.Paused) {
			stateBeforePause = PlayState.BonusTime;
		}
	}

	private void EndTurn() {
		turnInProgress = false;

		if (PowerUpBase.IsActive && PowerUpBase.ShouldHandleTurnEnd) {
			PowerUpBase.OnTurnEnd(FinishTurn);
		} else {
			FinishTurn();
		}
	}

	private void FinishTurn() {
		if (!IsPlaying) {
			return;
		}

		if (TurnEnded != null) {
			TurnEnded();
		}

		int delta = turnScore;
		turnScore = 0;
		LevelScore += delta;

		if (OnScoreChanged != null) {
			OnScoreChanged(delta);
		}

		if (!IsPlaying) {
			return;
		}

		if (EndedSuccess) {
			StartCoroutine(EndLevelSuccess());
		} else if (NumberOfBalls <= 0) {
			StartCoroutine(EndLevelFailure());
		}
	}

	private IEnumerator EndLevelSuccess() {
		SetLevelState(PlayState.Success);
		RecordProgress();
		ReportLevelEnd("success");

		yield return new WaitForSeconds(EndLevelDelay);

		SetLevelState(PlayState.Complete);
		Application.LoadLevelAdditive(LevelCompleteSceneName);
	}

	private IEnumerator EndLevelFailure() {
		SetLevelStateFailure();

		if (OnFailEffectStart != null) {
			OnFailEffectStart();
		}

		yield return new WaitForSeconds(EndLevelDelay);

		LevelFailedController.ShowPopUp();
	}

	private void RecordProgress() {
		int level = CurrentLevel;

		if (LevelScore > PrevScore) {
			UserData.SetValue(LevelScoreKey + level, LevelScore);
		}

		int stars = LevelOperator.GetLevelParams(level).GetStarsForScore(LevelScore);
		if (stars > UserData.GetValueInt(LevelStarsKey + level, 0)) {
			UserData.SetValue(LevelStarsKey + level, stars);
		}

		if (level >= LastLevel && level < MaxLevel) {
			UpdateLastLevel(level + 1);
			UserData.SetValue(LastOpenLevelKey, LastLevel);
			UnlockedLevel = true;
		}

		if (HasLifeBeenDeductedThisLevel) {
			Singleton<UserData>.Instance.AddLives(1, true);
		}

		UserData.Save();
		Singleton<SocialManager>.Instance.PostGooglePlayTotalScore(TotalScore());
		Singleton<SocialManager>.Instance.PostGameCenterTotalScore(TotalScore());
	}

	private int TotalScore() {
		int total = 0;
		for (int level = 1; level <= LastLevel; level++) {
			total += UserData.GetValueInt(LevelScoreKey + level, 0);
		}
		return total;
	}

	private void ReportLevelEnd(string result) {
		Dictionary<string, string> parameters = new Dictionary<string, string>(gameEndValues);
		parameters["level_num"] = CurrentLevel.ToString();
		parameters["result"] = result;
		parameters["score"] = LevelScore.ToString();
		parameters["balls_left"] = NumberOfBalls.ToString();
		Singleton<AnalyticsManager>.Instance.Track("level_end", parameters);
	}
}
