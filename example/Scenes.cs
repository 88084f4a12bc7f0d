/*
 * Builds each scene from code when Host loads it, after Register has given Host the four builders
 * and Build its shared button clips. Most of the work is the main scene: an inactive Prefabs
 * holder for templates, the init object with three levels and two dancers, music, cameras, the
 * level and scoring objects, a DJ board of six pads with their notes, the stage and every menu.
 * Components are wired by assigning fields and button calls directly; calls are lambdas over local
 * variables, so whatever they name is made before the button. Pad tables are indexed by i % 3, so
 * pads 1 and 4, 2 and 5, 3 and 6 share radius and colour.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Builds the game's scenes in code, holding what the scripts read and no more. Objects are made
/// in the order the scene keeps them, since the engine runs them in that order.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Read only when the main scene is built, into __Init__, so they must be set before that scene
    /// loads.
    /// </summary>
    public static bool bot, test;

    /// <summary>
    /// Notes spin this many degrees from where they spawn to their pad.
    /// </summary>
    const float NoteTravel = 100f;
    /// <summary>
    /// The head of each note rides at the radius of its pad, so it meets the pad once it has turned
    /// far enough. Pads 1 to 3 sit at 0.8, 1.6 and 2.4, and pads 4 to 6 repeat them.
    /// </summary>
    static readonly float[] PadRadius = { 0.8f, 1.6f, 2.4f };
    static readonly Color[] PadColor = { Color.magenta, Color.yellow, Color.cyan };
    /// <summary>
    /// Names repeat after three, so the board has two slots of each colour name.
    /// </summary>
    static readonly string[] SlotColor = { "Pink", "Yellow", "Blue" };
    /// <summary>
    /// One tray token per entry, in this order, each named Move followed by its number.
    /// </summary>
    static readonly int[] TokenMoves = { 1, 4, 5, 8, 14, 20, 22, 23 };

    /// <summary>
    /// Must run before the first scene is built: the clips set here are read by every Btn, so a
    /// button made earlier would hold none.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Load Screen", LoadScreen);
        Host.RegisterScene("Main Scene", MainScene);
        Host.RegisterScene("Level Recorder", LevelRecorderScene);
        Host.RegisterScene("Camera Recorder", CameraRecorderScene);
        idleClip = AnimClip("Idle", 1f);
        hoverClip = AnimClip("Hover", 0.5f);
        clickClip = AnimClip("Click", 0.3f);
        clickSound = Clip("Click", 0.2f);
    }

    static void LoadScreen()
    {
        LoadScreenControl loader = Ui("Loader", null).AddComponent<LoadScreenControl>();
        loader.loadingText = Txt("Loading", loader.transform);
        loader.fill = Ui("Fill", loader.transform).AddComponent<RectTransform>();
        loader.minWidth = 0;
        loader.maxWidth = 800;
        Obj("Ads", null).AddComponent<AdsControl>();
    }

    static void MainScene()
    {
        // Templates go under this holder; being inactive, they neither run nor show, and
        // Game.Find, which needs activeInHierarchy, never picks them.
        Transform prefabs = Obj("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);

        __Init__ init = Obj("Init", null).AddComponent<__Init__>();
        init.bot = bot;
        init.test = test;
        // Songs of 20, 25 and 30 seconds, each with an easy, a medium and a hard chart from Chart.
        init.levels = new Level[] {
            MakeLevel(init.transform, "song1", "Opening Night", "House Band", 20f),
            MakeLevel(init.transform, "song2", "Second Wind", "House Band", 25f),
            MakeLevel(init.transform, "song3", "Last Call", "House Band", 30f)
        };
        // The dancer buttons in Menus pass 0 and 1 in this same order.
        init.characters = new Transform[] { Dancer("Dancer A", prefabs), Dancer("Dancer B", prefabs) };

        GameObject musicObject = Obj("Music", null);
        musicObject.AddComponent<AudioSource>();
        // A single 12 s menu track.
        musicObject.AddComponent<PlayMusic>().musicList = new AudioClip[] { Clip("Menu Music", 12f) };
        Obj("SFX", null).AddComponent<PlaySFX>();
        Obj("Ads", null).AddComponent<AdsControl>();

        GameControl game = Obj("Game", null).AddComponent<GameControl>();
        GameObject transition = Ui("Transition", game.transform);
        // The clip is added under the name PlayAnimation is given below, Transition 2; the two
        // must match.
        transition.AddComponent<Animation>().AddClip(AnimClip("Transition 2", 0.5f), "Transition 2");
        game.transitionAnim = transition.AddComponent<PlayAnimation>();
        game.transitionAnim.animationName = "Transition 2";
        // Effect templates, kept under the inactive holder.
        game.explosionPrefab = Raw("Explosion", prefabs).transform;
        game.wavePrefab = Raw("Wave", prefabs).transform;

        // Cameras: the rig shakes both; the static one projects the pads for touches.
        GameObject cameras = Obj("Cameras", null);
        cameras.AddComponent<CameraShake>();
        CameraControl cameraControl = cameras.AddComponent<CameraControl>();
        // Starts at (0, 2, -10), the first key of its path below.
        GameObject motion = Obj("Motion Camera", cameras.transform, 0, 2, -10);
        motion.AddComponent<Camera>();
        Camera3DPath path = motion.AddComponent<Camera3DPath>();
        // Three keys: rotations, positions and times share the index, with times rising to
        // totalTime, 3 s.
        path.rot1 = new Quaternion[] { Quaternion.identity, Quaternion.Euler(0, 20, 0), Quaternion.Euler(0, -20, 0) };
        path.rot2 = new Quaternion[] { Quaternion.identity, Quaternion.Euler(10, 0, 0), Quaternion.identity };
        path.pos = new Vector3[] { new Vector3(0, 2, -10), new Vector3(2, 2, -9), new Vector3(-2, 2, -9) };
        path.time = new float[] { 1f, 2f, 3f };
        path.totalTime = 3f;
        motion.AddComponent<CameraAnimation>().playOnStart = true;
        // The motion camera starts off, as the main menu's camera toggle does.
        motion.SetActive(false);
        // TabControl projects the pads through this camera for Game.Tap, and the name tag follows
        // the dancer through it.
        GameObject staticCam = Obj("Static Camera", cameras.transform, 0, 0, -10);
        Camera view = staticCam.AddComponent<Camera>();
        cameraControl.motionCamera = motion.transform;
        cameraControl.staticCamera = staticCam.transform;

        LevelControl level = Ui("Level", null).AddComponent<LevelControl>();
        level.reached4SFX = Clip("Reached 4", 1f);
        level.beginSFX = Clip("Begin", 1f);
        level.failedSFX = Clip("Failed", 0.5f);
        level.songCompletedSFX = Clip("Song Completed", 1f);
        level.pointsTallySFX = Clip("Points Tally", 1f);
        level.narratorGreat = new AudioClip[] { Clip("Great", 1f), Clip("Awesome", 1f) };
        level.countDown = Txt("Countdown", level.transform);
        level.notificationPrefab = Txt("Notification", prefabs).transform;

        // Built now, ahead of the game UI, and moved under it later in Menus.
        ComboBarControl combo = Ui("Combo Bar", null).AddComponent<ComboBarControl>();
        combo.fill = Ui("Fill", combo.transform).AddComponent<Image>();
        combo.arrow = Ui("Arrow", combo.transform).transform;
        combo.maxHeight = 200;
        combo.x2 = Badge("x2", combo.transform);
        combo.x3 = Badge("x3", combo.transform);
        combo.x4 = Badge("x4", combo.transform);

        // ScoreControl receives its text later, in Menus.
        ScoreControl score = Obj("Score", null).AddComponent<ScoreControl>();

        // The board: touches first, then both turntables with three pads each.
        UIDJBoardControl board = Obj("DJ Board", null).AddComponent<UIDJBoardControl>();
        TabControl touch = Obj("Touch", board.transform).AddComponent<TabControl>();
        touch.cameraView = view;
        Transform left = Obj("Pad Left", board.transform, -4, 0).transform;
        Transform right = Obj("Pad Right", board.transform, 4, 0).transform;
        Tab[] pads = new Tab[6];
        for (int i = 0; i < 6; i++)
        {
            // Left pads line up at 0° and right ones at 150°, outward from each turntable centre.
            // Pad 2 lands at (1.6, 0) on the left table; Pad 5 at 1.6 times (cos 150°, sin 150°),
            // about (-1.39, 0.8), on the right.
            double angle = (i < 3 ? 0 : 150) * System.Math.PI / 180;
            float radius = PadRadius[i % 3];
            GameObject pad = Obj("Pad " + (i + 1), i < 3 ? left : right, radius * (float)System.Math.Cos(angle), radius * (float)System.Math.Sin(angle));
            pad.tag = "Tab";
            // Colours repeat every three pads: magenta, yellow, cyan.
            pad.AddComponent<RawImage>().color = PadColor[i % 3];
            LightControl glow = pad.AddComponent<LightControl>();
            // Each pad gets its own LightControl with one Glow image, which its Tab also holds.
            glow.lights = new RawImage[] { Raw("Glow", pad.transform) };
            pads[i] = pad.AddComponent<Tab>();
            pads[i].lc = glow;
        }
        // In pad order, so Game.Tap's pad P is tabs[P - 1].
        touch.tabs = new Transform[] { pads[0].transform, pads[1].transform, pads[2].transform, pads[3].transform, pads[4].transform, pads[5].transform };
        level.board1 = left;
        level.board2 = right;
        level.tab1 = pads[0].transform; level.tab2 = pads[1].transform; level.tab3 = pads[2].transform;
        level.tab4 = pads[3].transform; level.tab5 = pads[4].transform; level.tab6 = pads[5].transform;
        Transform[] notes = new Transform[6];
        Transform[] previews = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            // Playing notes get the spin speed; Note gives preview notes no speed, so the 0 passed
            // for them is unused.
            notes[i] = Note("Note " + (i + 1), prefabs, PadRadius[i % 3], false, NoteTravel / level.noteOffset);
            previews[i] = Note("Preview Note " + (i + 1), prefabs, PadRadius[i % 3], true, 0);
        }
        level.note1 = notes[0]; level.note2 = notes[1]; level.note3 = notes[2];
        level.note4 = notes[3]; level.note5 = notes[4]; level.note6 = notes[5];

        LightControl stageLights = Obj("Stage Lights", null).AddComponent<LightControl>();
        stageLights.lights = new RawImage[] { Raw("Light 1", stageLights.transform), Raw("Light 2", stageLights.transform), Raw("Light 3", stageLights.transform), Raw("Light 4", stageLights.transform) };

        PlayerControl player = Obj("Player", null).AddComponent<PlayerControl>();
        // The side dancers are built like the templates, with the same 24 clips.
        player.animationControl2 = Dancer("Dancer Left", player.transform).GetComponent<AnimationControl>();
        player.animationControl3 = Dancer("Dancer Right", player.transform).GetComponent<AnimationControl>();
        GameObject slot = Obj("Player Slot", player.transform);
        // The chosen dancer goes into this slot; the stage's spotlight and name tag are pointed at
        // it.
        slot.tag = "Target";

        GameObject stars = Obj("Stars", null);
        stars.AddComponent<ParticleSystem>();
        stars.AddComponent<StarsControl>();

        // The stage is built before the menus, since the results Home button shows it again.
        EnvironmentControl stage = Stage(view, slot.transform);
        Menus(prefabs, stage, cameraControl, slot.transform, score, combo, level, pads, previews);
    }

    /// <summary>
    /// A label showing its own name, x2, x3 or x4, with an Animator for the combo bar.
    /// </summary>
    static Animator Badge(string name, Transform parent)
    {
        Text text = Txt(name, parent, name);
        return text.gameObject.AddComponent<Animator>();
    }

    static Level MakeLevel(Transform parent, string clip, string title, string artist, float seconds)
    {
        Level level = Obj(clip, parent).AddComponent<Level>();
        level.song = Clip(clip, seconds);
        level.songName = title;
        level.artist = artist;
        Chart(seconds, 1.5f, out level.easyNoteTimes, out level.easyNoteLength, out level.easyButton);
        Chart(seconds, 1f, out level.mediumNoteTimes, out level.mediumNoteLength, out level.mediumButton);
        Chart(seconds, 0.5f, out level.hardNoteTimes, out level.hardNoteLength, out level.hardButton);
        // Called last, once all three charts exist, with 0.
        level.setDifficulty(0);
        return level;
    }

    /// <summary>
    /// A stand-in chart: a note every step seconds from 1 s, cycling the six pads, ending early
    /// enough for the last note to reach its pad before the results.
    /// </summary>
    static void Chart(float seconds, float step, out float[] times, out float[] lengths, out int[] buttons)
    {
        // Notes fit into seconds minus 2: a 20 s easy chart gives (20 - 2) / 1.5 = 12 notes from 1
        // s to 17.5 s, a 30 s hard chart 56 notes up to 28.5 s. A song too short for this, e.g. 1
        // s with step 1, makes count -1, and creating the arrays then throws.
        int count = (int)((seconds - 2f) / step);
        times = new float[count];
        lengths = new float[count];
        buttons = new int[count];
        for (int i = 0; i < count; i++)
        {
            times[i] = 1f + i * step;
            // Every note lasts 0.2 s.
            lengths[i] = 0.2f;
            // Note i goes to pad i % 6 + 1, so the seventh note is on pad 1 again.
            buttons[i] = i % 6 + 1;
        }
    }

    static Transform Dancer(string name, Transform parent)
    {
        GameObject dancer = Obj(name, parent);
        Animation animation = dancer.AddComponent<Animation>();
        // 24 clips, Dance 0 to Dance 23, whose lengths cycle 1, 1.25, 1.5 and 1.75 s.
        for (int i = 0; i < 24; i++)
        {
            animation.AddClip(AnimClip("Dance " + i, 1f + (i % 4) * 0.25f), "Dance " + i);
        }
        // AnimationControl is added after the clips exist.
        dancer.AddComponent<AnimationControl>();
        return dancer.transform;
    }

    /// <summary>
    /// A note spins about its root, which sits on the turntable's centre; its head, child 0, rides
    /// at the radius of its pad and carries the trail.
    /// </summary>
    static Transform Note(string name, Transform parent, float radius, bool preview, float speed)
    {
        GameObject note = Obj(name, parent);
        if (preview)
        {
            note.AddComponent<PreviewNoteControl>();
        }
        else
        {
            note.AddComponent<NoteControl>().speed = speed;
        }
        // The head is child 0, offset by the radius along local x; the trail is the head's child.
        GameObject head = Obj("Head", note.transform, radius, 0);
        Obj("Trail", head.transform).AddComponent<TrailRenderer>();
        return note.transform;
    }

    static EnvironmentControl Stage(Camera view, Transform dancer)
    {
        EnvironmentControl environment = Obj("Environment", null).AddComponent<EnvironmentControl>();
        Transform stage = environment.transform;

        GameObject screen = Obj("Video Wall", stage);
        // A 2 by 2 tile sheet of 4 frames.
        screen.AddComponent<Renderer>();
        TileSheetAnimator sheet = screen.AddComponent<TileSheetAnimator>();
        sheet.x = 2;
        sheet.y = 2;
        sheet.maxFrames = 4;

        UIAnimatedTexture sparkle = Raw("Sparkle", stage).gameObject.AddComponent<UIAnimatedTexture>();
        // Four frames in a single row of 4.
        sparkle.x = 4;
        sparkle.maxFrames = 4;
        // Scrolls along x only.
        Raw("Backdrop", stage).gameObject.AddComponent<RawImageScroll>().direction = new Vector2(0.1f, 0f);
        RotateObject disc = Obj("Disco Ball", stage, 0, 5).AddComponent<RotateObject>();
        disc.direction = new Vector3(0, 1, 0);
        disc.speed = 30;
        disc.timeScaled = true;
        disc.super = true;

        GameObject floor = Obj("Floor", stage, 0, -2);
        Mesh mesh = new Mesh();
        // Six vertices, the corners of two triangles over the unit square in x and z, with no
        // vertex shared between them.
        mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(1, 0, 1), new Vector3(0, 0, 1) };
        floor.AddComponent<MeshFilter>().mesh = mesh;
        floor.AddComponent<EVDARIALowPolyMeshWaves>();

        Transform crowd = Obj("Crowd", stage).transform;
        crowd.gameObject.AddComponent<CheckView>();
        Obj("Near Fan", crowd, 100, 0);
        Obj("Far Fan", crowd, 5000, 0);

        Obj("Cheer", stage).AddComponent<PlayTCISFX>().sfx = Clip("Cheer", 1f);
        GameObject banner = Obj("Banner", stage);
        banner.AddComponent<Animation>().AddClip(AnimClip("Banner", 2f), "Banner");
        PlayAnimation wave = banner.AddComponent<PlayAnimation>();
        wave.animationName = "Banner";
        // The banner plays its 2 s clip from the start and loops.
        wave.playOnStart = true;
        wave.loop = true;
        Obj("Dance 3", stage).AddComponent<AnimationPlays>();

        // Above and in front of the stage, turned toward the player slot.
        Obj("Spotlight", stage, 0, 6, -2).AddComponent<LookAt>().target = dancer;
        Obj("Follow Light", stage).AddComponent<CopyTransform>();
        // Follows the player slot on screen through the static camera.
        UIFollowWorld nameTag = Txt("Name Tag", stage).gameObject.AddComponent<UIFollowWorld>();
        nameTag.cameraView = view;
        nameTag.target = dancer;
        // Marked GraphicIgnoreRaycast, so Game.Covered never lets the haze cover what lies under
        // it.
        Raw("Haze", stage).gameObject.AddComponent<GraphicIgnoreRaycast>();
        return environment;
    }

    static void Menus(Transform prefabs, EnvironmentControl stage, CameraControl cameraControl, Transform slot, ScoreControl score, ComboBarControl combo, LevelControl level, Tab[] pads, Transform[] previews)
    {
        // Main menu.
        MainMenuControl main = Ui("Main Menu", null).AddComponent<MainMenuControl>();
        Txt("Title", main.transform, "DANCE");
        // The Start button also gets a confetti template and plays a transition.
        ButtonControl start = Btn("Start", main.transform, 0, 100, true, () => main.start()).GetComponent<ButtonControl>();
        start.prefab = Raw("Confetti", prefabs).transform;
        start.transition = true;
        Btn("Choreograph", main.transform, 0, 0, true, () => main.choreograph());
        // Made with no calls, then given openFacebook: the listener belongs to the component added
        // to the button itself, which exists only after Btn returns.
        FacebookButton facebook = Btn("Facebook", main.transform, -300, -300, true).gameObject.AddComponent<FacebookButton>();
        facebook.GetComponent<Button>().onClick.AddListener(facebook.openFacebook);
        // Wired the same way, to the MuteControl on the button itself.
        Button mute = Btn("Mute", main.transform, 300, -300, true);
        MuteControl muteControl = mute.gameObject.AddComponent<MuteControl>();
        muteControl.onGraphic = new Sprite();
        muteControl.offGraphic = new Sprite();
        mute.onClick.AddListener(muteControl.toggle);
        // Starts off, matching the inactive motion camera.
        Toggle motion = Ui("Camera Toggle", main.transform, 0, -300).AddComponent<Toggle>();
        motion.isOn = false;
        // The new value is ignored: every change of the toggle calls toggle, so the camera mode
        // flips each time.
        motion.onValueChanged.AddListener(on => cameraControl.toggle());
        cameraControl.motionEnabled = motion;
        Text starCount = Txt("Star Count", main.transform);
        // StarControl writes into the Text on its own object.
        starCount.gameObject.AddComponent<StarControl>().starsText = starCount;

        // Difficulty.
        DifficultyMenuControl difficulty = Ui("Difficulty Menu", null).AddComponent<DifficultyMenuControl>();
        Txt("Title", difficulty.transform, "Choose a difficulty");
        Btn("Easy", difficulty.transform, 0, 100, true, () => difficulty.easyMode());
        Btn("Medium", difficulty.transform, 0, 0, true, () => difficulty.mediumMode());
        Btn("Hard", difficulty.transform, 0, -100, true, () => difficulty.hardMode());
        Btn("Back", difficulty.transform, 0, -300, true, () => difficulty.back());

        // Dancer.
        CharacterSelectControl dancers = Ui("Dancer Select", null).AddComponent<CharacterSelectControl>();
        dancers.playerSlot = slot;
        Txt("Title", dancers.transform, "Choose a dancer");
        Btn("Left", dancers.transform, -300, 0, true, () => dancers.changeLeft());
        Btn("Right", dancers.transform, 300, 0, true, () => dancers.changeRight());
        // These buttons share names with the dancer templates, which lie under the inactive
        // Prefabs, so Find only sees the buttons.
        Btn("Dancer A", dancers.transform, -150, -150, true, () => dancers.selectCharacterNum(0));
        Btn("Dancer B", dancers.transform, 150, -150, true, () => dancers.selectCharacterNum(1));
        Btn("Select", dancers.transform, 0, -300, true, () => dancers.levelSelect());
        Btn("Back", dancers.transform, -600, -300, true, () => dancers.mainMenu());

        // Song list.
        SongSelectControl songs = Ui("Song Select", null).AddComponent<SongSelectControl>();
        // One PlaySong on the song list serves the Play buttons of both song rows and routine
        // rows.
        PlaySong playSong = songs.gameObject.AddComponent<PlaySong>();
        songs.tabHeight = 100;
        songs.songList = Ui("Song List", songs.transform).transform;
        Btn("Back", songs.transform, -600, -400, true, () => songs.back());
        songs.songPrefab = SongRow(prefabs, playSong);
        songs.songsComingSoonPrefab = Ui("Coming Soon", prefabs).transform;
        Txt("Label", songs.songsComingSoonPrefab, "More songs coming soon");

        // Dance moves: six coloured slots on the board and a tray of tokens.
        SelectDanceMoves moves = Ui("Dance Moves", null).AddComponent<SelectDanceMoves>();
        moves.djBoardMoves = Ui("Board Moves", moves.transform, 0, 100).transform;
        moves.slots = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            // Slots at x -500 to 500, 200 apart.
            moves.slots[i] = Ui(SlotColor[i % 3], moves.djBoardMoves, -500 + i * 200, 0).transform;
        }
        Transform tray = Ui("Tray", moves.transform, 0, -200).transform;
        moves.tokens = new Transform[TokenMoves.Length];
        for (int i = 0; i < TokenMoves.Length; i++)
        {
            // Eight cells at x -700 to 700, each holding one token from the start.
            moves.tokens[i] = Token(Ui("Cell " + (i + 1), tray, -700 + i * 200, 0).transform, TokenMoves[i]);
        }
        moves.draggingSlot = Ui("Dragging", moves.transform).transform;
        // Start sits in a panel of its own, so that showing the board leaves it to checkStartButton.
        moves.startButton = Btn("Go", Ui("Start Panel", moves.transform).transform, 600, -400, true, () => moves.startGame()).transform;
        Btn("Back", moves.transform, -600, -400, true, () => moves.back());

        // In-game UI.
        GameUIControl gameUI = Ui("Game UI", null).AddComponent<GameUIControl>();
        RawImage[] icons = new RawImage[6];
        for (int i = 0; i < 6; i++)
        {
            // Six pad icons along the bottom, 200 apart.
            icons[i] = Raw("Icon " + (i + 1), gameUI.transform, -500 + i * 200, -450);
        }
        gameUI.tab1 = icons[0]; gameUI.tab2 = icons[1]; gameUI.tab3 = icons[2];
        gameUI.tab4 = icons[3]; gameUI.tab5 = icons[4]; gameUI.tab6 = icons[5];
        // The score and streak texts live under Game UI, while ScoreControl and LevelControl sit
        // elsewhere and reach them through these fields.
        score.scoreText = Txt("Score", gameUI.transform);
        level.noteStreakText = Txt("Streak", gameUI.transform);
        // The combo bar was made first so that it starts before the game UI hides it.
        combo.transform.SetParent(gameUI.transform);
        // Made before the Pause button, whose call captures it.
        PauseMenuControl pause = Ui("Pause Menu", null).AddComponent<PauseMenuControl>();
        Btn("Pause", gameUI.transform, 800, 450, true, () => pause.pause());

        // Pause menu.
        Txt("Title", pause.transform, "Paused");
        Btn("Resume", pause.transform, 0, 200, true, () => pause.close());
        Btn("Restart", pause.transform, 0, 100, true, () => pause.restart());
        Btn("Home", pause.transform, 0, 0, true, () => pause.home());
        Btn("Select Level", pause.transform, 0, -100, true, () => pause.selectLevel());

        // Results.
        EndMenuControl results = Ui("Results", null).AddComponent<EndMenuControl>();
        Txt("Title", results.transform, "Results");
        results.scoreText = Txt("Score", results.transform);
        results.percentageText = Txt("Percentage", results.transform);
        results.streakText = Txt("Best Streak", results.transform);
        // Four stars, each with child 0 a "*" text: EndMenuControl lights star i through
        // starIcons.GetChild(i).GetChild(0), and four matches ScoreControl's cap of 4 stars.
        results.starIcons = StarRow(results.transform);
        // Calls run in order: hide the results, show the main menu, show the stage.
        Btn("Home", results.transform, -300, -300, true, () => results.render(false), () => main.render(true), () => stage.render(true));
        // GameControl.gameControl is read when the button is clicked, not when it is built.
        Btn("Retry", results.transform, 0, -300, true, () => results.render(false), () => GameControl.gameControl.startGame());
        Btn("Songs", results.transform, 300, -300, true, () => results.render(false), () => songs.render(true));

        // Routine list and the songs a routine can be recorded on.
        ChoreographyListSelect routines = Ui("Routines", null).AddComponent<ChoreographyListSelect>();
        routines.tabHeight = 100;
        routines.songList = Ui("Routine List", routines.transform).transform;
        Btn("Back", routines.transform, -600, -400, true, () => routines.back());
        Transform create = Ui("New Routine", prefabs).transform;
        Txt("Label", create, "New routine");
        // Not wrapped, as it sits in a row template; CreateSong is added to the template itself.
        Btn("Create", create, 250, 0, false, create.gameObject.AddComponent<CreateSong>().createSong);
        routines.createSong = create;
        routines.customSong = RoutineRow(prefabs, playSong, routines);

        ChoreographySongSelect recordSongs = Ui("Routine Songs", null).AddComponent<ChoreographySongSelect>();
        recordSongs.tabHeight = 100;
        recordSongs.songList = Ui("Routine Song List", recordSongs.transform).transform;
        Btn("Back", recordSongs.transform, -600, -400, true, () => recordSongs.back());
        recordSongs.songPrefab = RecordRow(prefabs);

        // Watching and recording.
        ChoreoWatchControl watch = Ui("Watch UI", null).AddComponent<ChoreoWatchControl>();
        Txt("Title", watch.transform, "Watching routine");
        // Several objects are named Pause; Find picks among them by which are active and
        // clickable, in object order.
        Btn("Pause", watch.transform, 800, 450, true, () => pause.pause());

        RecordGameControl record = Ui("Record UI", null).AddComponent<RecordGameControl>();
        record.countDown = Txt("Countdown", record.transform);
        record.progressBar = Ui("Progress", record.transform).AddComponent<Image>();
        Btn("Finish", record.transform, 600, 450, true, () => record.finish());
        Btn("Pause", record.transform, 800, 450, true, () => pause.pause());
        // The record UI reuses the main board's pads, preview notes and turntables.
        record.tab1 = pads[0]; record.tab2 = pads[1]; record.tab3 = pads[2];
        record.tab4 = pads[3]; record.tab5 = pads[4]; record.tab6 = pads[5];
        record.note1 = previews[0]; record.note2 = previews[1]; record.note3 = previews[2];
        record.note4 = previews[3]; record.note5 = previews[4]; record.note6 = previews[5];
        record.leftBoard = level.board1;
        record.rightBoard = level.board2;

        RecordEndMenu recordEnd = Ui("Record End", null).AddComponent<RecordEndMenu>();
        recordEnd.songNameText = Txt("Song", recordEnd.transform);
        recordEnd.noteCountText = Txt("Moves", recordEnd.transform);
        // The routine's name is typed here, e.g. "type Name Warm Up" from the console.
        recordEnd.customSongName = Ui("Name", recordEnd.transform).AddComponent<InputField>();
        Btn("Save", recordEnd.transform, 0, -100, true, () => recordEnd.save());
        Btn("Restart", recordEnd.transform, -300, -300, true, () => recordEnd.restart());
        Btn("Home", recordEnd.transform, 0, -300, true, () => recordEnd.home());
        Btn("Select Song", recordEnd.transform, 300, -300, true, () => recordEnd.selectSong());

        // Boxes.
        MessageBox message = Ui("Message", null).AddComponent<MessageBox>();
        message.titleText = Txt("Title", message.transform);
        message.messageText = Txt("Text", message.transform);
        Btn("OK", message.transform, 0, -200, true, () => message.ok());

        YesNoMessageBox question = Ui("Question", null).AddComponent<YesNoMessageBox>();
        question.titleText = Txt("Title", question.transform);
        question.messageText = Txt("Text", question.transform);
        Btn("Yes", question.transform, -150, -200, true, () => question.yes());
        Btn("No", question.transform, 150, -200, true, () => question.no());

        LockedControl locked = Ui("Locked Item", null).AddComponent<LockedControl>();
        Txt("Title", locked.transform, "Unlock this item?");
        locked.costText = Txt("Cost", locked.transform);
        locked.previewObject = Ui("Preview", locked.transform).transform;
        Btn("Unlock", locked.transform, -150, -200, true, () => locked.unlock());
        Btn("Cancel", locked.transform, 150, -200, true, () => locked.cancel());

        // The debug readout is kept off screen; its script still runs.
        DebugControl debug = Obj("Debug", null).AddComponent<DebugControl>();
        // The Debug object stays active; its text sits under the inactive Prefabs, which is what
        // keeps it hidden.
        debug.debugText = Txt("Debug Text", prefabs);
    }

    /// <summary>
    /// Four star images, 50 apart.
    /// </summary>
    static Transform StarRow(Transform parent)
    {
        Transform row = Ui("Stars", parent).transform;
        for (int i = 0; i < 4; i++)
        {
            Raw("Star " + (i + 1), row, i * 50, 0);
            // Only star images are children of the row, so GetChild(i) is the one just made, and
            // this text becomes its child 0.
            Txt("Star", row.GetChild(i), "*");
        }
        return row;
    }

    /// <summary>
    /// A song row: child 0 the Play button that holds the texts (a direct child, as PlaySong
    /// needs), child 1 the lock cover drawn over it until the song is unlocked.
    /// </summary>
    static Transform SongRow(Transform prefabs, PlaySong playSong)
    {
        Transform row = Ui("Song", prefabs).transform;
        SongControl song = row.gameObject.AddComponent<SongControl>();
        // Not wrapped; the row's texts and stars are children of this button.
        Transform info = Btn("Play", row, 0, 0, false, playSong.selectStage).transform;
        song.songNameText = Txt("Title", info);
        song.artistNameText = Txt("Artist", info);
        song.percentageText = Txt("Percent", info);
        song.scoreText = Txt("Best", info);
        song.starsPrefab = StarRow(info);
        GameObject cover = Ui("Locked", row);
        // Covered treats a point within 600 across and 50 up or down of the cover's centre as
        // covered, and Play sits at that centre, so Play is not clickable while the cover is
        // active.
        cover.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, 100);
        cover.AddComponent<RawImage>();
        song.lockedSongNameText = Txt("Locked Title", cover.transform);
        return row;
    }

    static Transform RoutineRow(Transform prefabs, PlaySong playSong, ChoreographyListSelect routines)
    {
        Transform row = Ui("Routine", prefabs).transform;
        // The template carries its own Level, which SongControl is pointed at.
        Level level = row.gameObject.AddComponent<Level>();
        SongControl song = row.gameObject.AddComponent<SongControl>();
        song.custom = true;
        song.level = level;
        Transform info = Ui("Info", row).transform;
        Txt("Title", info);
        song.percentageText = Txt("Percent", info);
        song.scoreText = Txt("Best", info);
        song.starsPrefab = StarRow(info);
        // Two calls in order: select the stage, then hide the routine list.
        Btn("Play", row, 500, 0, false, playSong.selectStage, () => routines.render(false));
        return row;
    }

    /// <summary>
    /// A row of the routine song picker: child 0 is the bought view with Record, child 1 the
    /// locked view with Buy, each holding its two texts first.
    /// </summary>
    static Transform RecordRow(Transform prefabs)
    {
        Transform row = Ui("Routine Song", prefabs).transform;
        BeginSongRecord begin = row.gameObject.AddComponent<BeginSongRecord>();
        ChangeSkin skin = row.gameObject.AddComponent<ChangeSkin>();
        Transform bought = Ui("Bought", row).transform;
        Txt("Title", bought);
        Txt("Artist", bought);
        Btn("Record", bought, 500, 0, false, begin.selectStage);
        Transform forSale = Ui("For Sale", row).transform;
        Txt("Artist", forSale);
        Txt("Title", forSale);
        // The cost is read when the row is built, so the label keeps the component's value from
        // that moment, e.g. "10 stars" for a cost of 10.
        Txt("Cost", forSale, skin.cost + " stars");
        Btn("Buy", forSale, 500, 0, false, skin.unlock);
        return row;
    }

    static Transform Token(Transform cell, int move)
    {
        // Named without a space, Move4 for move 4, while its icon texture is named with one, Move
        // 4.
        GameObject token = Ui("Move" + move, cell);
        TokenControl control = token.AddComponent<TokenControl>();
        control.move = move;
        control.ri = token.AddComponent<RawImage>();
        // Four sprites, one per token look, each on a blank named texture.
        control.defaultButton = new Sprite { texture = Tex("Token") };
        control.pinkButton = new Sprite { texture = Tex("Pink Token") };
        control.yellowButton = new Sprite { texture = Tex("Yellow Token") };
        control.blueButton = new Sprite { texture = Tex("Blue Token") };
        Raw("Icon", token.transform).texture = Tex("Move " + move);
        control.lockObject = Ui("Lock", token.transform).transform;
        return token.transform;
    }

    static void LevelRecorderScene()
    {
        GameObject musicObject = Obj("Music", null);
        musicObject.AddComponent<AudioSource>();
        // No menu music in this scene.
        musicObject.AddComponent<PlayMusic>().musicList = new AudioClip[0];
        LevelRecorder recorder = Ui("Recorder", null).AddComponent<LevelRecorder>();
        recorder.level = Obj("Recorded Level", null).AddComponent<Level>();
        // A fixed 10 s song to record on.
        recorder.level.song = Clip("song1", 10f);
        recorder.countDown = Txt("Countdown", recorder.transform);
        Transform[] buttons = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            buttons[i] = Ui("Button " + (i + 1), recorder.transform, -500 + i * 200, 0).transform;
            buttons[i].gameObject.AddComponent<Image>();
        }
        recorder.but1 = buttons[0]; recorder.but2 = buttons[1]; recorder.but3 = buttons[2];
        recorder.but4 = buttons[3]; recorder.but5 = buttons[4]; recorder.but6 = buttons[5];
    }

    static void CameraRecorderScene()
    {
        GameObject camera = Obj("Camera", null);
        camera.AddComponent<Camera>();
        // The path is left without keys; Game.Screen shows it as 0 keys until it is filled.
        camera.AddComponent<Camera3DPath>();
        camera.AddComponent<CameraRecorder>();
    }
}
