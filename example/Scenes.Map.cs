using UnityEngine;

public static partial class Scenes
{
    public const string Start = "Splash";
    public const string MapScene = "Map";
    const float LevelSpacing = 1.4f;
    const float MapPartHeight = 10f;

    static partial void RegisterMap()
    {
        Host.RegisterScene("RestartScreen", () => Add<RestartApp>(Make("RestartScreen", null, Vector3.zero)));
        Host.RegisterScene(MapScene, BuildMap);
        Host.RegisterScene("PreLevelScreen", BuildPreLevelScreen);
        Host.RegisterScene("NoMoreLives", BuildNoMoreLives);
        Host.RegisterScene("QuitApp", BuildQuitApp);
        Host.RegisterScene("QuitLevel", BuildQuitLevel);
    }

    static void BuildStart()
    {
        GameObject managers = Make("Managers", null, Vector3.zero);
        MALog log = Add<MALog>(managers);
        Add<AppHelper>(managers);
        Add<BoostersManager>(managers);
        Add<SplashController>(Make("Splash", null, Vector3.zero)).Log = log;
    }

    static void BuildMap()
    {
        int levels = LevelOperator.MaxLevel;
        float top = -3.5f + (levels - 1) * LevelSpacing;

        GameObject camera = Make("Main Camera", null, new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        Add<Camera>(camera).orthographicSize = 5f;

        GameObject mapObject = Make("Map", null, Vector3.zero);
        Map map = Add<Map>(mapObject);
        map.MaxY = Mathf.Max(0f, top - 3.5f);

        int parts = Mathf.CeilToInt((top + 5f) / MapPartHeight);
        MapPartsController partsController = Add<MapPartsController>(Make("MapParts", mapObject.transform, Vector3.zero));
        partsController.mapParts = new VisibilityNotifier[parts];
        for (int i = 0; i < parts; i++)
        {
            GameObject part = Make("MapPart" + i, partsController.transform, new Vector3(0, i * MapPartHeight, 1));
            Add<SpriteRenderer>(part);
            JpegToSprite jpeg = Add<JpegToSprite>(part);
            jpeg.JpegImage = new TextAsset(string.Empty);
            jpeg.enabled = false;
            partsController.mapParts[i] = Add<VisibilityNotifier>(part);
            partsController.mapParts[i].Height = MapPartHeight;
        }

        for (int level = 1; level <= levels; level++)
        {
            GameObject button = Button("Level" + level, mapObject.transform, new Vector3(((level + 1) % 3 - 1) * 1.5f, -3.5f + (level - 1) * LevelSpacing, 0));
            MapLevel mapLevel = Add<MapLevel>(button);
            mapLevel.Level = level;
            mapLevel.LevelText = Add<tk2dTextMesh>(Make("Number", button.transform, Vector3.zero));
            mapLevel.LockObject = Sprited("Lock", button.transform, Vector3.zero);
            mapLevel.Stars = new GameObject[3];
            for (int star = 0; star < 3; star++)
            {
                mapLevel.Stars[star] = Sprited("Star" + (star + 1), button.transform, new Vector3((star - 1) * 0.3f, 0.4f, 0));
            }
        }

        GameObject hud = Make("MapHud", camera.transform, new Vector3(0, 0, 9.5f));
        Settings(hud.transform, new Vector3(-2.6f, 4.4f, 0), SettingsController.SettingsPlace.Map);
        Add<GemMachineMapButton>(Button("GemMachine", hud.transform, new Vector3(2.6f, 4.4f, 0)));
        StoreMapButtons(hud.transform);
        MapProfile profile = Add<MapProfile>(Make("MapProfile", hud.transform, new Vector3(0, 4.4f, 0)));
        profile.ProfileImage = Sprited("ProfileImage", profile.transform, Vector3.zero);
        profile.MapProfileBox = Sprited("ProfileBox", profile.transform, Vector3.zero);
        Spinner(hud.transform);
        Add<tk2dUILayout>(hud);
        Add<MainUIContainer>(hud);
        SocialMapButtons(mapObject, hud.transform);
    }

    static SettingsController Settings(Transform parent, Vector3 position, SettingsController.SettingsPlace place)
    {
        GameObject button = Button("Settings", parent, position);
        Add<Animator>(button);
        SettingsController settings = Add<SettingsController>(button);
        settings.Place = place;
        settings.FxSpriteOn = Blank();
        settings.FxSpriteOff = Blank();
        settings.MusicSpriteOn = Blank();
        settings.MusicSpriteOff = Blank();
        settings.FullScreenSpriteOn = Blank();
        settings.FullScreenSpriteOff = Blank();
        settings.MusicButton = Button("Music", button.transform, new Vector3(-2f, -0.8f, 0)).GetComponent<MAButton>();
        settings.FxButton = Button("Sound", button.transform, new Vector3(-2f, -1.6f, 0)).GetComponent<MAButton>();
        GameObject fullScreen = Make("FullScreenHolder", button.transform, new Vector3(-2f, -2.4f, 0));
        settings.FullScreenButton = Button("FullScreen", fullScreen.transform, Vector3.zero).GetComponent<MAButton>();
        if (place == SettingsController.SettingsPlace.Level)
        {
            settings.RestartButton = Button("Restart", button.transform, new Vector3(-2f, -3.2f, 0)).GetComponent<MAButton>();
            settings.BackToMenuButton = Button("Menu", button.transform, new Vector3(-2f, -4f, 0)).GetComponent<MAButton>();
        }
        return settings;
    }

    static void Spinner(Transform parent)
    {
        GameObject spinner = Make("Loading", parent, new Vector3(0, 0, -1));
        spinner.tag = "Loading";
        Add<SpriteRenderer>(spinner).sprite = Blank();
        Add<Animator>(spinner);
        Add<LoadingSpinner>(spinner).Hide();
    }

    static GameObject Popup(string name, float z)
    {
        GameObject screen = Make(name, null, new Vector3(0, 0, z));
        if (Camera.main != null)
        {
            screen.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, z);
        }
        Dim(screen.transform);
        return screen;
    }

