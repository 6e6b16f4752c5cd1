// The example plays Unity's part: it builds each scene the game loads by name, as the scene made
// in Unity's editor would hold it (objects named as the scripts find them, the project's
// components with their inspector values, each button aimed at the method it calls), and registers
// the prefabs the scripts load. Creation order stands for Unity's script execution order. Objects
// that only show something are plain placeholders; the art is blank. No game rule lives here.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Prefab handles filled by Prefabs when Register runs and read when Race builds a level, so
    /// Register has to come before any race scene loads; Program calls it before Driver.Start.
    /// </summary>
    static GameObject bottle, bam, pow, sand, water;

    /// <summary>
    /// Maps each scene name the game loads to its builder; both race scenes share Race and differ
    /// only in the competition flag it passes on to GameLoop and ManagerEnvironment.
    /// </summary>
    public static void Register()
    {
        Driver.RegisterScene("Menu", Menu);
        Driver.RegisterScene("Level1", () => Race(false));
        Driver.RegisterScene("LevelCompetition", () => Race(true));
        Driver.RegisterScene("NewTutor", Tutor);
        Prefabs();
    }

    /// <summary>
    /// A sprite carrying only a name, so each sprite slot holds a distinct, named object while the
    /// art stays blank.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    static void Prefabs()
    {
        // Twelve environment pieces, Scene_1 to Scene_12, each an empty object named "Scene".
        for (int k = 1; k <= 12; k++) Driver.Prefab("Prefabs/Beach/Environment/Scene_" + k, () => Make.Obj("Scene"));
        for (int k = 1; k <= 19; k++)
        {
            // lane and free are declared inside the loop body, so each factory keeps its own pair;
            // both lie in -1..1 and never match, free being lane + 1 wrapped: k = 1 gives lane 0,
            // free 1; k = 2 gives lane 1, free -1; k = 3 gives lane -1, free 0.
            int lane = k % 3 - 1, free = (k + 1) % 3 - 1;
            Driver.Prefab("Prefabs/Beach/Beach/Beach1-" + k, () =>
            {
                GameObject block = Make.Obj("Beach1-" + k);
                // The spawn point sits 10 units up the track in the free lane, three units per
                // lane step: for k = 2 it is at x = -3 while the barrier below stands at x = 3.
                block.AddComponent<BarrierBlock>().spawnPosition = Make.Obj("Spawn", block, true, free * 3, 10).transform;
                GameObject barrier = Make.Obj("Barrier", block, true, lane * 3);
                Barrier rule = barrier.AddComponent<Barrier>();
                rule.isHigh = k % 4 == 0;
                rule.isPow = k % 5 == 0;
                // A trigger box 2 wide and 1 deep; Make.Box puts the depth on y and a fixed 2 on
                // z.
                Make.Box(barrier, true, 2, 1);
                return block;
            });
        }
        // Kept in the static field so Race can hand the same prefab to ManagerEnvironment.
        bottle = Driver.Prefab("Bottle", () =>
        {
            GameObject drink = Make.Obj("Bottle");
            drink.AddComponent<Bottle>();
            Make.Box(drink, true, 2, 1);
            return drink;
        });
        // Builds the four hit and splash effects alike: an Image with FXControl and a half-second
        // Clip whose end sends OffEnabled to the effect's own object.
        Func<string, GameObject> effect = name => Driver.Prefab(name, () =>
        {
            GameObject fx = Make.Obj(name);
            fx.AddComponent<Image>();
            fx.AddComponent<FXControl>();
            Clip clip = fx.AddComponent<Clip>();
            clip.length = 0.5f;
            clip.endEvent = "OffEnabled";
            return fx;
        });
        bam = effect("Bam");
        pow = effect("Pow");
        sand = effect("Sand");
        water = effect("Water");
    }

    /// <summary>
    /// Builds the main menu: a Client object holding the server component, a Game Manager holding
    /// the interface, ad and screenshot components, then each screen under Canvas with its buttons
    /// wired to the methods they call.
    /// </summary>
    static void Menu()
    {
        GameObject canvas = Make.Obj("Canvas");
        GameObject clientObject = Make.Obj("Client");
        ClientServer client = clientObject.AddComponent<ClientServer>();
        clientObject.AddComponent<ShareController>();
        // The push-service component gets the same client as the interface.
        Make.Obj("PushService").AddComponent<AuthorizationToServer>().client = client;
        GameObject manager = Make.Obj("Game Manager");
        InterfaceManager ui = manager.AddComponent<InterfaceManager>();
        AppodealMainMenu ads = manager.AddComponent<AppodealMainMenu>();
        ads.appKey = "APP_KEY_PLACEHOLDER";
        manager.AddComponent<TakeScreenshot>();
        // The interface manager and the client point at each other.
        ui.client = client;
        client.interfaceManager = ui;

        // Chained assignment: the same object is the interface manager's main screen and the
        // parent of the main buttons that follow.
        GameObject main = ui.newMain = Make.Obj("Main", canvas);
        ui.counterSterter = Make.Label("Energy", main, "0");
        ui.startText = Make.Label("StartText", main, "Start");
        // Start calls the client's StartLevel directly, while Competition goes through the
        // interface manager.
        Make.Btn("Start", main, client.StartLevel);
        Button competitionButton = Make.Btn("Competition", main, ui.ButtonStartCompetition);
        // The competition button carries CompetitionStart, which the client also holds; its image,
        // text and two pictures are the button's own children, and the four named sprites are the
        // active and inactive looks.
        CompetitionStart competition = client.competitionStart = competitionButton.gameObject.AddComponent<CompetitionStart>();
        competition.button = competitionButton.GetComponent<Image>();
        competition.texik = Make.Label("CompetitionText", competitionButton.gameObject, "Competition");
        competition.bottle = Make.Picture("CompetitionBottle", competitionButton.gameObject);
        competition.energy = Make.Picture("CompetitionEnergy", competitionButton.gameObject);
        competition.activButton = Art("activButton");
        competition.noActivButton = Art("noActivButton");
        competition.activBottle = Art("activBottle");
        competition.noActivBotlle = Art("noActivBottle");
        Make.Btn("Rules", main, ui.OpenRules);
        Make.Btn("Statistics", main, ui.OpenStatistics);
        Make.Btn("Settings", main, ui.OpenSettings);
        Make.Btn("Leaderboard", main, ui.OpenLeaderBoard);
        Make.Btn("Awards", main, ui.OpenAwards);
        Make.Btn("Regulation", main, ui.OpenRegulation);
        Make.Btn("Tutorial", main, ui.OpenTutor);
        Make.Btn("Shop", main, ui.Bay);
        // foreach makes a fresh network variable each pass, so each share button passes its own
        // name (vk, fb or ok) to SharingSocial.
        foreach (string network in new[] { "vk", "fb", "ok" }) Make.Btn("Share_" + network, main, () => client.SharingSocial(network));
        client.texik = Make.Label("Texik", canvas);
        client.texik2 = Make.Label("Texik2", canvas);

        // This screen and the later ones start inactive; Commands.Show lists only objects active
        // in hierarchy, so their labels print only once a screen is shown.
        ui.newRules = Make.Obj("RulesScreen", canvas, false);
        Make.Btn("CloseRules", ui.newRules, ui.CloseRules);
        ui.newRegulation = Make.Obj("RegulationScreen", canvas, false);
        Make.Btn("RegulationSite", ui.newRegulation, ui.OpenRegulationSite);
        Make.Btn("CloseRegulation", ui.newRegulation, ui.CloseRegulation);

        ui.newStatistics = Make.Obj("StatisticsScreen", canvas, false);
        ui.newStatistics.AddComponent<StatisticInterface>().interfaceManager = ui;
        // Each statistic is an object named by its key, with a Value label and a DiskValue reading
        // that same key; Show prints it as "maxStage/Value: ...".
        foreach (string key in new[] { "maxStage", "generalDistance", "MaxSpeed", "Time50Test", "Time100Test", "Time200Test", "countCoffee", "countBarrierCollision" })
        {
            GameObject stat = Make.Obj(key, ui.newStatistics);
            Make.Label("Value", stat);
            stat.AddComponent<DiskValue>().nameValue = key;
        }
        Make.Btn("BackStatistics", ui.newStatistics, ui.BackMain);

        ui.newSettings = Make.Obj("SettingsScreen", canvas, false);
        SettingInterface settings = ui.newSettings.AddComponent<SettingInterface>();
        settings.interfaceManager = ui;
        settings.client = client;
        // Each settings toggle is a button calling Enabled with its key, plus an Animator the
        // settings screen keeps for that option.
        Func<string, string, Animator> toggle = (name, key) =>
            Make.Btn(name, ui.newSettings, () => settings.Enabled(key)).gameObject.AddComponent<Animator>();
        settings.music = toggle("Music", "music");
        settings.sound = toggle("Sound", "sound");
        settings.pushNotification = toggle("Push", "pushNotification");
        settings.invertedControl = toggle("Inverted", "invertedControl");
        Make.Btn("VK", ui.newSettings, settings.OpenGroupVK);
        Make.Btn("FB", ui.newSettings, settings.OpenGroupFB);
        settings.promo = Make.Label("Promo", ui.newSettings);
        Make.Btn("SendPromo", ui.newSettings, settings.SendPromo);
        // The promo picture lives on the settings screen but belongs to the client.
        client.promoImage = Make.Picture("PromoImage", ui.newSettings);
        Make.Btn("BackSettings", ui.newSettings, ui.BackMain);

        ui.newLeaderboard = Make.Obj("LeaderboardScreen", canvas, false);
        LeaderboardInterface board = ui.newLeaderboard.AddComponent<LeaderboardInterface>();
        board.interfaceManager = ui;
        // A leaderboard tab is a Text whose text is its own name, with a Button but no listener
        // yet; the loops below attach each tab's handler.
        Func<string, GameObject> tab = name =>
        {
            GameObject t = Make.Label(name, ui.newLeaderboard, name).gameObject;
            t.AddComponent<Button>();
            return t;
        };
        board.dist50 = tab("50").AddComponent<LeaderboardSwich>();
        board.dist100 = tab("100").AddComponent<LeaderboardSwich>();
        board.dist200 = tab("200").AddComponent<LeaderboardSwich>();
        // Each distance tab gets the client and its own SwichDistance listener.
        foreach (LeaderboardSwich d in new[] { board.dist50, board.dist100, board.dist200 })
        {
            d.client = client;
            d.GetComponent<Button>().onClick.AddListener(d.SwichDistance);
        }
        // The two mode tabs share the client and the three distance tabs' objects.
        board.all = tab("WORLDWIDE").AddComponent<LeaderboardSwichMode>();
        board.competition = tab("COMPETITION").AddComponent<LeaderboardSwichMode>();
        foreach (LeaderboardSwichMode m in new[] { board.all, board.competition })
        {
            m.client = client;
            m.dist1 = board.dist50.gameObject;
            m.dist2 = board.dist100.gameObject;
            m.dist3 = board.dist200.gameObject;
            m.GetComponent<Button>().onClick.AddListener(m.SwichDistance);
        }
        // Five result rows Row1 to Row5, plus the Place and PlaceProcent rows; a row's texts print
        // as, for example, "Row1/Time: ...".
        client.boardResult = Enumerable.Range(1, 5).Select(i => Make.Row("Row" + i, ui.newLeaderboard)).ToArray();
        client.place = Make.Row("Place", ui.newLeaderboard);
        client.placeProcent = Make.Row("PlaceProcent", ui.newLeaderboard);
        Make.Btn("BackLeaderboard", ui.newLeaderboard, ui.BackMain);

        ui.newAwards = Make.Obj("AwardsScreen", canvas, false);
        AwardsInterface awards = ui.newAwards.AddComponent<AwardsInterface>();
        awards.icon = Art("tierIcon");
        // Each award key names a public field of AwardsInterface and the container built here goes
        // into that field by reflection, so a key with no matching public field makes GetField
        // return null and SetValue throw.
        foreach (string key in new[] { "maxStage", "generalDistance", "countMove", "countJumpBarrier", "countCoffee", "countBarrierCollision", "countDayGlobalTop", "countDayNationTop", "countCompetitionMove", "countStageWithoutCollision" })
        {
            GameObject award = Make.Obj(key, ui.newAwards);
            AchieveCountainer container = award.AddComponent<AchieveCountainer>();
            container.text = award.AddComponent<Text>();
            container.progress = Make.Obj("Bar", award).transform;
            container.iconProgress = Enumerable.Range(1, 3).Select(i => Make.Picture("Icon" + i, award)).ToArray();
            typeof(AwardsInterface).GetField(key).SetValue(awards, container);
        }
        Make.Btn("BackAwards", ui.newAwards, ui.BackMain);

        // The bottom tab bar: each tab button calls a PanelDown opener, and PanelDown keeps the
        // three screens and the tabs' images.
        ui.downPanel = Make.Obj("DownPanel", canvas, false).AddComponent<PanelDown>();
        ui.downPanel.leaderBoard = ui.newLeaderboard;
        ui.downPanel.awards = ui.newAwards;
        ui.downPanel.statistic = ui.newStatistics;
        ui.downPanel.imageLeaderboard = Make.Btn("TabLeaderboard", ui.downPanel.gameObject, ui.downPanel.OpenLeaderBoard).GetComponent<Image>();
        ui.downPanel.imageAwards = Make.Btn("TabAwards", ui.downPanel.gameObject, ui.downPanel.OpenAwards).GetComponent<Image>();
        ui.downPanel.imageStatistic = Make.Btn("TabStatistic", ui.downPanel.gameObject, ui.downPanel.OpenStatistic).GetComponent<Image>();

        // One popup serves as both the interface's popup and the client's ad popup; WatchAd shows
        // a rewarded video and calls client.CoffeeUp only when Appodeal.show reports success.
        ui.newPopup = client.popUpReklama = Make.Obj("Popup", canvas, false);
        Make.Btn("WatchAd", ui.newPopup, ads.ShowRewardedVideo);
        Make.Btn("ClosePopup", ui.newPopup, ui.ShowClose);
        ui.firstScreen = client.firstScreen = Make.Obj("FirstScreen", canvas, false);
        Make.Btn("EnterName", ui.firstScreen, ui.OpenPopEnterName);
        ui.enterName = client.enterNamePop = Make.Obj("NamePopup", canvas, false);
        client.enterName = Make.Label("NameInput", ui.enterName);
        Make.Btn("SendName", ui.enterName, client.ChangeNickname);
        // The connection error label is kept by the client as a GameObject and starts hidden.
        client.errorString = Make.Label("Error", canvas, "No connection", false).gameObject;
        ui.loadLevelBar = Make.Obj("LoadBar", canvas, false).AddComponent<LoadLevelBar>();
        ui.loadLevelBar.progress = Make.Picture("Progress", ui.loadLevelBar.gameObject);
    }

    /// <summary>
    /// The player rig shared by both race scenes and the tutorial; it must be named "Player"
    /// because GameLoopTutor finds it by that name, and PlayerClips moves it each frame from the
    /// Animator's Blend and Position values. The camera, a child at (0, 3, -10), follows it.
    /// </summary>
    static GameObject Runner(out Camera camera)
    {
        GameObject player = Make.Obj("Player");
        player.AddComponent<Animator>();
        player.AddComponent<Player>();
        player.AddComponent<Rigidbody>();
        // A solid box, unlike the trigger boxes of barriers, bottles and tutorial markers.
        Make.Box(player, false, 1, 1);
        player.AddComponent<PlayerClips>();
        GameObject cam = Make.Obj("Main Camera", player, true, 0, 3, -10);
        camera = cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        return player;
    }

    /// <summary>
    /// Builds a race level; competition is false for Level1 and true for LevelCompetition.
    /// </summary>
    static void Race(bool competition)
    {
        GameObject manager = Make.Obj("Game Manager");
        manager.AddComponent<EventManager>();
        GameManager gameManager = manager.AddComponent<GameManager>();
        FXManager fx = manager.AddComponent<FXManager>();
        AudioManager audio = manager.AddComponent<AudioManager>();
        ClientServerInGame client = manager.AddComponent<ClientServerInGame>();
        manager.AddComponent<ShareController>();
        manager.AddComponent<TakeScreenshot>();

        Camera cam;
        Runner(out cam);
        GameObject canvas = Make.Obj("Canvas");
        AudioSource music = Make.Sound("Music", canvas), sound = Make.Sound("Sound", canvas);
        gameManager.musi\u0441 = music;
        gameManager.sound = sound;
        // The audio manager plays through the same Sound source as the game manager; its clips are
        // empty and carry only names.
        audio._audioStudio = sound;
        audio._footstep = new AudioClip { name = "footstep" };
        audio._start = new AudioClip { name = "start" };
        audio._finish = new AudioClip { name = "finish" };
        audio._collision = new AudioClip { name = "collision" };
        audio._energy = new AudioClip { name = "energy" };
        // Effects go under FXCanvas and come from the prefabs Prefabs stored, so Register must
        // have run first.
        fx.canvasFX = Make.Obj("FXCanvas", canvas).transform;
        fx.bamPref = bam;
        fx.powPref = pow;
        fx.sandPref = sand;
        fx.waterPref = water;
        // The +1 label starts hidden; its Clip keeps the default one-second length, then sends
        // SetActivFalse. Clip restarts its count whenever its Update skipped a frame, so each
        // showing after a gap times a fresh second.
        GameObject plus = Make.Label("PlusCoffee", canvas, "+1", false).gameObject;
        plus.AddComponent<PlusCoffee>();
        Clip plusClip = plus.AddComponent<Clip>();
        plusClip.endEvent = "SetActivFalse";
        gameManager.plusEnergy = plus;

        // Two ground tiles 19.2 apart along the track, both at x = -9.04: Earth1 at y = 0 goes to
        // ea, Earth2 at y = 19.2 to ea2.
        for (int number = 1; number <= 2; number++)
        {
            GameObject tile = Make.Obj("Earth" + number, null, true, -9.04f, 19.2f * (number - 1), 1);
            tile.AddComponent<Earth>().number = number;
            if (number == 1) gameManager.ea = tile;
            else gameManager.ea2 = tile;
        }

        // Both result panels start hidden; the plain one and the competition one each reach the
        // in-game client.
        GameObject results = Make.Obj("Results", canvas, false);
        CongratulationsGame congratulations = results.AddComponent<CongratulationsGame>();
        congratulations.client = client;
        congratulations.stage = Make.Label("Stage", results);
        congratulations.meters = Make.Label("Meters", results);
        congratulations.time50m = Make.Label("Time50", results);
        congratulations.time100m = Make.Label("Time100", results);
        congratulations.time200m = Make.Label("Time200", results);
        congratulations.maximumSpeed = Make.Label("MaxSpeed", results);
        congratulations.congratulation = Make.Label("Congratulation", results);
        GameObject competitionResults = Make.Obj("CompetitionResults", canvas, false);
        CongratulationsCompetition competitionResult = competitionResults.AddComponent<CongratulationsCompetition>();
        competitionResult.client = client;
        competitionResult.stage = Make.Label("CompetitionStage", competitionResults);
        competitionResult.meters = Make.Label("CompetitionMeters", competitionResults);
        competitionResult.maximumSpeed = Make.Label("CompetitionMaxSpeed", competitionResults);
        GameObject sharePanel = Make.Obj("SharePanel", canvas, false);
        // Share buttons as on the menu, each with its own network name, inside the hidden share
        // panel.
        foreach (string network in new[] { "vk", "fb", "ok" }) Make.Btn("Share_" + network, sharePanel, () => client.SharingSocial(network));
        // The hidden sharing button opens the share panel through SharingOpen.
        SharingButtonClick sharing = Make.Obj("SharingButton", canvas, false).AddComponent<SharingButtonClick>();
        sharing.sharing = sharePanel;
        sharing.gameObject.AddComponent<Button>().onClick.AddListener(sharing.SharingOpen);
        client.error = Make.Label("ErrorInGame", canvas, "No connection", false).gameObject;
        client.send = Make.Label("Sending", canvas, "Sending", false).gameObject;
        // The timer's Text sits on its own object, so Show prints it as "Canvas/Timer: ...".
        TimerLife timer = Make.Obj("Timer", canvas).AddComponent<TimerLife>();
        timer.text = timer.gameObject.AddComponent<Text>();
        TestSwipe swipe = Make.Obj("SwipePanel", canvas).AddComponent<TestSwipe>();
        swipe.gameCamera = cam.gameObject;

        // A horizontal grid of three lines one unit apart, drawn by the LineRenderer beside it.
        LineRender grid = Make.Obj("Grid").AddComponent<LineRender>();
        grid.gameObject.AddComponent<LineRenderer>();
        grid.horizontal = true;
        grid.countLine = 3;
        grid.distanceCube = 1;
        // Its button calls SetDebug(0); it also receives the swipe-curve values below.
        TestFunction curve = Make.Obj("TestFunction").AddComponent<TestFunction>();
        curve.gameObject.AddComponent<Button>().onClick.AddListener(() => curve.SetDebug(0));

        // GameLoop is added after every object it is given exists.
        GameLoop loop = manager.AddComponent<GameLoop>();
        loop.competition = competition;
        loop.debag = Make.Label("Debug", canvas);
        loop.sharingButton = sharing.gameObject;
        loop.CONGRATULATIONS = congratulations;
        loop.CongratulationsCompetition = competitionResults;
        loop.client = client;
        loop.timer = timer;
        loop.startCounter = Make.Label("StartCounter", canvas, "GO", false).gameObject;
        loop.audio = music;
        loop.audioStudio = sound;
        loop._interface = canvas;
        loop.cam = cam;
        loop.testSwipe = swipe;
        // The Continue button is the same object for the results panel and the loop, and it calls
        // Restart.
        congratulations.buttonContinue = loop.continueGameButton = Make.Btn("Continue", results, loop.Restart).gameObject;
        Make.Btn("ToMenu", results, loop.Menu);
        Make.Btn("CompetitionToMenu", competitionResults, loop.Menu);
        // The loop and the debug curve get identical swipe-curve values.
        foreach (MonoBehaviour speed in new MonoBehaviour[] { loop, curve }) Inspector(speed);
        // After GameLoop: its Start reads GameLoop.player and builds the first track itself.
        ManagerEnvironment environment = Make.Obj("Environment").AddComponent<ManagerEnvironment>();
        // The finish line is an empty marker 200 units up the track.
        environment.competition = competition;
        environment.bottle = bottle;
        environment.finishLine = Make.Obj("FinishLine", null, true, 0, 200);
    }

    /// <summary>The swipe curve's inspector values, the same on GameLoop, GameLoopTutor and TestFunction.</summary>
    static void Inspector(MonoBehaviour target)
    {
        // values and names pair by index; each name must be a public field on the target's runtime
        // type, or GetField returns null and SetValue throws. Going by GameLoopTutor's headers,
        // swipe lengths break at 0.1, 0.3 and 0.6 of the screen height, with multipliers 2, 1.5,
        // 1.2 and 1 on the four stretches.
        float[] values = { 0.1f, 0.3f, 0.6f, 2f, 1.5f, 1.2f, 1f };
        string[] names = { "point1", "point2", "point3", "multiplier1", "multiplier2", "multiplier3", "multiplier4" };
        for (int i = 0; i < names.Length; i++) target.GetType().GetField(names[i]).SetValue(target, values[i]);
    }

    /// <summary>
    /// Builds the tutorial: the same player rig, a Tutor animator whose parameters drive the slider
    /// clips, paired triggers along the track, and GameLoopTutor last, once everything its Start
    /// looks up exists.
    /// </summary>
    static void Tutor()
    {
        GameObject manager = Make.Obj("Game Manager");
        manager.AddComponent<GameManagerTutor>();
        Camera cam;
        Runner(out cam);
        GameObject canvas = Make.Obj("Canvas");
        GameObject tutorObject = Make.Obj("Tutor", canvas);
        Animator tutorAnimator = tutorObject.AddComponent<Animator>();
        TutorControl tutor = tutorObject.AddComponent<TutorControl>();
        GameObject slider = Make.Obj("Slider", canvas, true);
        tutor.slidirAnimator = slider.AddComponent<Animator>();
        tutor.sliderTransform = (RectTransform)slider.transform;
        // The arrow starts hidden; WoodRed has no parent and also starts hidden.
        tutor.arrow = Make.Obj("Arrow", canvas, false);
        tutor.woodRed = Make.Obj("WoodRed", null, false);
        tutor.backBatton = Make.Btn("Continue", canvas, tutor.BackButton);
        // Disabled at start, so Commands.Click refuses it and prints "no button to click" until
        // something enables it.
        tutor.backBatton.enabled = false;
        // Each entry sends its events once, on the first Update where its parameter reaches the
        // value (a true bool counts as 1); played keeps the index, so reaching it again sends
        // nothing. GameLoopTutor.Start sets Act to 1, so a following Update sends SliderAct1_On
        // and SlidinganimatorOn.
        tutorObject.AddComponent<AnimatorClips>().clips.AddRange(new[]
        {
            ("Act", 1, new[] { "SliderAct1_On", "SlidinganimatorOn" }),
            ("Act", 2, new[] { "SliderAct2_On" }),
            ("3ActOn", 1, new[] { "SwichButton" }),
            ("3.5Act", 1, new[] { "SliderAct3_On", "Act3WoodOff" }),
            ("4ActOn", 1, new[] { "SliderAct4_On" }),
            ("5ActOn", 1, new[] { "SwichButton" }),
            ("JottingOff", 1, new[] { "SliderAct5_On" }),
            ("6ActOn", 1, new[] { "SwichButton" }),
        });
        // Shares the tutor's WoodRed object; its noise backdrop and two phase texts start hidden.
        TutorCanvasCamera tutorCanvas = Make.Obj("TutorCanvasCamera", canvas).AddComponent<TutorCanvasCamera>();
        tutorCanvas.woodRed = tutor.woodRed;
        tutorCanvas.backWhiteNoise = Make.Obj("BackWhiteNoise", canvas, false);
        tutorCanvas.TextPhase1 = Make.Label("TextPhase1", canvas, "", false).gameObject;
        tutorCanvas.TextPhase2 = Make.Label("TextPhase2", canvas, "", false).gameObject;
        TestSwipeTutor swipe = Make.Obj("SwipePanel", canvas).AddComponent<TestSwipeTutor>();
        swipe.gameCamera = cam.gameObject;
        // Ten trigger pairs 20 units apart, each end trigger 5 units before its phase trigger: i =
        // 1 puts them at 15 and 20, i = 10 at 195 and 200. The first phase trigger is also the
        // tutor's trigger.
        for (int i = 1; i <= 10; i++)
        {
            GameObject end = Make.Obj("EndTrigger" + i, null, true, 0, 20 * i - 5);
            end.AddComponent<TriggerEnd>().tutorControl = tutorAnimator;
            Make.Box(end, true, 10, 1);
            GameObject phase = Make.Obj("PhaseTrigger" + i, null, true, 0, 20 * i);
            phase.AddComponent<TriggerPhaseTutor>().tutorControl = tutor;
            Make.Box(phase, true, 10, 1);
            if (i == 1) tutor.trigger = phase;
        }
        // Added last because its Start finds "Player", reads the Tutor's Animator and calls
        // SetAct(1); Inspector then fills the swipe-curve fields its Start hands to
        // MultiplierSpeed.
        GameLoopTutor loop = manager.AddComponent<GameLoopTutor>();
        loop.tutorControl = tutor;
        loop.testSwipe = swipe;
        Inspector(loop);
    }
}
