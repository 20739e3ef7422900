// The game's scenes, built in code as the inspector would wire them: the start scene, the five
// levels and "Finished". Art is blank placeholders; prefabs wait under an inactive holder.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CartoonFX;
using JalbeLix;
using SaveLoad7gen;
using _velleTo.Scripts;

/// <summary>
/// Builds every scene's objects by hand and hands EngineLoop the scene order and this builder.
/// BuildStart makes the slot, player, difficulty and settings dialogs of the start scene.
/// BuildLevel makes one level's river, canoe rig, HUD, dialogs, obstacles, fish and scenery, wiring
/// the shared assets below into each.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A scene's build index is its place here: "Start" is 0, "Canoe Dodge Level n" is n + 1 and
    /// "Finished" is 6. Program.Start loads index 0, and the level-override buttons in BuildStart
    /// count on this mapping.
    /// </summary>
    public static readonly string[] buildOrder = { "Start", "Canoe Dodge Level 0", "Canoe Dodge Level 1", "Canoe Dodge Level 2", "Canoe Dodge Level 3", "Canoe Dodge Level 4", "Finished" };

    // Assets: one of each serves every level.
    public static ResetLevel resetLevel = ScriptableObject.CreateInstance<ResetLevel>();
    /// <summary>
    /// One event for every level: each level's listener object registers on this same instance.
    /// </summary>
    public static GameEvent fishCaptureEvent = ScriptableObject.CreateInstance<GameEvent>();
    /// <summary>
    /// Filled with two fish in the static constructor; each level's ScoreInfoPanel gets it through
    /// SetPrivate.
    /// </summary>
    public static FishInfoTable fishInfoTable = ScriptableObject.CreateInstance<FishInfoTable>();

    /// <summary>
    /// A ground point counts as channel when it lies less than this far from the river's centre
    /// line, measured in the x-z plane by TerrainHeight.
    /// </summary>
    const float channelHalfWidth = 6;
    /// <summary>
    /// The river's centre line: five points, so four straight segments, running from z 0 to z 80.
    /// Consecutive points must differ, since TerrainHeight divides by each segment's squared
    /// length.
    /// </summary>
    static readonly Vector3[] riverNodes = { new Vector3(0, 0, 0), new Vector3(2, 0, 20), new Vector3(-2, 0, 40), new Vector3(1, 0, 60), new Vector3(0, 0, 80) };

    static Scenes()
    {
        // Static field initializers run before this body, so fishInfoTable already exists here.
        // The names "trout" and "salmon" are the kinds that BuildLevel passes to Fish.
        fishInfoTable.fishInfos.Add(new FishInfoTable.FishInfo { name = "trout", displayName = "Rainbow Trout", points = 10, image = new Texture() });
        fishInfoTable.fishInfos.Add(new FishInfoTable.FishInfo { name = "salmon", displayName = "Salmon", points = 25, image = new Texture() });
    }

    public static void Register()
    {
        // Must run before any scene is loaded by name; Program.Start calls it before loading
        // buildOrder[0].
        EngineLoop.buildOrder = buildOrder;
        EngineLoop.buildScene = Build;
    }

    static void Build(string scene)
    {
        // "Canoe Dodge Level " is 18 characters, so "Canoe Dodge Level 3" gives Substring(18) =
        // "3" and BuildLevel(3). "Finished" and any other name build nothing here, and a
        // non-numeric suffix makes int.Parse throw.
        if (scene == "Start") BuildStart();
        else if (scene.StartsWith("Canoe Dodge Level ")) BuildLevel(int.Parse(scene.Substring(18)));
    }

    // Small helpers for wiring objects by hand.

    static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        // The parent is set before localPosition, so the position is relative to the parent; with
        // a null parent it is a world position.
        go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    static T Make<T>(string name, Transform parent = null, Vector3 position = default) where T : Component
    {
        return Make(name, parent, position).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text)
    {
        var label = Make<Text>(name, parent);
        // Program.Screen prints a Text only when it is non-empty, so labels made with "" stay off
        // the screen until a script fills them.
        label.text = text;
        return label;
    }

    static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        var button = Make<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        // The label repeats the button's name, so the screen shows that name, and Program's
        // "click" command, which matches a control by its object name, finds the button with the
        // same words.
        Label("Label", button.transform, name);
        button.onClick.AddListener(onClick);
        return button;
    }

    static Toggle MakeToggle(string name, Transform parent, UnityAction<bool> onChange = null)
    {
        var toggle = Make<Toggle>(name, parent);
        Label("Label", toggle.transform, name);
        // Without onChange no listener is added; the difficulty toggles get theirs from
        // DifficultyToggle.Awake instead.
        if (onChange != null) toggle.onValueChanged.AddListener(onChange);
        return toggle;
    }

    /// <summary>A hidden dialog: its Canvas, its NavigableObject and a line of text.</summary>
    static GameObject Dialog(string name, string text)
    {
        var go = Make(name);
        // Starts hidden: Program.Screen lists only enabled canvases, and "click" only finds
        // controls under an enabled Canvas.
        go.AddComponent<Canvas>().enabled = false;
        // ChoosePlayer, EndOfLevelDialog and the wiring below fetch this NavigableObject with
        // GetComponent on the same object.
        go.AddComponent<NavigableObject>();
        Label("Text", go.transform, text);
        return go;
    }

    static void SetPrivate(object target, string field, object value)
    {
        // With these flags GetField sees instance fields declared on the runtime type itself, not
        // private ones of a base class; when the name is not found it returns null and SetValue
        // throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void BuildStart()
    {
        var saveLoadGame = Make<SaveLoadGame>("Save Load Game");
        Make<SoundPreferences>("Sound Preferences");
        var startGameDialog = Make<StartGameDialog>("Start Game Dialog");
        saveLoadGame.saveFileLoaded.AddListener(startGameDialog.saveFileLoaded);

        // Unlike a Dialog's Canvas this one stays enabled, so the first screen shows the title.
        var splash = Make<Canvas>("Splash", startGameDialog.transform);
        Label("Title", splash.transform, "Canoe Dodge");
        startGameDialog.splashScreen = splash;

        var chooser = Dialog("Choose Game Slot", "Choose a game slot");
        // Dialog makes a root object, so the chooser is moved under the start dialog afterwards.
        chooser.transform.parent = startGameDialog.transform;
        var chooseGameSlotDialog = chooser.AddComponent<ChooseGameSlotDialog>();
        startGameDialog.chooseGameSlotDialog = chooseGameSlotDialog;
        var slots = new SlotButton[3];
        for (int i = 0; i < 3; i++)
        {
            var slot = slots[i] = Make<SlotButton>("Slot " + (i + 1), chooser.transform);
            // Slot numbers run 1 to 3 while the array index runs 0 to 2.
            slot.slotNumber = i + 1;
            slot.gameObject.AddComponent<Button>().onClick.AddListener(slot.ClickSlotButton);
            slot.newGameLabel = Label("New Game", slot.transform, "Slot " + (i + 1) + ": New Game").gameObject;
            slot.stats = Make("Stats", slot.transform);
            Label("Slot", slot.stats.transform, "Slot " + (i + 1));
            slot.levelLabel = Label("Level Label", slot.stats.transform, "Level");
            // Level and Score start empty, so only their captions show until a script fills them.
            slot.level = Label("Level", slot.stats.transform, "");
            Label("Score Label", slot.stats.transform, "Score");
            slot.score = Label("Score", slot.stats.transform, "");
            slot.finished = Label("Finished", slot.stats.transform, "Finished");
        }
        chooseGameSlotDialog.gameSlot1 = slots[0];
        chooseGameSlotDialog.gameSlot2 = slots[1];
        chooseGameSlotDialog.gameSlot3 = slots[2];
        for (int i = 0; i < 5; i++)
        {
            int level = i + 1;  // build index of "Canoe Dodge Level i"
            // The for variable i is shared by all iterations, so each lambda captures its own copy
            // in level: "Play Level 0" calls ChangeLevelOverride(1), the build index of "Canoe
            // Dodge Level 0", and "Play Level 4" passes 5. levelOverrides must already have room
            // for five entries.
            chooseGameSlotDialog.levelOverrides[i] = MakeButton("Play Level " + i, chooser.transform, () => startGameDialog.ChangeLevelOverride(level)).gameObject;
        }
        MakeButton("Settings", chooser.transform, startGameDialog.ShowSettings);

        var occupied = Dialog("Slot Occupied Dialog", "This slot holds a saved game").AddComponent<SlotOccupiedDialog>();
        // The same choice strings recur below: "NewGame" and "GoBackToSlots" in the finished
        // dialog, and in the are-you-sure dialog through AreYouSureNewGame.
        occupied.selectableItems.selectables = new Selectable[] {
            MakeButton("Continue", occupied.transform, () => startGameDialog.GameSlotChoice("ContinueGame")),
            MakeButton("New Game", occupied.transform, () => startGameDialog.GameSlotChoice("NewGame")),
            MakeButton("Back", occupied.transform, () => startGameDialog.GameSlotChoice("GoBackToSlots")) };
        startGameDialog.slotOccupiedDialog = occupied;

        var finished = Dialog("Slot Finished Dialog", "This slot's game is finished").AddComponent<SlotFinishedGameDialog>();
        finished.selectableItems.selectables = new Selectable[] {
            MakeButton("New Game", finished.transform, () => startGameDialog.GameSlotChoice("NewGame")),
            MakeButton("Back", finished.transform, () => startGameDialog.GameSlotChoice("GoBackToSlots")) };
        startGameDialog.slotFinishedDialog = finished;

        var areYouSure = Dialog("New Game Are You Sure Dialog", "Start a new game over the saved one?").AddComponent<NewGameAreYouSureDialog>();
        areYouSure.selectableItems.selectables = new Selectable[] {
            MakeButton("Yes", areYouSure.transform, () => startGameDialog.AreYouSureNewGame("NewGame")),
            MakeButton("Back", areYouSure.transform, () => startGameDialog.AreYouSureNewGame("GoBackToSlots")) };
        startGameDialog.newGameAreYouSureDialog = areYouSure;

        var playerDialog = Dialog("Choose Player Dialog", "Choose your player");
        var choosePlayer = playerDialog.AddComponent<ChoosePlayer>();
        // ChoosePlayer.Awake looks up the children "Player 1" and "Player 2" by name and takes
        // their Buttons, so these names must stay as they are.
        MakeButton("Player 1", playerDialog.transform, () => choosePlayer.SendPlayer("player1"));
        MakeButton("Player 2", playerDialog.transform, () => choosePlayer.SendPlayer("player2"));
        startGameDialog.selectPlayerDialog = choosePlayer;

        var difficulty = Dialog("Difficulty Dialog", "Choose the difficulty");
        difficulty.AddComponent<DifficultySettings>();
        var difficultyDialog = difficulty.AddComponent<SimpleDialog>();
        // The dialog's selectables become Easy, Medium, Hard and then OK, in that order.
        difficultyDialog.selectableItems.selectables = DifficultyToggles(difficulty.transform)
            .Append(MakeButton("OK", difficulty.transform, difficultyDialog.Close)).ToArray();
        startGameDialog.difficultyDialog = difficultyDialog;

        var settings = Dialog("Settings Dialog", "Sound");
        var settingsDialog = settings.AddComponent<SimpleDialog>();
        var soundPanel = settings.AddComponent<SoundPanel>();
        // Each toggle's lambda ignores the new value and calls a Change method on the SoundPanel.
        settingsDialog.selectableItems.selectables = new Selectable[] {
            MakeToggle("Checkbox Mute Background", settings.transform, on => soundPanel.ChangeMuteBackground()),
            MakeToggle("Checkbox Mute All", settings.transform, on => soundPanel.ChangeMuteAll()),
            MakeButton("Close", settings.transform, settingsDialog.Close) };
        startGameDialog.settingsDialog = settingsDialog;

        // Program's "nav", "navclick" and "submit" commands find this DistributeUIEvents with
        // FindObjectOfType; the EventSystem beside it supplies the selection that Program.Screen
        // marks with "> ".
        Make<DistributeUIEvents>("Event System").gameObject.AddComponent<EventSystem>();
    }

    static Selectable[] DifficultyToggles(Transform parent)
    {
        // Each pair gives a toggle's shown name and the level its DifficultyToggle sets, which
        // happens only when the toggle turns on while DifficultyToggle.enableDifficultyToggle is
        // true.
        return new[] { ("Easy", Difficulty.Level.easy), ("Medium", Difficulty.Level.medium), ("Hard", Difficulty.Level.hard) }.Select(pair =>
        {
            var toggle = MakeToggle(pair.Item1, parent);
            toggle.gameObject.AddComponent<DifficultyToggle>().level = pair.Item2;
            // The cast makes the result Selectable[] rather than Toggle[], so BuildStart can
            // append an OK Button to the same sequence.
            return (Selectable)toggle;
        }).ToArray();
    }

    /// <summary>The ground's height: low in the river's channel, high on its banks.</summary>
    static float TerrainHeight(Vector3 p)
    {
        // Starts at MaxValue so that the first segment's distance replaces it.
        float nearest = float.MaxValue;
        for (int i = 0; i < riverNodes.Length - 1; i++)
        {
            Vector3 a = riverNodes[i], ab = riverNodes[i + 1] - a, ap = new Vector3(p.x, 0, p.z) - a;
            // t is the point's projection onto segment a to b, clamped to 0..1 so points past an
            // end measure to that end; p is flattened to y 0, so the point's height never matters.
            float t = Mathf.Clamp01(Vector3.Dot(ap, ab) / Vector3.Dot(ab, ab));
            nearest = Mathf.Min(nearest, Vector3.Distance(ap, ab * t));
        }
        // Example: p = (1, 5, 10) gives t = 202 / 404 = 0.5 on the first segment, distance 0 and
        // height -10; p = (10, 0, 10) gives t = 220 / 404, about 0.54, distance about 8.96 there
        // and more on the others, so the bank height 10.
        return nearest < channelHalfWidth ? -10 : 10;
    }

    /// <summary>A canoe with its oarsman, collider and guard points, as the level and the player prefabs hold it.</summary>
    static GameObject Canoe(string name, string oarsman, Transform parent)
    {
        var canoe = Make(name, parent);
        canoe.AddComponent<PassCollisionUp>();
        canoe.AddComponent<Rigidbody>();
        // A 2 by 2 by 4 box has half-extents 1 and 2 across and along, matching the guard points'
        // x of ±1 and z of ±2 below.
        canoe.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
        var hull = Make("canoe", canoe.transform);
        Make(oarsman, hull.transform);
        var guardPoints = Make("Guard Points", hull.transform);
        // One guard point at each corner of the box's footprint, at y 0, placed under the hull
        // rather than the root.
        foreach (var corner in new[] { new Vector3(-1, 0, 2), new Vector3(1, 0, 2), new Vector3(-1, 0, -2), new Vector3(1, 0, -2) })
            Make("Guard Point", guardPoints.transform, corner);
        return canoe;
    }

    static Vector3 OnRiver(Spline river, float percent, float across)
    {
        // The offset is turned by the spline's orientation at that point: across on its local x
        // and 2 down on its local y, so across values 3 and -3 at one percent lie on opposite
        // sides of the centre.
        return river.GetPositionOnSpline(percent) + river.GetOrientationOnSpline(percent) * new Vector3(across, -2, 0);
    }

    static FollowPath Path(GameObject go, params Vector3[] points)
    {
        var followPath = go.AddComponent<FollowPath>();
        // Waypoints are new root objects at world positions, named after the owner, such as
        // "Alligator Waypoint 0" and "Alligator Waypoint 1".
        followPath.waypoints = points.Select((p, i) => Make(go.name + " Waypoint " + i, null, p).transform).ToArray();
        return followPath;
    }

    static GameObject Obstacle(string name, string description, Vector3 position)
    {
        var go = Make(name, null, position);
        go.tag = "Obstacle";
        go.AddComponent<Obstacle>().shortDescription = description;
        go.AddComponent<HitSound>().clips = new[] { new AudioClip(), new AudioClip() };
        go.AddComponent<HaltObjects>();
        go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        return go;
    }

    static void BuildLevel(int level)
    {
        // The river
        var river = Make<Spline>("River Spline");
        // The plain Spline and the SplineComputer share one object, whose children are the nodes.
        var splineComputer = river.gameObject.AddComponent<Dreamteck.Splines.SplineComputer>();
        for (int i = 0; i < riverNodes.Length; i++)
            Make("Node " + i, river.transform, riverNodes[i]);
        // height takes the TerrainHeight method itself, not a computed value.
        Make<Terrain>("Terrain").height = TerrainHeight;

        // The canoe rig
        var prefabs = Make("Prefabs");
        // Deactivated before the player canoes are made under it, so those copies are inactive in
        // the hierarchy and lookups such as FindObjectsOfType skip them.
        prefabs.SetActive(false);
        var rig = Make<CanoeDodgingController>("Canoe");
        var music = rig.gameObject.AddComponent<AudioSource>();
        music.clip = new AudioClip();
        rig.gameObject.AddComponent<ArrowButtonInput>();
        rig.gameObject.AddComponent<ManageSound>();
        Make<AudioSource>("Sound Effects", rig.transform);
        // Program.Screen finds the canoe under the controller by the name "Canoe with Oarsman" and
        // prints its position.
        Canoe("Canoe with Oarsman", "Oarsman", rig.transform);
        Make<Camera>("Camera", rig.transform);
        rig.cameraLowPosition = Make("Camera Low", rig.transform, new Vector3(0, 3, -8)).transform;
        rig.cameraHighPosition = Make("Camera High", rig.transform, new Vector3(0, 12, -6)).transform;
        // Euler(50, 0, 0) tilts the high camera 50 degrees about its x axis; the low one keeps its
        // default rotation.
        rig.cameraHighPosition.localRotation = Quaternion.Euler(50, 0, 0);
        rig.player1Prefab = Canoe("Player 1 Canoe", "Oarsman 1", prefabs.transform);
        rig.player2Prefab = Canoe("Player 2 Canoe", "Oarsman 2", prefabs.transform);
        // Levels 1 and 3 run on the Dreamteck spline, the others on the plain one.
        if (level % 2 == 1) rig.splineComputer = splineComputer;
        rig.resetLevel = resetLevel;
        rig.fishCaptureEvent = fishCaptureEvent;
        rig.sinkObstacleSound = new AudioClip();
        rig.endOfGameMusic = new AudioClip();
        rig.powerUpAudioClip = new AudioClip();

        // Only levels 0 to 3 get a NextLevel object; level 4, the last, has none.
        if (level < 4) Make<GoToNextLevel>("NextLevel");

        // The HUD
        var hud = Make<HUD>("HUD");
        // This Canvas stays enabled, unlike the dialogs', and Program.Screen adds a health line
        // for the Canvas that carries HUD.
        hud.gameObject.AddComponent<Canvas>();
        var health = Make<CanoeHealthManager>("Health", hud.transform);
        var images = Enumerable.Range(1, 6).Select(i => Make<Image>("Health " + i, health.transform)).ToArray();
        (health.healthImage1, health.healthImage2, health.healthImage3) = (images[0], images[1], images[2]);
        (health.healthImage4, health.healthImage5, health.healthImage6) = (images[3], images[4], images[5]);
        // Icons 4 to 6 start disabled; Program.Screen counts enabled Images directly under Health,
        // so the level as built shows "health 3". The effect child has no Image and is never
        // counted.
        images[3].enabled = images[4].enabled = images[5].enabled = false;
        health.audioSource = health.gameObject.AddComponent<AudioSource>();
        health.reduceHealthSound = new AudioClip();
        var effect = Make("Health Effect", health.transform);
        // Deactivated before its effect components are added.
        effect.SetActive(false);
        health.healthPanelEffect = effect.AddComponent<CFXR_Effect>();
        effect.AddComponent<CFX_AutoStopLoopedEffect>();

        var score = Make<ScoreCounter>("Score", hud.transform);
        score.gameObject.AddComponent<AudioSource>();
        score.scoreText = Label("Score Text", score.transform, "0");

        var infoPanel = Make<Image>("Score Info Panel", hud.transform).gameObject.AddComponent<ScoreInfoPanel>();
        Make<RawImage>("Score Info Image", infoPanel.transform);
        Label("Score Info Message", infoPanel.transform, "");
        infoPanel.blankFishImage = new Texture();
        infoPanel.scoreCounter = score;
        infoPanel.audioSource = infoPanel.gameObject.AddComponent<AudioSource>();
        // fishInfoTable is a non-public field of ScoreInfoPanel, so the shared table is set
        // through reflection.
        SetPrivate(infoPanel, "fishInfoTable", fishInfoTable);

        var settingsButton = Make<SettingsButton>("Settings", hud.transform);
        settingsButton.gameObject.AddComponent<Button>().onClick.AddListener(settingsButton.ShowSettings);
        Make<PassArrowInput>("Left Arrow", hud.transform).gameObject.AddComponent<Image>();
        Make<PassArrowInput>("Right Arrow", hud.transform).gameObject.AddComponent<Image>();
        var mute = Make<MuteSoundButton>("Mute", hud.transform);
        mute.muteButtonImage = mute.gameObject.AddComponent<Image>();
        mute.mutedButtonSprite = new Sprite();
        // The chained assignment also gives the image the not-muted sprite, so the button starts
        // with that sprite.
        mute.notMutedButtonSprite = mute.muteButtonImage.sprite = new Sprite();
        mute.gameObject.AddComponent<Button>().onClick.AddListener(mute.ToggleMuteButton);
        rig.powerUpBanner = Label("Power Up Banner", hud.transform, "Power Up!").gameObject;
        rig.powerUpBanner.SetActive(false);

        var listener = Make("Fish Capture Listener");
        // GameEventListener.OnEnable calls gameEvent.RegisterListener, so the object stays
        // inactive until gameEvent is set; SetActive(true) then registers it, and each raised fish
        // reaches infoPanel.CapturedFish.
        listener.SetActive(false);
        var gameEventListener = listener.AddComponent<GameEventListener>();
        gameEventListener.gameEvent = fishCaptureEvent;
        gameEventListener.response.AddListener(infoPanel.CapturedFish);
        listener.SetActive(true);

        // Dialogs
        var messageBox = Dialog("Message", "");
        var message = messageBox.AddComponent<Message>();
        // The text is fetched before the OK button adds its own Label, so only the dialog's "Text"
        // child exists to be found.
        message.messageText = messageBox.GetComponentInChildren<Text>();
        MakeButton("OK", messageBox.transform, message.OKClicked);
        var messageNavigation = messageBox.GetComponent<NavigableObject>();
        // Both the navigate-click and the submit-to-close events submit the message.
        messageNavigation.onNavigationClick.AddListener(message.Submit);
        messageNavigation.onSubmitToCloseButtonOnly.AddListener(message.Submit);

        var resetDialog = Dialog("Reset Level Dialog", "");
        var resetLevelDialog = rig.resetLevelDialog = resetDialog.AddComponent<ResetLevelDialog>();
        // As with the message box, the text is taken before the buttons add their labels.
        resetLevelDialog.messageText = resetDialog.GetComponentInChildren<Text>();
        resetLevelDialog.startOverBtn = MakeButton("Start Over", resetDialog.transform, resetLevelDialog.ResetLevel);
        resetLevelDialog.changeDifficultyBtn = MakeButton("Change Difficulty", resetDialog.transform, resetLevelDialog.ShowDifficultySettings);
        resetLevelDialog.saveGameAndQuitBtn = MakeButton("Save and Quit", resetDialog.transform, resetLevelDialog.SaveGameAndQuit);

        var endDialog = Dialog("End Of Level Dialog", "Well done!");
        var endOfLevelDialog = rig.endOfLevelDialog = endDialog.AddComponent<EndOfLevelDialog>();
        // EndOfLevelDialog.Start builds its selectables from nextLevelBtn, so the button must be
        // set here, before Start runs.
        endOfLevelDialog.nextLevelBtn = MakeButton("Next Level", endDialog.transform, endOfLevelDialog.NextLevel);

        BuildSettings();
        Make<DistributeUIEvents>("Event System").gameObject.AddComponent<EventSystem>();

        // On the river
        Obstacle("Rock", "a rock", OnRiver(river, 0.3f, 0));
        // Positions are fractions of the river's length: the rock sits at 0.3 on the centre line,
        // the log at 0.45 three units to one side.
        Obstacle("Log", "a log", OnRiver(river, 0.45f, -3));
        var alligator = Obstacle("Alligator", "an alligator", OnRiver(river, 0.6f, -3));
        var alligatorScript = alligator.AddComponent<Alligator>();
        (alligatorScript.easySpeed, alligatorScript.mediumSpeed, alligatorScript.hardSpeed) = (1, 2, 4);
        alligatorScript.resetLevel = resetLevel;
        // The alligator's path crosses the river at 0.6 from 3 to -3, ending where the alligator
        // starts.
        Path(alligator, OnRiver(river, 0.6f, 3), OnRiver(river, 0.6f, -3));
        Make<Animation>("Alligator Body", alligator.transform);
        var buoy = Make<Buoy>("Buoy", null, OnRiver(river, 0.45f, 4));
        (buoy.easySpeed, buoy.mediumSpeed, buoy.hardSpeed) = (0.5f, 1, 2);
        // The buoy moves between 4 and 2 on the side opposite the log at the same 0.45.
        Path(buoy.gameObject, OnRiver(river, 0.45f, 4), OnRiver(river, 0.45f, 2));
        // The kinds "trout" and "salmon" are the names in fishInfoTable.
        Fish("Trout", "trout", river, 0.2f);
        Fish("Salmon", "salmon", river, 0.75f);
        var powerUpObject = Make("Power Up", null, OnRiver(river, 0.85f, 0));
        powerUpObject.tag = "Power Up";
        // A trigger, like the fish's colliders, while obstacles get solid boxes.
        powerUpObject.AddComponent<BoxCollider>().isTrigger = true;
        var powerUp = powerUpObject.AddComponent<PowerUp>();
        powerUp.mesh = Make<SkinnedMeshRenderer>("Power Up Mesh", powerUpObject.transform);
        powerUp.powerUpBadge = Make("Badge", powerUpObject.transform);
        powerUp.powerUpBadge2 = Make("Badge 2", powerUpObject.transform);

        // Scenery
        Make<BobbingBoat>("Moored Boat", null, new Vector3(9, 0, 30));
        var mill = Make<RotateGameObject>("Water Wheel", null, new Vector3(-10, 0, 50));
        Make("Pivot", mill.transform, new Vector3(0, 0, 1));
        var counter = Make<MeshRenderer>("Distance Counter", null, new Vector3(8, 2, 70));
        counter.gameObject.AddComponent<CounterExample>().maxValue = 100;
        Make<MeshRenderer>("Water", null, new Vector3(0, -1, 40)).gameObject.AddComponent<SetRenderQueue>();

        // The startup last, so that the level's start reaches the objects that listen for the difficulty.
        Make<Game1Startup>("Game Startup");
    }

    static void Fish(string name, string kind, Spline river, float percent)
    {
        // The fish starts at -2, the end of its path, which runs from 2 back to -2 at the same
        // percent.
        var fish = Make<Fish>(name, null, OnRiver(river, percent, -2));
        fish.fishName = kind;
        fish.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        Path(fish.gameObject, OnRiver(river, percent, 2), OnRiver(river, percent, -2));
    }

    static void BuildSettings()
    {
        var settings = Dialog("Settings Panel", "Settings");
        var settingsPanel = settings.AddComponent<SettingsPanel>();
        var navigation = settings.GetComponent<NavigableObject>();
        // The panel's NavigableObject passes navigate, navigate-click and submit on to the
        // SettingsPanel.
        navigation.onNavigate.AddListener(settingsPanel.OnNavigate);
        navigation.onNavigationClick.AddListener(settingsPanel.OnNavigateClick);
        navigation.onSubmitToCloseButtonOnly.AddListener(settingsPanel.OnSubmit);
        MakeButton("Close", settings.transform, settingsPanel.Close);

        var sound = Make<SoundPanel>("Sound", settings.transform);
        MakeToggle("Checkbox Mute Background", sound.transform, on => sound.ChangeMuteBackground());
        MakeToggle("Checkbox Mute All", sound.transform, on => sound.ChangeMuteAll());

        var player = Make<PlayerPanel>("Player", settings.transform);
        // The Player object has neither a Canvas nor a NavigableObject, so ChoosePlayer.Start
        // skips ModifyNavigateEvents and the settings drive its navigation; the buttons below keep
        // the names Awake looks up.
        var choosePlayer = player.gameObject.AddComponent<ChoosePlayer>();
        MakeButton("Player 1", player.transform, () => choosePlayer.SendPlayer("player1"));
        MakeButton("Player 2", player.transform, () => choosePlayer.SendPlayer("player2"));

        var difficulty = Make<DifficultySettings>("Difficulty", settings.transform);
        difficulty.gameObject.AddComponent<NavigablePanel>().selectableItems.selectables = DifficultyToggles(difficulty.transform);

        settingsPanel.panels = new[] { sound.gameObject, player.gameObject, difficulty.gameObject }.Select(panel =>
        {
            // Each panel gets a tab button named after it, such as "Sound Tab", whose click calls
            // ChangePanel("Sound"); the lambda parameter is new for each panel, so every tab keeps
            // its own.
            var tab = MakeButton(panel.name + " Tab", settings.transform, () => settingsPanel.ChangePanel(panel.name)).gameObject.AddComponent<PreferenceTab>();
            (tab.panel, tab.highlightColor, tab.backgroundColor) = (panel, Color.white, Color.gray);
            // prefName repeats the panel's object name, the same name the tab passes to
            // ChangePanel.
            return new PrefPanel { panel = panel, tab = tab, prefName = panel.name };
        }).ToArray();
    }
}