    static void Dim(Transform screen)
    {
        Add<BoxCollider>(Make("Dim", screen, new Vector3(0, 0, 0.5f))).size = new Vector3(20f, 20f, 0.1f);
    }

    static tk2dTextMesh Text(string name, Transform parent, Vector3 position)
    {
        return Add<tk2dTextMesh>(Make(name, parent, position));
    }

    static void BuildPreLevelScreen()
    {
        GameObject screen = Popup("PreLevelScreen", -2f);
        Add<PopUpController>(screen);
        PreLevelScreenController controller = Add<PreLevelScreenController>(screen);
        controller.ScreenHolder = screen;
        controller.CloseButton = Button("Close", screen.transform, new Vector3(2.4f, 3.6f, 0)).GetComponent<MAButton>();
        controller.PlayButton = Button("Play", screen.transform, new Vector3(0, -3.6f, 0)).GetComponent<MAButton>();
        controller.LevelLabel = Text("Level", screen.transform, new Vector3(0, 3.6f, 0));
        controller.ScoreLabel = Text("Score", screen.transform, new Vector3(0, 2.4f, 0));
        controller.StarsObjects = new GameObject[3];
        for (int star = 0; star < 3; star++)
        {
            controller.StarsObjects[star] = Sprited("Star" + (star + 1), screen.transform, new Vector3((star - 1) * 0.6f, 3f, 0));
            controller.StarsObjects[star].SetActive(false);
        }
        Add<Animator>(Make("Level2Hint", screen.transform, Vector3.zero)).enabled = false;

        BoostersManager.BoosterInfo[] boosters = Singleton<BoostersManager>.Instance.Boosters;
        for (int i = 0; i < boosters.Length; i++)
        {
            GameObject button = Button(boosters[i].Name, screen.transform, new Vector3((i - (boosters.Length - 1) / 2f) * 1.3f, -2.6f, 0));
            BoosterPreGameButton booster = Add<BoosterPreGameButton>(button);
            booster.BoosterName = boosters[i].Name;
            booster.LockObject = Sprited("Lock", button.transform, Vector3.zero);
            booster.PickedObject = Sprited("Picked", button.transform, Vector3.zero);
            booster.AmountText = Text("Amount", button.transform, new Vector3(0.4f, -0.3f, 0));
        }

        HighScores(screen.transform, new Vector3(0, 0, 0));
    }

