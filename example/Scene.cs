// Does what Unity's scene file and inspector would: builds the game's scene in code, with its objects,
// components, inspector values and button wiring. Art is blank placeholders.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>Builds the scene; the host then runs its frames.</summary>
    public static Course Load()
    {
        // Root and Broker share the one Course, which Load also returns to Program.Launch.
        var root = Make("root").AddComponent<Root>();
        var broker = Make("broker").AddComponent<Broker>();
        var course = Make("course").AddComponent<Course>();
        root.course = course;
        broker.course = course;

        var sound = Make("sound_manager").AddComponent<SoundManager_IXBEDOR>();
        // The sound list holds a single entry, BGM, looping at volume 0.6 and pitch 1.
        sound.sounds_IXBEDOR = new[] { new Sound_IXBEDOR { name = "BGM", clip = new AudioClip { name = "bgm" }, volume = 0.6f, pitch = 1f, loop = true } };
        // ADManager instantiates this panel when Escape is down and no panel is open, and then
        // sets Time.timeScale to 0.
        Make("ad_manager").AddComponent<ADManager>().exitPanelPrefab = ExitPanel();

        // The camera starts at (0, 8, -10), tilted 30 degrees about x; Course is given the start
        // and follow offsets and a follow amount of 0.1.
        course.cam = Make("camera", null, 0f, 8f, -10f).AddComponent<Camera>();
        course.cam.transform.eulerAngles = new Vector3(30f, 0f, 0f);
        course.camStartOffset = new Vector3(0f, 2f, -4f);
        course.camFollowOffset = new Vector3(0f, 6f, -9f);
        course.camFollowAmount = 0.1f;

        // The title scene holds the two gender models.
        course.titleSceneObject = Make("title_scene");
        // ManModel gets the gender button's event name, the key player_gender with value 1, and
        // the two model animators in the order girl, boy.
        var models = course.titleSceneObject.AddComponent<ManModel>();
        models.e = "gender_button_tapped";
        models.key = "player_gender";
        models.value = 1;
        models.animators = new[] { Make("model_girl", course.titleSceneObject).AddComponent<Animator>(), Make("model_boy", course.titleSceneObject).AddComponent<Animator>() };

        // The game scene holds the start and end pieces; the wall stands at the end.
        course.gameSceneObject = Make("game_scene");
        // The game scene starts inactive, so at launch only the title scene's objects are active.
        course.gameSceneObject.SetActive(false);
        course.startObject = Make("start", course.gameSceneObject);
        // The start and end pieces each get a pair of span markers on z: 5 either side of the
        // start, 4 either side of the end.
        course.startSpan = new[] { Make("start_span_a", course.startObject, 0f, 0f, -5f), Make("start_span_b", course.startObject, 0f, 0f, 5f) };
        // Positions passed to Make are local: the end piece sits at z 60, and the finish line lies
        // 2 before it while the wall stands 6 beyond it and 3 up.
        course.endObject = Make("end", course.gameSceneObject, 0f, 0f, 60f);
        course.endSpan = new[] { Make("end_span_a", course.endObject, 0f, 0f, -4f), Make("end_span_b", course.endObject, 0f, 0f, 4f) };
        course.finishLine = Trigger("finish_line", course.endObject, -2f);
        course.wallObject = Make("wall", course.endObject, 0f, 3f, 6f);
        course.wallObject.AddComponent<MeshRenderer>();
        course.wall = course.wallObject.AddComponent<Wall>();
        // The monitor is made at the root rather than under the wall, and it starts hidden;
        // Wall.SetVision shows it only while vision is on.
        course.wall.monitor = Make("monitor");
        course.wall.monitor.SetActive(false);
        course.playerSeparation = 1.5f;
        course.playerZDistFromStart = 2f;
        course.playerVertDistFromStart = 1f;

        course.playerTemplate = Runner(course);
        // Both level templates are rooted at z 100: level_1 is 40 long with its checkpoint at 20,
        // and level_2 is 50 long with its checkpoint at 25.
        course.levelTemplates = new[] { LevelTemplate("level_1", 40f, 20f), LevelTemplate("level_2", 50f, 25f) };
        var one = course.levelTemplates[0];
        // Obstacles sit in their level's local space, x to one side of centre and z along the
        // level; level_1 gets five and level_2 gets four.
        var puncher = Danger<Puncher>(one, -6f, 10f);
        // Each puncher's maxPos has the opposite sign to its x: the one at x -6 gets 9 and the one
        // at x 6 gets -9.
        puncher.maxPos = 9f;
        puncher.timeScalar = 0.3f;
        var pendulum = Danger<Pendulum>(one, 5f, 15f);
        pendulum.minAngle = -45f;
        pendulum.maxAngle = 45f;
        pendulum.timeScalar = 0.5f;
        Danger<Rotato>(one, -5f, 25f);
        puncher = Danger<Puncher>(one, 6f, 30f);
        puncher.maxPos = -9f;
        puncher.timeScalar = 0.4f;
        // Only the ring and RotatoVar are given a speed, and only about y; every other field is
        // left as its script sets it.
        Danger<BallRing>(one, 5f, 35f).speed = new Vector3(0f, 2f, 0f);
        var two = course.levelTemplates[1];
        Danger<RotatoVar>(two, -5f, 8f).speed = new Vector3(0f, 1f, 0f);
        Danger<Pulsar>(two, 5f, 14f);
        Danger<PulsarVar>(two, -5f, 20f);
        puncher = Danger<Puncher>(two, -6f, 32f);
        puncher.maxPos = 9f;
        puncher.timeScalar = 0.5f;

        // Both confetti objects start hidden.
        course.confettis = new[] { Make("confetti_left"), Make("confetti_right") };
        course.confettis[0].SetActive(false);
        course.confettis[1].SetActive(false);
        // Three floor colors with three floor materials, and three obstacle colors sharing one
        // obstacle material; new materials start white in the stub.
        course.floorColors = new[] { new Color(0.95f, 0.75f, 0.5f), new Color(0.55f, 0.8f, 0.95f), new Color(0.7f, 0.9f, 0.55f) };
        course.floorMats = new[] { new Material(), new Material(), new Material() };
        course.dangerColors = new[] { new Color(0.9f, 0.2f, 0.2f), new Color(0.95f, 0.5f, 0.1f), new Color(0.6f, 0.2f, 0.8f) };
        course.dangerMat = new Material();
        course.names = new[] { "小刚", "小美", "阿强", "小丽", "大伟", "小芳" };

        // Pages: each is moved between the canvas and the page stack as it is popped and presented.
        var canvas = Make("canvas");
        var stack = Make("page_stack", canvas);

        // The home page is presented on app_start and popped on home_start_button_tapped, the same
        // string the start button below carries, so tapping start leaves the home page.
        var home = MakePage("home_page", canvas, stack, new[] { "app_start" }, new[] { "home_start_button_tapped" });
        broker.homePage = home;
        // Only the start button gets a guide prefab.
        Emitter("start_button", home, "home_start_button_tapped").guidePref = Guide();
        Emitter("settings_button", home, "settings_button_tapped");
        Emitter("gender_button", home, "gender_button_tapped");
        var progress = Make("home_progress", home);
        progress.AddComponent<Slider>();
        // The bar is given the keys current_level and current_sublevel, each with a number of 1,
        // and level texts of 1 and 2.
        var bar = progress.AddComponent<ProgressBar>();
        bar.levelKey = "current_level";
        bar.levelNum = 1;
        bar.sublevelKey = "current_sublevel";
        bar.sublevelNum = 1;
        bar.level1Text = Label("level_text", progress, "1");
        bar.level2Text = Label("next_level_text", progress, "2");
        // This button calls the bar's OnProgress directly and carries no event.
        Tappable("progress_button", home, bar.OnProgress);
        var nameField = Make("name_field", home);
        // The name field carries an InputField, which the host's type command fills, and a
        // TextField bound to the key player_name.
        nameField.AddComponent<InputField>();
        var field = nameField.AddComponent<TextField>();
        field.key = "player_name";
        field.value = "玩家";
        field.texName = Label("gender_label", home, "小明");

        var settings = MakePage("settings_page", canvas, stack, new[] { "settings_button_tapped" }, new[] { "settings_close_tapped" });
        var vibration = Make("vibration_button", settings);
        vibration.AddComponent<Button>();
        vibration.AddComponent<Image>();
        // ToggleButton gets the key vib_on, the value 1, and its two state objects ordered off,
        // then on.
        var toggle = vibration.AddComponent<ToggleButton>();
        toggle.key = "vib_on";
        toggle.value = 1;
        toggle.states = new[] { Label("vibration_off", vibration, "震动: 关").gameObject, Label("vibration_on", vibration, "震动: 开").gameObject };
        Emitter("settings_close_button", settings, "settings_close_tapped");
        var fullScreen = Make("full_screen_button", settings);
        // AddComponent runs first, adding GE_ToggleFullScreenUI to the same object, whose
        // OnButton_ToggleFullScreen becomes the button's only listener.
        fullScreen.AddComponent<Button>().onClick.AddListener(fullScreen.AddComponent<GE_ToggleFullScreenUI>().OnButton_ToggleFullScreen);
        Label("full_screen_label", fullScreen, "全屏");
        Label("Text Package Title", settings, "-");
        // The responder gets a package title, and its OnButton_AssetName is wired to a button
        // added to the same object.
        var responder = Make("asset_button", settings).AddComponent<GE_UIResponder>();
        responder.m_PackageTitle = "红绿灯赛跑";
        responder.gameObject.AddComponent<Button>().onClick.AddListener(responder.OnButton_AssetName);

        // The game page is presented on race_start and popped on player_player_finish.
        var game = MakePage("game_page", canvas, stack, new[] { "race_start" }, new[] { "player_player_finish" });
        course.raceProgressBar = Make("race_progress", game).AddComponent<SimpleProgressBar>();
        course.raceProgressBar.slider = course.raceProgressBar.gameObject.AddComponent<Slider>();

        // The victory page has no present events; Course holds its Page along with the texts and
        // the end bar below.
        var victory = MakePage("victory_page", canvas, stack, new string[0], new[] { "next_button_tapped" });
        course.victoryPage = victory.GetComponent<Page>();
        course.finishNumberText = Make("finish_number", victory).AddComponent<TextMeshProUGUI>();
        course.victoryText = Make("victory_text", victory).AddComponent<SnazText>();
        var endBar = course.endProgressBar = Make("end_progress", victory).AddComponent<EndProgressBar>();
        // The end bar takes the home page's ProgressBar as its source and gets its own Slider, two
        // colors, two texts, two circles and three triangles named triangle_1 to triangle_3.
        endBar.source = bar;
        endBar.slider = endBar.gameObject.AddComponent<Slider>();
        endBar.grayColor = new Color(0.6f, 0.6f, 0.6f);
        endBar.orangeColor = new Color(1f, 0.6f, 0.1f);
        endBar.texts = new[] { Label("end_level_text", endBar.gameObject, ""), Label("end_next_level_text", endBar.gameObject, "") };
        endBar.circles = new[] { Make("circle_level", endBar.gameObject).AddComponent<Image>(), Make("circle_next_level", endBar.gameObject).AddComponent<Image>() };
        endBar.triangles = new Image[3];
        for (int i = 0; i < 3; i++) endBar.triangles[i] = Make("triangle_" + (i + 1), endBar.gameObject).AddComponent<Image>();
        endBar.nextButton = Emitter("next_button", victory, "next_button_tapped").GetComponent<Button>();
        // The next button does two jobs: its ButtonEmit carries next_button_tapped, which is the
        // victory page's pop event, and course.ToNextLevel is added as a listener.
        endBar.nextButton.onClick.AddListener(course.ToNextLevel);

        // The pre-game page is shown by Course itself; the win text plays over the course.
        course.preGamePage = Make("pre_game", canvas);
        course.preGamePage.SetActive(false);
        course.preGameLevelTitleText = Label("level_title", course.preGamePage, "");
        // The level title's path runs from a point at y 400, scaled by 2, to a point at y 200,
        // both under the pre-game page.
        var pathStart = Make("title_path_start", course.preGamePage, 0f, 400f, 0f);
        pathStart.transform.localScale = Vector3.one * 2f;
        course.preGameLevelTitleTextPath = new[] { pathStart.transform, Make("title_path_end", course.preGamePage, 0f, 200f, 0f).transform };
        course.preGameGoText = Label("go_text", course.preGamePage, "GO!");
        // tutText keeps the hint's object rather than its Text; it starts hidden, as does the win
        // text.
        course.tutText = Label("tutorial_hint", course.preGamePage, "按住屏幕停下，松开奔跑").gameObject;
        course.tutText.SetActive(false);
        course.winText = Label("win_text", course.preGamePage, "");
        course.winText.gameObject.SetActive(false);
        return course;
    }

    /// <summary>The runner template: Course makes the six runners from it.</summary>
    static GameObject Runner(Course course)
    {
        // The template starts at (0, 1, -20) on layer 8, the same number given as playerLayer
        // below; ragdollLayer is 9.
        var runner = Make("runner", null, 0f, 1f, -20f);
        runner.layer = 8;
        var player = runner.AddComponent<Player>();
        player.course = course;
        // The body is kinematic with no gravity and is frozen in x, y and rotation, so only z is
        // left free.
        player.body = runner.AddComponent<Rigidbody>();
        player.body.isKinematic = true;
        player.body.useGravity = false;
        player.body.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        var capsule = runner.AddComponent<CapsuleCollider>();
        // The capsule, 1 by 2 by 1, starts disabled.
        capsule.enabled = false;
        capsule.size = new Vector3(1f, 2f, 1f);
        player.collider = capsule;
        player.personas = new GameObject[5];
        // Five personas, each with an Animator; only persona_0 is active, and its Animator is the
        // one Player is given.
        for (int i = 0; i < 5; i++)
        {
            player.personas[i] = Make("persona_" + i, runner);
            player.personas[i].AddComponent<Animator>();
            player.personas[i].SetActive(i == 0);
        }
        player.animator = player.personas[0].GetComponent<Animator>();
        // The name label sits 1.5 above the runner and is given the camera; the eye icon sits at
        // 2.2 and starts hidden, and Program.Show prints "seen" while it is active.
        var label = Make("name_label", runner, 0f, 1.5f, 0f);
        label.AddComponent<TextMeshPro>();
        player.textLook = label.AddComponent<TextLook>();
        player.textLook.cam = course.cam;
        player.eyeIcon = Make("eye_icon", runner, 0f, 2.2f, 0f).AddComponent<SpriteRenderer>();
        player.eyeIcon.gameObject.SetActive(false);
        player.maxVel = 10f;
        player.forwardForce = new Vector3(0f, 0f, 6f);
        player.goingDrag = 0.2f;
        player.slowingDrag = 4f;
        player.resumeVelocity = 3f;
        player.dangerHitForce = 4f;
        player.ragdollLayer = 9;
        player.playerLayer = 8;
        player.accuracy = 0.1f;
        player.closestTeleportDistance = 5f;
        player.minDistanceBeforeTeleport = 15f;
        player.teleportChance = 0.002f;
        return runner;
    }

    static GameObject LevelTemplate(string name, float length, float checkpointZ)
    {
        // Each level has span markers at its own origin and at z equal to its length.
        var level = Make(name, null, 0f, 0f, 100f);
        level.AddComponent<Level>().span = new[] { Make("span_a", level), Make("span_b", level, 0f, 0f, length) };
        var checkpoint = Trigger("checkpoint", level, checkpointZ);
        // The checkpoint is a full-width trigger with two flag animations, at x -7 and 7.
        checkpoint.AddComponent<Checkpoint>().flagAnims = new[] { Make("flag_left", checkpoint, -7f).AddComponent<Animation>(), Make("flag_right", checkpoint, 7f).AddComponent<Animation>() };
        return level;
    }

    /// <summary>An obstacle: a box named "danger", moved by its script.</summary>
    static T Danger<T>(GameObject level, float x, float z) where T : Component
    {
        // Every obstacle is named "danger" and placed 1 up, with a plain Collider that the stub
        // sizes 1 by 1 by 1.
        var danger = Make("danger", level, x, 1f, z);
        danger.AddComponent<Collider>();
        return danger.AddComponent<T>();
    }

    /// <summary>A trigger across all the lanes.</summary>
    static GameObject Trigger(string name, GameObject parent, float z)
    {
        var trigger = Make(name, parent, 0f, 1f, z);
        // A trigger box 14 wide, 4 tall and 1 deep, 1 unit up.
        var box = trigger.AddComponent<Collider>();
        box.isTrigger = true;
        box.size = new Vector3(14f, 4f, 1f);
        return trigger;
    }

    static GameObject Guide()
    {
        // The guide object is passed to Engine.Prefab before its image and label children are
        // made, and the returned object is the one extended and handed out.
        var guide = Engine.Prefab(Make("guide"));
        var image = Make("guide_image", guide).AddComponent<Image>();
        guide.AddComponent<GuideSp>().imgGuide = image;
        Label("guide_text", image.gameObject, "按住屏幕停下，松开奔跑");
        return guide;
    }

    static GameObject ExitPanel()
    {
        // The panel's three buttons call its own Btn_Yes, Btn_No and Btn_Close.
        var panel = Engine.Prefab(Make("exit_panel"));
        var ui = panel.AddComponent<ExitPanelUI>();
        Label("exit_text", panel, "确定要退出游戏吗?");
        Tappable("exit_yes_button", panel, ui.Btn_Yes);
        Tappable("exit_no_button", panel, ui.Btn_No);
        Tappable("exit_close_button", panel, ui.Btn_Close);
        return panel;
    }

    static GameObject MakePage(string name, GameObject canvas, GameObject stack, string[] presentEvents, string[] popEvents)
    {
        // Each Page gets its own object as page, the shared stack and canvas objects, and the
        // event names that present and pop it.
        var go = Make(name, canvas);
        var page = go.AddComponent<Page>();
        page.page = go;
        page.stackObject = stack;
        page.canvasObject = canvas;
        page.presentEvents = presentEvents;
        page.popEvents = popEvents;
        return go;
    }

    static ButtonEmit Emitter(string name, GameObject parent, string e)
    {
        var go = Make(name, parent);
        go.AddComponent<Button>();
        go.AddComponent<Image>();
        var emit = go.AddComponent<ButtonEmit>();
        emit.e = e;
        return emit;
    }

    /// <summary>
    /// Unlike Emitter, Tappable adds no Image and no ButtonEmit, just the one listener.
    /// </summary>
    static void Tappable(string name, GameObject parent, UnityAction onClick) => Make(name, parent).AddComponent<Button>().onClick.AddListener(onClick);

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Parenting happens first, with worldPositionStays false, and localPosition is set afterwards,
    /// so x, y and z are offsets from the parent, or from the root when there is none.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }
}
