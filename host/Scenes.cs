// The scenes a Unity scene file would hold: "Loading", "Menu" and "after" (the race). Only what the
// game's scripts reach is built: their Inspector fields, the names they Find, the tags they look up,
// the child indexes they walk, and the active state each needs at start (panels that the code opens
// start hidden). Art and sound are named placeholders. Fill() gives every still-unset public field of
// an object or UI type a new child named after the field; the rest is written out by hand.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MoreMountains.HighroadEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The menu's eight cars, by index (car_counter); the names the spinner uses for 1-7.</summary>
    public static readonly string[] CarNames = { "Skid", "Temper", "Umbra", "Cosmos", "Expedition", "Millenium", "Majesty", "Buffalo" };

    /// <summary>Laps of levels 1..21, as the objective screen lists them (LevelSelection.lapsSysteminObjective).</summary>
    public static readonly int[] Laps = { 1, 3, 2, 2, 4, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 2, 4, 5, 6, 7, 8 };

    public const int LevelCount = 21;
    public const int CheckpointCount = 22;

    /// <summary>Lengths of the Inspector arrays that the code indexes; others are empty.</summary>
    static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
    {
        { "gameplayManager.allAudios", 21 }, { "gameplayManager.gameMusics", 4 }, { "gameplayManager.loadingSprites", 4 },
        { "gameplayManager.position_images", 3 }, { "gameplayManager.positions_img", 4 }, { "gameplayManager.DFPauseObj", 3 },
        { "gameplayManager.moreGamesBanners", 2 }, { "gameplayManager.onlevelCompleteAudios", 3 },
        { "MenuManager.loadingSprites", 4 }, { "MenuManager.partsImg", 4 }, { "MenuManager.inappPackages", 3 },
        { "FortuneWheelManager.audioWinning", 5 }, { "FortuneWheelManager.winpanelSprites", 6 },
        { "Userprofiler.avatars", 2 }, { "Userprofiler.sprites", 2 },
        { "crownManager.c_empty", 3 }, { "crownManager.c_filled", 3 },
        { "player_pos_gui.PosTextures", 4 },
    };

    /// <summary>Registers the three scenes with the engine.</summary>
    public static void Register()
    {
        Engine.RegisterScene("Loading", BuildLoading);
        Engine.RegisterScene("Menu", BuildMenu);
        Engine.RegisterScene("after", BuildRace);
    }

    /// <summary>A clean start, as the player's launch: a fresh engine, the scenes, then "Loading" and one frame.</summary>
    public static void Boot()
    {
        Engine.Reset();
        ClearInstances();
        Register();
        SceneManager.LoadScene("Loading");
        Engine.Frame();
    }

    /// <summary>Forgets the scripts' static singletons (a new process starts without them).</summary>
    public static void ClearInstances()
    {
        foreach (var asm in new[] { typeof(MenuManager).Assembly, typeof(lap_script).Assembly })
            foreach (var t in asm.GetTypes().Where(t => typeof(Component).IsAssignableFrom(t)))
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.FieldType == t && !f.IsInitOnly) f.SetValue(null, null);
    }

    // ---------------------------------------------------------------- helpers

    /// <summary>A new object under parent, with these components (a Button also gets an Image).</summary>
    public static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        foreach (var t in components) Add(go, t);
        return go;
    }

    public static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        return Make(name, parent == null ? null : parent.transform, components);
    }

    static Component Add(GameObject go, Type t)
    {
        if (t == typeof(Button) && go.GetComponent<Image>() == null) go.AddComponent<Image>();
        return go.AddComponent(t);
    }

    /// <summary>Adds the components an object lacks (for fields typed GameObject that the code uses as a UI element).</summary>
    public static GameObject With(GameObject go, params Type[] components)
    {
        foreach (var t in components)
            if (go.GetComponents<Component>().All(c => !t.IsInstanceOfType(c))) Add(go, t);
        return go;
    }

    public static GameObject Hide(GameObject go) { go.SetActive(false); return go; }

    public static GameObject Tag(GameObject go, string tag) { go.tag = tag; return go; }

    /// <summary>
    /// Gives each unset public field of script that holds a GameObject, a Transform, an engine or UI
    /// component, or an asset (Sprite, AudioClip, Texture) a new child of parent (default: the
    /// script's object) named after the field, or a named placeholder asset. Arrays get the length
    /// the code needs (ArrayLengths; others empty), elements named field0, field1, ...
    /// </summary>
    public static void Fill(MonoBehaviour script, Transform parent = null, params string[] skip)
    {
        parent = parent ?? script.transform;
        foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (skip.Contains(f.Name) || f.IsInitOnly) continue;
            var type = f.FieldType;
            if (type.IsArray)
            {
                var element = type.GetElementType();
                var current = (Array)f.GetValue(script);
                if (!Fillable(element) || (current != null && current.Length > 0)) continue;
                int n;
                ArrayLengths.TryGetValue(script.GetType().Name + "." + f.Name, out n);
                var array = Array.CreateInstance(element, n);
                for (int i = 0; i < n; i++) array.SetValue(Create(element, f.Name + i, parent), i);
                f.SetValue(script, array);
            }
            else if (Fillable(type) && f.GetValue(script) == null)
            {
                f.SetValue(script, Create(type, f.Name, parent));
            }
        }
    }

    static bool Fillable(Type t)
    {
        if (t == typeof(GameObject)) return true;
        if (typeof(Component).IsAssignableFrom(t)) return t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
        return t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Texture) || t == typeof(Material);
    }

    static object Create(Type t, string name, Transform parent)
    {
        if (t == typeof(GameObject)) return Make(name, parent);
        if (t == typeof(RectTransform))
        {
            var rect = new GameObject(name, typeof(RectTransform));
            rect.transform.SetParent(parent);
            return rect.transform;
        }
        if (t == typeof(Transform)) return Make(name, parent).transform;
        if (typeof(Component).IsAssignableFrom(t)) return Add(Make(name, parent), t);
        var asset = (UnityEngine.Object)Activator.CreateInstance(t);
        asset.name = name;
        return asset;
    }

    static GameObject[] Row(string prefix, int n, GameObject parent, params Type[] components)
    {
        var row = new GameObject[n];
        for (int i = 0; i < n; i++) row[i] = Make(prefix + i, parent, components);
        return row;
    }

    // ---------------------------------------------------------------- Loading

    /// <summary>The first scene: the loading text (AA) and the kept services object.</summary>
    public static void BuildLoading()
    {
        // Kept across loads: AdsManager.Awake and UIScript.Start call DontDestroyOnLoad.
        var services = Make("Services");
        services.AddComponent<AdsManager>();
        services.AddComponent<PlayGamesScript>();
        var ui = services.AddComponent<UIScript>();
        services.AddComponent<ManagerScript>();
        services.AddComponent<iap_purchaser>();
        Fill(ui);

        var canvas = Make("LoadingCanvas");
        var aa = Make("AA", canvas).AddComponent<AA>();
        Fill(aa, canvas.transform);
    }

    // ---------------------------------------------------------------- Menu

    public static void BuildMenu()
    {
        Make("MainCamera", (Transform)null, typeof(Camera));

        // Script holders first: their Awakes and Starts run in this order (MenuManager before
        // LevelSelection, whose Start reads MenuManager.instance).
        var mm = Make("MenuManager").AddComponent<MenuManager>();
        var ls = Make("LevelSelection").AddComponent<LevelSelection>();
        var up = Make("Userprofiler").AddComponent<Userprofiler>();
        var dr = Make("dailyReward").AddComponent<dailyReward>();
        var fw = Make("FortuneWheelManager").AddComponent<FortuneWheelManager>();
        var inapp = Make("inappCallingFunc").AddComponent<inappCallingFunc>();
        var rewards = Make("DailyRewards").AddComponent<NiobiumStudios.DailyRewardsInterface>();
        var st = Make("settings").AddComponent<settings>();
        var pr = Make("profile_report").AddComponent<profile_report>();
        var tw = Make("Ui_tweener_manger").AddComponent<Ui_tweener_manger>();

        // Top bar, on every screen (topMenuCrownText is found by name every frame).
        var top = Make("TopBar");
        Make("topMenuCrownText", top, typeof(Text));
        mm.gems = Make("gems", top, typeof(Text)).GetComponent<Text>();
        mm.cash = Make("cash", top, typeof(Text)).GetComponent<Text>();

        // The turntable: "cars", its eight cars (each tagged Player: MenuManager.Update shows the
        // active one's name), each with a CarController and a painted body (child 0).
        var cars = Make("cars", (Transform)null, typeof(Rotatewings));
        for (int i = 0; i < CarNames.Length; i++)
        {
            var car = Tag(Make(CarNames[i], cars, typeof(CarController)), "Player");
            var cc = car.GetComponent<CarController>();
            cc.MaximumVelocity = 40 + 5 * i;
            cc.Acceleration = 8 + i;
            cc.SteeringSpeed = 3 + 0.5f * i;
            Make("body", car, typeof(Renderer));
        }
        mm.cars = cars;

        // The objective screen: one objective per level, shown by LevelSelection.
        var objectives = Make("Objectives");
        for (int i = 1; i <= LevelCount; i++) Hide(Make("Objective" + i, objectives));
        mm.totallLaps = Hide(Make("totallLaps", (Transform)null, typeof(Text)));
        mm.CarName = Hide(Make("CarName", (Transform)null, typeof(Text)));

        // Main menu screen, with the profile display.
        mm.menu = Make("menu");
        Make("MainMenuStarText", mm.menu, typeof(Text));
        Make("MainMenuCrownText", mm.menu, typeof(Text));
        up.menu_name = Make("menu_name", mm.menu, typeof(Text)).GetComponent<Text>();
        up.menu_rank = Make("menu_rank", mm.menu, typeof(Text)).GetComponent<Text>();
        up.menu_avatar = Make("menu_avatar", mm.menu, typeof(Button)).GetComponent<Button>();
        up.menu_Rank_slider = Make("menu_Rank_slider", mm.menu, typeof(Slider));
        up.avatars = Row("avatar", 2, mm.menu);
        Hide(up.avatars[1]);

        // Level select: levels/ScrollView/Viewport/Content holds the 21 level buttons (children
        // 0-2 stars, 3-5 crowns); levels child 1 is the scrollbar; the stage counters.
        mm.levels = Hide(Make("levels"));
        var content = Make("Content", Make("Viewport", Make("ScrollView", mm.levels)));
        for (int i = 1; i <= LevelCount; i++)
        {
            var button = Make("Level" + i, content, typeof(Button));
            button.GetComponent<Button>().interactable = false;
            button.transform.position = new Vector3(100 * i, 0, 0);
            foreach (var icon in Row("star", 3, button, typeof(Image)).Concat(Row("crown", 3, button, typeof(Image))))
                icon.GetComponent<Image>().color = Color.gray;
        }
        Make("Scrollbar", mm.levels, typeof(Scrollbar));
        foreach (var n in new[] { "stage1StarsText", "stage2StarsText", "stage3StarsText", "stage1CrownText", "stage2CrownText", "stage3CrownText" })
            Make(n, mm.levels, typeof(Text));
        ls.levels = content;
        ls.selectorLevels = Make("selectorLevels", mm.levels);

        // Loading screen before the race.
        ls.loading = Hide(Make("loading"));
        ls.m_Text = Make("m_Text", ls.loading, typeof(Text)).GetComponent<Text>();
        mm.loadingImage = Make("loadingImage", ls.loading, typeof(Image));

        // Garage: store/store_out holds the buttons found by name (Buy1-4, Previous, Next).
        mm.store = Hide(Make("store"));
        mm.store_out = Make("store_out", mm.store);
        for (int k = 1; k <= 4; k++) Make("Buy" + k, mm.store_out, typeof(Button));
        mm.previous = Make("Previous", mm.store_out, typeof(Button));
        mm.next = Make("Next", mm.store_out, typeof(Button));
        mm.buyFocus1 = Hide(Make("buyFocus1", mm.store_out));
        mm.buyFocus2 = Hide(Make("buyFocus2", mm.store_out));
        mm.buyFocus3 = Hide(Make("buyFocus3", mm.store_out));
        mm.buyFocus4 = Hide(Make("buyFocus4", mm.store_out));
        mm.GoButton = Make("GoButton", mm.store_out, typeof(Button));
        mm.paintButton = Make("paintButton", mm.store_out, typeof(Button));
        mm.car_locked = Hide(Make("car_locked", mm.store_out));
        mm.openit = Hide(Make("openit", mm.store_out));
        mm.back = Make("back", mm.store_out);
        mm.cars_properties = Make("cars_properties", mm.store);
        foreach (var f in new[] { "speed_slider", "Mass_slider", "angle_slider", "engin_slider", "speed_up_slider", "mass_up_slider", "engin_up_slider" })
            typeof(MenuManager).GetField(f).SetValue(mm, Make(f, mm.cars_properties, typeof(Slider)));
        mm.upgrade_btn = Make("upgrade_btn", mm.store);
        mm.anim1 = Make("anim1", mm.upgrade_btn, typeof(Animator));
        mm.speed_upgrade_btn = Make("speed_upgrade_btn", mm.anim1, typeof(Button));
        mm.mass_upgarde_btn = Make("mass_upgarde_btn", mm.anim1, typeof(Button));
        mm.engin_upgrade_btn = Make("engin_upgrade_btn", mm.anim1, typeof(Button));
        mm.base_for_truck = Hide(Make("base_for_truck", mm.store));
        mm.truck_desc = Hide(Make("truck_desc", mm.store));
        mm.paint_shop = Hide(Make("paint_shop", mm.store));
        mm.anim = Make("anim", mm.paint_shop, typeof(Animator));
        mm.color_preset = Make("color_preset", mm.anim);
        for (int c = 1; c <= 6; c++) Make("color" + c, mm.color_preset).transform.position = new Vector3(50 * c, 0, 0);
        mm.selector_color = Make("selector_color", mm.anim);
        mm.rotating_block = Hide(Make("rotating_block"));

        // Popups over the garage (opened by the code).
        mm.buyConfirmPanel = Hide(Make("buyConfirmPanel"));
        mm.partImg = Make("partImg", mm.buyConfirmPanel, typeof(Image));
        mm.finalPurchasedPanel = Hide(Make("finalPurchasedPanel"));
        Make("partofcar", mm.finalPurchasedPanel, typeof(Image));
        mm.not_enough_gems = Hide(Make("not_enough_gems"));
        mm.not_enough_cash = Hide(Make("not_enough_cash"));
        mm.quitPanel = Hide(Make("quitPanel"));
        mm.videoNotAvail = Hide(Make("videoNotAvail"));
        mm.goDailyRewadPanel = Hide(Make("goDailyRewadPanel"));

        // In-app shop.
        mm.inappPanel = Hide(Make("inappPanel"));
        Make("ScrollbarVertical_inapp", mm.inappPanel, typeof(Scrollbar));
        mm.inappPackages = Row("inappPackage", 3, mm.inappPanel, typeof(Animator));
        mm.RecommendedinappText = Make("RecommendedinappText", mm.inappPanel, typeof(Text)).GetComponent<Text>();
        mm.gemsinappText = Make("gemsinappText", mm.inappPanel, typeof(Text)).GetComponent<Text>();
        mm.coinsinappText = Make("coinsinappText", mm.inappPanel, typeof(Text)).GetComponent<Text>();
        Fill(mm);

        // Level selection: the rest of its fields (btns is unused: empty).
        Fill(ls);

        // Profile panel (opened by Userprofiler.Start on a first run). `type nameText ...` types
        // into the input field; its placeholder reads Unity's default until a name is saved.
        up.profile_panel = Hide(Make("profile_panel"));
        var input = Make("InputField", up.profile_panel, typeof(Image));
        up.nameText = Make("nameText", input, typeof(Text)).GetComponent<Text>();
        up.placeholder = Make("placeholder", input, typeof(Text)).GetComponent<Text>();
        up.placeholder.text = "Enter text...";
        up.messageText = Make("messageText", up.profile_panel, typeof(Text)).GetComponent<Text>();
        Fill(up);

        // Daily reward and spinner panels; the wheel's own objects sit in the spinner panel, the
        // wheel script on an always-active object (others use FortuneWheelManager.instance).
        dr.daily_Reward = Hide(Make("daily_Reward"));
        dr.spinner_panel = Hide(Make("spinner_panel"));
        var spinner = dr.spinner_panel;
        fw.steer = Make("steering", spinner, typeof(Text)).GetComponent<Text>();
        fw.tier = Make("tiers", spinner, typeof(Text)).GetComponent<Text>();
        fw.nedel = Make("nedel", spinner, typeof(Animator));
        fw.coinsMove = Hide(Make("coinsMove", spinner));
        fw.dimondsMove = Hide(Make("dimondsMove", spinner));
        fw.CoinsDeltaText = Hide(Make("CoinsDeltaText", spinner, typeof(Text))).GetComponent<Text>();
        fw.winPanel = Hide(Make("winPanel", spinner));
        fw.winPanelImage = Make("winPanelImage", fw.winPanel, typeof(Image));
        fw.winningText = Make("winningText", fw.winPanel, typeof(Text)).GetComponent<Text>();
        fw.winCarpartName = Make("winCarpartName", fw.winPanel, typeof(Text)).GetComponent<Text>();
        fw.CoinsEndedPanel = Hide(Make("CoinsEndedPanel", spinner));
        fw.SpinnerRewardedVideoCounter = Make("SpinnerRewardedVideoCounter", fw.CoinsEndedPanel, typeof(Text)).GetComponent<Text>();
        Make("turnWheel Sound", spinner, typeof(AudioSource));
        Fill(fw, spinner.transform);
        Fill(dr);

        // Offer popups: six children, all hidden (inappCallingFunc shows one).
        inapp.popups = Make("popups");
        Row("popup", 6, inapp.popups).ToList().ForEach(p => Hide(p));

        Fill(rewards);
        st.settingPanel = Hide(Make("settingPanel", st.gameObject));
        Fill(st, st.settingPanel.transform);
        pr.profile_report_panel = Hide(Make("profile_report_panel", pr.gameObject));
        Fill(tw);
    }

    // ---------------------------------------------------------------- Race ("after")

    public static void BuildRace()
    {
        // Managers whose Awake sets their instance.
        var gm = Make("gameplayManager").AddComponent<gameplayManager>();
        var gpc = Make("GamePlayController").AddComponent<GamePlayController>();
        var sensor = Make("getPositionSensor").AddComponent<getPositionSensor>();
        var crowns = Make("crownManager").AddComponent<crownManager>();
        var drift = Make("drifting_points").AddComponent<drifting_points>();
        var lerp = Make("lerpCamera").AddComponent<lerpCamera>();
        Make("cameraEffectManager").AddComponent<cameraEffectManager>();
        Make("boosterSystem").AddComponent<boosterSystem>();
        Make("captureandshare_evrilix").AddComponent<captureandshare_evrilix>();
        Tag(Make("RCC_Camera", (Transform)null, typeof(Camera), typeof(RCC_Camera)), "rcc_camera");
        lerp.Managers = Make("Managers", lerp.gameObject);
        Row("Manager", 4, lerp.Managers);
        lerp.l_cam3 = Hide(Make("l_cam3", lerp.gameObject));

        // Steering-wheel rotations and the cameras and effects found by tag.
        gm.from = Tag(Make("from"), "from").transform;
        gm.toL = Tag(Make("toL"), "toL").transform;
        gm.toL.rotation = Quaternion.Euler(0, -30, 0);
        gm.toR = Tag(Make("toR"), "toR").transform;
        gm.toR.rotation = Quaternion.Euler(0, 30, 0);
        Tag(Make("jumpCamera"), "jumpcamera");
        Tag(Make("NosFlame"), "NosFlame");
        gm.gameplayMusic = Make("Music", (Transform)null, typeof(AudioSource));
        gm.gameplayMusic.GetComponent<AudioSource>().Play(); // the race music plays on awake

        // The player's car: Rigidbody, Collider, the game's scripts on it, then the lap and
        // position script and the mover last (the lap counter sees the finish line after
        // wrongDirection). Child 0 is steered; PlayerCars holds the eight bodies (EnableChild and
        // gameplayManager show the chosen one); the wheel turns.
        var player = Tag(Make("Player"), "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<CarBehaviour>();
        player.AddComponent<CarController>();
        var wd = player.AddComponent<wrongDirection>();
        player.AddComponent<tutorial_triggers>();
        var pos = player.AddComponent<player_pos_gui>();
        player.AddComponent<hoMove>();
        Make("steer", player);
        var playerCars = Make("PlayerCars", player, typeof(EnableChild));
        for (int i = 0; i < CarNames.Length; i++) Make("body", Hide(Make(CarNames[i], playerCars)), typeof(Renderer));
        gm.playercars = playerCars;
        Make("wheel", player, typeof(WheelRotation));
        Fill(pos, player.transform, "closest");

        // Rivals.
        for (int n = 1; n <= 3; n++)
            Tag(Make("AiCar" + n, (Transform)null, typeof(Collider), typeof(Computer_Car_Script), typeof(hoMove)), "AiCar" + n);

        // An obstacle that AddTarque turns (its Inspector torque) when a HardleCar-tagged car meets it.
        Make("obstacle", (Transform)null, typeof(Rigidbody), typeof(Collider), typeof(AddTarque)).GetComponent<AddTarque>().torque = new Vector3(0, 500, 0);
        Tag(Make("HardleCar", (Transform)null, typeof(Rigidbody), typeof(Collider)), "HardleCar");

        // The race HUD: the buttons found by name (each with Animator, Image and Button; NOS and
        // NOS1 also with RCC_UIController), the boost bar, the lap and position displays.
        var canvas = Make("Canvas");
        gm.HUD = Make("HUD", canvas);
        gm.NOS = Make("NOS", gm.HUD, typeof(RCC_UIController), typeof(Animator), typeof(Button));
        gm.NOS1 = Make("NOS1", gm.HUD, typeof(RCC_UIController), typeof(Animator), typeof(Button));
        gm.Right = Make("ArrowRight", gm.HUD, typeof(Animator), typeof(Button));
        gm.Left = Make("ArrowLeft", gm.HUD, typeof(Animator), typeof(Button));
        Make("CamChanger", gm.HUD, typeof(Animator), typeof(Button));
        Make("Respawn", gm.HUD, typeof(Animator), typeof(Button));
        Tag(Make("NOSREDUCE", gm.HUD, typeof(Image)), "boostReduce");
        gm.playerPos = Make("playerPos", gm.HUD, typeof(RawImage));
        var lapDisplay = Make("lapDisplay", gm.HUD, typeof(Text)).GetComponent<Text>();
        sensor.lapText = Make("lapText", gm.HUD, typeof(Text)).GetComponent<Text>();
        sensor.playerIs = player;
        sensor.wrongDirectionText = Make("wrongDirection", gm.HUD);
        wd.wrongDirectionText = Make("wrongDirectionText", gm.HUD, typeof(Text)).GetComponent<Text>();
        drift.driftPoint = Make("driftPoint", gm.HUD, typeof(Text)).GetComponent<Text>();
        gm.newGui = Make("newGui", canvas);

        // Panels the race opens.
        gm.completePanel1 = Hide(Make("completePanel1", canvas));
        gm.show_driftPoints = Make("show_driftPoints", gm.completePanel1, typeof(Text)).GetComponent<Text>();
        gm.cashOnComplete = Make("cashOnComplete", gm.completePanel1, typeof(Text)).GetComponent<Text>();
        gm.gemsOnComplete = Make("gemsOnComplete", gm.completePanel1, typeof(Text)).GetComponent<Text>();
        gm.finishedPosition = Make("finishedPosition", gm.completePanel1, typeof(Text)).GetComponent<Text>();
        gm.position_images = Row("position_image", 3, gm.completePanel1).Select(Hide).ToArray();
        gm.pos_img = Make("pos_img", gm.completePanel1, typeof(Image));
        gm.position_final_completePanel = Make("position_final_completePanel", gm.completePanel1, typeof(Image));
        gm.NextBtn = Make("NextBtn", gm.completePanel1, typeof(Button));
        crowns.c_empty = Row("c_empty", 3, gm.completePanel1);
        crowns.c_filled = Row("c_filled", 3, gm.completePanel1).Select(Hide).ToArray();
        gm.pausePanel = Hide(Make("pausePanel", canvas));
        gm.DFPauseObj = Row("DFPauseObj", 3, gm.pausePanel, typeof(Text)).Select(g => g.GetComponent<Text>()).ToArray();
        gm.moreGames = Make("moreGames", gm.pausePanel, typeof(Image));
        gm.loading = Hide(Make("loading", canvas));
        gm.m_Text = Make("m_Text", gm.loading, typeof(Text)).GetComponent<Text>();
        gm.loadingImage = Make("loadingImage", gm.loading, typeof(Image));
        foreach (var f in new[] { "upgrade_panel", "tutorialCompletePanel", "finishingCam1", "finished", "levelCompleteParticles", "final_lap_bar", "finishedfail" })
            typeof(gameplayManager).GetField(f).SetValue(gm, Hide(Make(f, canvas)));

        // The 21 levels, all hidden: gameplayManager.Awake shows the chosen one.
        gm.Levels = new GameObject[LevelCount];
        for (int i = 0; i < LevelCount; i++) gm.Levels[i] = BuildLevel(i + 1, lapDisplay);
        Fill(gm, canvas.transform);
        Fill(wd, gm.HUD.transform, "jumpCamera", "FX_NOS", "checkpoints", "levels");
        Fill(gpc);
        Fill(sensor);
        Fill(crowns);
    }

    /// <summary>
    /// Level n: its start (player_Pos), its LapSystem (laps of that level), its Triggers (22
    /// checkpoints "1".."22" tagged forward, each with a Collider, a position_sensor and 4 children,
    /// plus one more child), its finish line (indicator), a hurdle and a jump; level 1 also holds
    /// the tutorial (its prompts and the five tutorial triggers).
    /// </summary>
    static GameObject BuildLevel(int n, Text lapDisplay)
    {
        var level = Hide(Make("Level" + n));
        Make("player_Pos", level).transform.position = new Vector3(0, 0, -10);
        var laps = Make("LapSystem", level, typeof(lap_script)).GetComponent<lap_script>();
        laps.lapDisplay = lapDisplay;
        laps.numberOfLaps = Laps[n - 1];
        var triggers = Tag(Make("Triggers", level), "Triggers");
        for (int c = 1; c <= CheckpointCount; c++)
        {
            var cp = Tag(Make(c.ToString(), triggers, typeof(Collider), typeof(position_sensor)), "forward");
            cp.transform.position = new Vector3(0, 0, 10 * c);
            for (int k = 0; k < 4; k++) Make("marker" + k, cp).transform.position = new Vector3(k, 0, 10 * c);
        }
        Make("start", triggers, typeof(Collider));
        Make("indicator", level, typeof(Collider));
        Tag(Make("hurdle", level, typeof(Collider)), "hurdels");
        Tag(Make("jump", level, typeof(Collider)), "jumpTrigger");
        if (n == 1)
        {
            var tut = Make("tutorial", level).AddComponent<tutorial>();
            tut.panel1 = Make("panel1", tut.gameObject);
            foreach (var f in new[] { "rightFocus", "leftFocus", "boosterFocus", "camFocus", "respawnFocus" })
                typeof(tutorial).GetField(f).SetValue(tut, Hide(Make(f, tut.gameObject)));
            tut.tutsTriggers = Make("tutsTriggers", level);
            for (int t = 1; t <= 5; t++)
                Tag(Make("tutorialTrigger" + t, tut.tutsTriggers, typeof(Collider)), "tutorialTrigger" + t);
        }
        return level;
    }
}