    static void HighScores(Transform parent, Vector3 position)
    {
        GameObject board = Make("HighScores", parent, position);
        HighScoreView view = Add<HighScoreView>(board);
        view.HighScoreFriendPrefab = Host.Prefab("HighScoreFriend", friend => FriendRow(friend).SendLifeButton = Button("SendLife", friend.transform, new Vector3(1.6f, 0, 0)).GetComponent<MAButton>()).GetComponent<HighScoreFriend>();
        view.HighScoreInvitePrefab = Host.Prefab("HighScoreInvite", invite =>
        {
            Add<BoxCollider>(invite).size = new Vector3(1.2f, 0.6f, 0.2f);
            Add<InviteFriendsSingleButton>(invite).InviteFriendsButton = Add<MAButton>(invite);
        }).GetComponent<InviteFriendsSingleButton>();
        view.NotConnectedGameObject = Make("NotConnected", board.transform, Vector3.zero);
        view.NotConnectedInfo = Make("Info", view.NotConnectedGameObject.transform, Vector3.zero);
        view.NotConnectedLoading = Make("Loading", view.NotConnectedGameObject.transform, Vector3.zero);
        view.ConnetButton = Button("Connect", view.NotConnectedInfo.transform, new Vector3(0, -1f, 0)).GetComponent<MAButton>();
        view.ConnectedGameObject = Make("Connected", board.transform, Vector3.zero);
        view.ScrollableArea = Add<tk2dUIScrollableArea>(view.ConnectedGameObject);
        view.FriendsTransform = Make("Friends", view.ConnectedGameObject.transform, new Vector3(0, 1f, 0)).transform;
        view.topLocator = Make("Top", board.transform, new Vector3(0, 1.5f, 0)).transform;
        view.bottomLocator = Make("Bottom", board.transform, new Vector3(0, -1.5f, 0)).transform;
        view.UserHighScoreObject = FriendRow(Make("Me", board.transform, new Vector3(0, 1.5f, 0)));
        view.InviteFriendsGameObject = Make("InviteFriends", view.ConnectedGameObject.transform, new Vector3(0, -1.5f, 0));
        view.InviteFriendsButton = Button("Invite", view.InviteFriendsGameObject.transform, Vector3.zero).GetComponent<MAButton>();
        view.InviteFriendsGameObject.SetActive(false);
        Add<SearchButtonDisabler>(Button("Search", board.transform, new Vector3(1.6f, 1.5f, 0)));
        view.ConnectedGameObject.SetActive(false);
    }

    static HighScoreFriend FriendRow(GameObject row)
    {
        HighScoreFriend friend = Add<HighScoreFriend>(row);
        friend.FriendImageObject = Sprited("Image", row.transform, new Vector3(-1.2f, 0, 0)).GetComponent<SpriteRenderer>();
        friend.FriendNameObject = Add<TextMesh>(Make("Name", row.transform, new Vector3(-0.4f, 0, 0)));
        friend.FriendScoreObject = Text("Score", row.transform, new Vector3(0.6f, 0, 0));
        friend.FriendRankObject = Text("Rank", row.transform, new Vector3(-1.8f, 0, 0));
        return friend;
    }

    static void BuildNoMoreLives()
    {
        GameObject screen = Popup("NoMoreLives", -3f);
        NoMoreLivesController controller = Add<NoMoreLivesController>(screen);
        controller.ScreenHolder = screen;
        controller.CloseButton = Button("Close", screen.transform, new Vector3(2.4f, 3.6f, 0)).GetComponent<MAButton>();
        controller.TimerText = Text("NextLife", screen.transform, Vector3.zero);
        SettingsDataText message = Add<SettingsDataText>(Make("Message", screen.transform, new Vector3(0, 1, 0)));
        message.SettingsKey = "no_more_lives_text";
        message.DefaultValue = "Out of lives! The next one comes in:";
        message.TextMesh = Add<tk2dTextMesh>(message.gameObject);
    }

    static void BuildQuitApp()
    {
        GameObject screen = Popup("QuitApp", -3f);
        QuitAppController controller = Add<QuitAppController>(screen);
        controller.ScreenHolder = screen;
        controller.OkButton = Button("OK", screen.transform, new Vector3(-1, -1, 0)).GetComponent<MAButton>();
        controller.CancelButton = Button("Cancel", screen.transform, new Vector3(1, -1, 0)).GetComponent<MAButton>();
    }

    static void BuildQuitLevel()
    {
        GameObject screen = Popup("QuitLevel", -3f);
        QuitLevelController controller = Add<QuitLevelController>(screen);
        controller.ScreenHolder = screen;
        controller.TitleText = Text("Title", screen.transform, new Vector3(0, 1, 0));
        controller.OkButton = Button("OK", screen.transform, new Vector3(-1, -1, 0)).GetComponent<MAButton>();
        controller.CancelButton = Button("Cancel", screen.transform, new Vector3(1, -1, 0)).GetComponent<MAButton>();
    }

    static void BuildLevelHud()
    {
        GameObject hud = Make("LevelHud", null, new Vector3(0, 0, -0.5f));
        Add<LevelController>(hud).Settings = Settings(hud.transform, new Vector3(-2.8f, 4.6f, 0), SettingsController.SettingsPlace.Level);
        Spinner(hud.transform);
        Add<BallCounter>(hud).textMesh = Text("Balls", hud.transform, new Vector3(2.8f, 4.6f, 0));
        Add<ScoreCounter>(hud).Mesh = Text("Score", hud.transform, new Vector3(1.6f, 4.6f, 0));
        GameObject bucketTurns = Make("BucketTurnsLeft", hud.transform, new Vector3(0, -3.9f, 0));
        Add<tk2dTextMesh>(bucketTurns);
        Add<BucketUpTurnsLeftIndicator>(bucketTurns);
        Add<ShootThroughPowerUpTurnsLeftIndicator>(hud).NumberOfTurnsMesh = Text("ShootThroughTurnsLeft", hud.transform, new Vector3(-1.6f, 4.6f, 0));
        GameObject meter = Make("BallMeter", hud.transform, new Vector3(0, 0, 0));
        Text("Message", meter.transform, Vector3.zero);
        Add<BallMeterController>(meter);
        Add<tk2dUILayout>(hud);
        Add<MainUIContainer>(hud);
        BlurCameraController blur = Add<BlurCameraController>(hud);
        blur.BlurCamera = Make("BlurCamera", hud.transform, Vector3.zero);
        blur.PopupCamera = Make("PopupCamera", hud.transform, Vector3.zero);
        blur.BlurCamera.SetActive(false);
        blur.PopupCamera.SetActive(false);
        Add<ThreeBallsData>(Make("ThreeBalls", null, Vector3.zero));
        Add<ThreeBallsBooster>(Make("Boosters", null, Vector3.zero));
        Tutorials();
        EndTurnScore(hud.transform);
        Combos(hud.transform);
        for (int i = 1; i <= 3; i++)
        {
            GameObject bonus = Make("EndGameBucket" + i, null, new Vector3((i - 2) * 2.2f, -5.3f, 0));
            BoxCollider2D trigger = Add<BoxCollider2D>(bonus);
            trigger.size = new Vector2(2f, 0.2f);
            trigger.isTrigger = true;
            EndGameBucketScore score = Add<EndGameBucketScore>(bonus);
            score.BucketNumber = i;
            score.Score = i == 2 ? 2500 : 500;
            score.ScoreTextMesh = Text("Score", bonus.transform, Vector3.zero);
        }
    }

    static void FirstTimeInBucket(GameObject holder)
    {
        FirstTimeInBucketController controller = Add<FirstTimeInBucketController>(holder);
        controller.GotItButton = Button("GotIt", holder.transform, new Vector3(0, 2f, -1f)).GetComponent<MAButton>();
        controller.RegularBucket = Sprited("RegularBucket", holder.transform, new Vector3(0, 1f, -1f));
        controller.BigBucket = Sprited("BigBucket", holder.transform, new Vector3(0, 1f, -1f));
        controller.RegularBucket.SetActive(false);
        controller.BigBucket.SetActive(false);
        Add<DeactivateSelf>(holder);
        DelayShowObject delay = Add<DelayShowObject>(holder);
        delay.startOnEnable = true;
        delay.Targets = new[] { controller.GotItButton.gameObject };
        delay.DelayTimes = new[] { 0.5f };
    }

    static GameObject Hidden(string name, Transform parent)
    {
        GameObject go = Sprited(name, parent, Vector3.zero);
        go.SetActive(false);
        return go;
    }

    static void Tutorials()
    {
        GameObject tutorials = Make("Tutorials", null, new Vector3(0, 0, -2f));
        ClearRedPegsFTUE clearReds = Add<ClearRedPegsFTUE>(Make("ClearRedPegsFTUE", tutorials.transform, Vector3.zero));
        Transform holder = clearReds.transform;
        clearReds.ArrowOffset = new Vector3(-0.6f, 0.6f, 0);
        clearReds.LeftArrow = Hidden("LeftArrow", holder);
        clearReds.RightArrow = Hidden("RightArrow", holder);
        Add<ArrowSound>(clearReds.LeftArrow).isLoop = false;
        Add<ArrowSound>(clearReds.RightArrow).isLoop = false;
        clearReds.DarkBackground = Hidden("DarkBackground", holder);
        Add<AnimateDarkScreen>(clearReds.DarkBackground);
        clearReds.GotItObject = Hidden("GotItObject", holder);
        clearReds.GotItBtn = Button("GotIt", clearReds.GotItObject.transform, new Vector3(0, -2f, 0)).GetComponent<MAButton>();
        clearReds.TapObject = Hidden("TapObject", holder);
        clearReds.NextBtn = Button("Next", clearReds.TapObject.transform, new Vector3(0, -2f, 0)).GetComponent<MAButton>();
        clearReds.FingerParent = Make("FingerParent", holder, Vector3.zero);
        clearReds.FingerObject = Sprited("Finger", clearReds.FingerParent.transform, Vector3.zero);
        clearReds.HitPegsLabelFinger = Text("HitPegsLabelFinger", holder, Vector3.zero).gameObject;
        clearReds.HitPegsLabelGotIt = Text("HitPegsLabelGotIt", holder, Vector3.zero).gameObject;

        FTUESwipeTut swipe = Add<FTUESwipeTut>(Make("FTUESwipeTut", tutorials.transform, Vector3.zero));
        swipe.DummyPeg = Hidden("DummyPeg", swipe.transform);
        swipe.DestroyRedPegs = Hidden("DestroyRedPegs", swipe.transform);
        swipe.SwipeMov = Hidden("SwipeMov", swipe.transform);
        swipe.SwipeMovCannon = Hidden("SwipeMovCannon", swipe.transform);
        swipe.FTUEGradiant = Hidden("FTUEGradiant", swipe.transform);
        swipe.ClearAllReds = Hidden("ClearAllReds", swipe.transform);

        GameObject fire = Make("FirePowerupTutorial", tutorials.transform, Vector3.zero);
        Add<FirePowerupTutorial>(fire).TutorialAnimation = Add<Animation>(fire);
    }

    static void EndTurnScore(Transform parent)
    {
        GameObject score = Make("EndTurnScore", parent, new Vector3(0, 1.5f, 0));
        Add<AudioSource>(score);
        Animator animator = Add<Animator>(score);
        Host.AddState(animator, "TurnScoreIn", "DoScoreChangedAnim");
        Host.AddTransition(animator, "TurnScoreIn", null, "TurnScoreCount");
        Host.AddTransition(animator, "TurnScoreCount", null, "TurnScoreOut");
        Host.AddState(animator, "TurnScoreOut", null, ScriptableObject.CreateInstance<TurnScoreClipEnd>());
        EndTurnScoreAnim anim = Add<EndTurnScoreAnim>(score);
        GameObject turnScore = Make("TurnScore", score.transform, Vector3.zero);
        anim.TurnScoreTextCounter = Add<TextCounter>(turnScore);
        anim.TurnScoreTextCounter.TextMesh = Add<tk2dTextMesh>(turnScore);
        anim.LevelScoreTextMesh = Text("LevelScore", score.transform, new Vector3(0, -0.5f, 0));
        anim.BallsLeftTextMesh = Text("BallsLeft", parent, new Vector3(0, 0.5f, 0));
        anim.SpecialsList = new tk2dTextMesh[3];
        for (int i = 0; i < anim.SpecialsList.Length; i++)
        {
            anim.SpecialsList[i] = Text("Special" + (i + 1), score.transform, new Vector3(0, 0.5f + i * 0.4f, 0));
        }
    }

    class TurnScoreClipEnd : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            EndTurnScoreAnim anim = animator.GetComponent<EndTurnScoreAnim>();
            anim.scoreGiven = true;
            anim.animationFinished = true;
        }
    }

    static void Combos(Transform parent)
    {
        GameObject combos = Make("Combos", parent, Vector3.zero);
        Add<ComboHitStockManager>(combos).AnimationTemplate = ComboAnimation("ComboHit");
        Add<ComboHitSameStockManager>(combos).AnimationTemplate = ComboAnimation("ComboHitSame");
        ComboLongshotStockManager longshot = Add<ComboLongshotStockManager>(combos);
        longshot.AnimationTemplate = ComboAnimation("ComboLongshot");
        longshot.SuperAnimationTemplate = ComboAnimation("ComboSuperLongshot");
        Add<ComboSideBucketStockManager>(combos).AnimationTemplate = ComboAnimation("ComboSideBucket");
        Add<ComboSwooshStockManager>(combos).AnimationTemplate = ComboAnimation("ComboSwoosh");
        Add<ComboHitGetLimit>(combos).Text = Text("ComboHitLimit", combos.transform, Vector3.zero);
        Add<ComboHitSameGetLimit>(combos).Text = Text("ComboHitSameLimit", combos.transform, Vector3.zero);
        Add<ComboLongshotGetScore>(combos).Text = Text("ComboLongshotScore", combos.transform, Vector3.zero);
    }

    static GameObject ComboAnimation(string name)
    {
        return Host.Prefab(name, animation => Add<Animator>(animation));
    }

    static void BallCombos(GameObject ball)
    {
        Ball current = ball.GetComponent<Ball>();
        Add<ComboHitCount>(ball).CurrentBall = current;
        Add<ComboSideBucket>(ball).CurrentBall = current;
        Add<ComboLongshot>(ball).CurrentBall = current;
        Add<ComboSwoosh>(ball).CurrentBall = current;
    }
}
