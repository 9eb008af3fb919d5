/*
 * Builds in memory the assets and scenes the game would load. These are a ScriptableLocal with
 * nine ball kinds, three cars, three worlds and one purchase, and two starting users built alike.
 * Car, ball and stage prefabs are registered in Resources under "Cars/", "Balls/" and "Stages/",
 * and the result, leaderboard, buy-car and rate panels are built alongside them. Fields are filled
 * through Inspector.Set by their serialized names and events are wired through Inspector.Listen.
 * The constructor must run first; LoadMenu and LoadMatch then build each scene from its fields,
 * making new objects on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NMPO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// What the game's scenes and assets would hold, built from the project's own classes, art left blank.
/// </summary>
public class Game
{
    /// <summary>
    /// World names. Each becomes a World in Local and a stage prefab under "Stages/", and the first
    /// is the world every new user owns.
    /// </summary>
    public static readonly string[] Worlds = { "Beach", "Desert", "Snow" };

    /// <summary>
    /// Ball kind to behaviour component. Every key gives a ball name in Local.Balls and a prefab at
    /// "Balls/" plus the kind's name, so both use the same enum spelling.
    /// </summary>
    static readonly Dictionary<BallType, Type> BallKinds = new Dictionary<BallType, Type>
    {
        { BallType.NORMAL, typeof(BallBehaviour) }, { BallType.FAST, typeof(BallFastBehaviour) },
        { BallType.BOOM, typeof(BallBoomBehaviour) }, { BallType.ANIMATE, typeof(BallAnimateBehaviour) },
        { BallType.STOP, typeof(BallStopBehaviour) }, { BallType.TELEPORT, typeof(BallTeleportBehaviour) },
        { BallType.EXPAND, typeof(BallExpandBehaviour) }, { BallType.BOING, typeof(BallBoingBehaviour) },
        { BallType.DUPLO, typeof(BallDuploBehaviour) },
    };

    public readonly ScriptableLocal Local;
    public readonly ScriptableUser User, DefaultUser;
    public readonly AudioMixer Mixer;
    /// <summary>
    /// Panel objects built once in the constructor and kept by openers, so every stage and scene
    /// opens the same popup objects.
    /// </summary>
    public readonly GameObject WinPanel, DeadPanel, LeaderBoardPanel, BuyCarPanel, RatePanel, Boom;

    public Game()
    {
        using (Engine.Assets())
        {
            Local = ScriptableObject.CreateInstance<ScriptableLocal>();
            Local.Balls.AddRange(BallKinds.Keys.Select(k => k.ToString()));
            // Cars[0] is the free car that NewUser gives every user, so it must stay first; price
            // and tier rise with each car after it.
            Local.Cars.Add(new CarData { Id = "Buggy", Price = 0, Tiers = Tiers.TIER1 });
            Local.Cars.Add(new CarData { Id = "Pickup", Price = 500, Tiers = Tiers.TIER2 });
            Local.Cars.Add(new CarData { Id = "Racer", Price = 1500, Tiers = Tiers.TIER3 });
            foreach (string name in Worlds)
            {
                var world = new World();
                // Inspector.Set writes serialized fields by name, so each name must be spelled as
                // the class declares it, as leadeboardId below matches ScriptableLocal's field.
                Inspector.Set(world, ("worldName", name));
                Local.Worlds.Add(world);
            }
            var purchase = new Purchase();
            Inspector.Set(purchase, ("tittle", "Coins"), ("reward", 200));
            Local.Purchases.Add(purchase);
            Inspector.Set(Local, ("leadeboardId", "league"));
            // NewUser reads Local.Cars, so the users are made only after the cars are added. User
            // is the one the scenes change; DefaultUser goes only to GamePlayManager as
            // scriptableUserDefault.
            User = NewUser();
            DefaultUser = NewUser();
            // One mixer shared by the menu's sound and music managers.
            Mixer = ScriptableObject.CreateInstance<AudioMixer>();

            // The explosion prefab must exist before the balls are built, since the BOOM ball
            // takes it.
            var effect = new GameObject("Boom");
            effect.AddComponent<ParticleSystem>();
            effect.AddComponent<CFX_AutoDestructShuriken>();
            Boom = effect;

            // Prefab paths: each car under "Cars/" plus its Id, e.g. "Cars/Buggy"; each ball under
            // "Balls/" plus its kind, e.g. "Balls/BOOM".
            foreach (CarData data in Local.Cars) Resources.Register("Cars/" + data.Id, Car(data.Id));
            foreach (var kind in BallKinds) Resources.Register("Balls/" + kind.Key, Ball(kind.Key, kind.Value));

            var win = Make<PanelWin>("PanelWin");
            // Text children named "Coins" and "Goals"; Shown finds them by these names.
            Inspector.Set(win, ("scriptableUser", User), ("scriptableLocal", Local), ("textCoins", Label(win)), ("textGols", Label(win, "Goals")));
            WinPanel = win.gameObject;
            DeadPanel = Make<PanelDead>("PanelDead", null, ("scriptableLocal", Local)).gameObject;
            // Stages are built only after WinPanel and DeadPanel are set, because each stage's
            // openers keep those panels as popups; built earlier, they would get null.
            foreach (string name in Worlds) Resources.Register("Stages/" + name, Stage(name));
            BuyCarPanel = Make<PanelBuyCar>("PanelBuyCar", null, ("scriptableLocal", Local), ("scriptableUser", User)).gameObject;

            // The leaderboard's row template: badge sprites in the order Gold, Silver, Bronze,
            // Badge, plus name, score and rank labels.
            var row = Make<PanelUserLeaderBoard>("Row");
            Inspector.Set(row, ("badges", Sprites("Gold", "Silver", "Bronze", "Badge")), ("textName", Label(row, "Name")),
                ("textScore", Label(row, "Score")), ("textRank", Label(row, "Rank")), ("imageBadge", Make<Image>("Badge", row.transform)));
            var board = Make<PanelLeaderBoard>("PanelLeaderBoard");
            Inspector.Set(board, ("scriptableLocal", Local), ("scriptableUser", User), ("scrollRectLeaderBoard", Scroll(board.transform)),
                ("textCoins", Label(board)), ("panelUserLeaderBoard", row));
            // Loading is a child of the board. A request activates it, and success calls Close,
            // which destroys it rather than hiding it.
            var loading = Make<Panel>("Loading", board.transform);
            Inspector.Listen(board, "onRequestLeaderBoard", loading.Open);
            Inspector.Listen(board, "onSuccessLeaderBoard", loading.Close);
            LeaderBoardPanel = board.gameObject;

            var rate = Make<PanelRate>("PanelRate");
            Inspector.Set(rate, ("scriptableUser", User), ("scriptableLocal", Local), ("textCoins", Label(rate)),
                ("starImageList", Enumerable.Range(1, 5).Select(i => Make<Image>("Star" + i, rate.transform)).ToList()));
            RatePanel = rate.gameObject;
        }
    }

    /// <summary>
    /// A fresh user who owns and drives only the first car, and owns and plays only the first
    /// world, "Beach".
    /// </summary>
    ScriptableUser NewUser()
    {
        var user = ScriptableObject.CreateInstance<ScriptableUser>();
        user.CustomizeData.SelectedCar = Local.Cars[0].Id;
        user.CustomizeData.MyCars.Add(Local.Cars[0].Id);
        user.WorldData.Myworlds = new List<string> { Worlds[0] };
        user.WorldData.SelectedStage = Worlds[0];
        return user;
    }

    /// <summary>
    /// A stage prefab on the xz plane. The player starts at z -5, the enemy at z 5 and the ball at
    /// the centre, with two AI points per side at x -5 and 5. The goals sit at z -15 for BLUE and z
    /// 15 for RED.
    /// </summary>
    GameObject Stage(string name)
    {
        var stage = Make<StageBehaviour>(name);
        Inspector.Set(stage, ("start", Point("Start", stage, 0, -5)), ("startEnemy", Point("StartEnemy", stage, 0, 5)),
            ("ball", Point("Ball", stage, 0, 0)),
            ("blueAIStarPoints", new[] { Point("BlueAI1", stage, -5, -5), Point("BlueAI2", stage, 5, -5) }),
            ("redAIStarPoints", new[] { Point("RedAI1", stage, -5, 5), Point("RedAI2", stage, 5, 5) }));
        // The openers are children of the stage, so they travel with the stage prefab.
        PanelOpener win = Opener("WinOpener", WinPanel, stage.transform), dead = Opener("DeadOpener", DeadPanel, stage.transform);
        foreach (Team team in new[] { Team.BLUE, Team.RED })
        {
            var goal = Make<Goal>("Goal" + team, stage.transform, ("scriptableLocal", Local), ("team", team));
            goal.transform.localPosition = new Vector3(0, 0, team == Team.BLUE ? -15 : 15);
            goal.gameObject.AddComponent<Collider>();
            // The stage's teams are never set, so EnemyTeam is StageBehaviour's default RED. A
            // ball in the RED goal at z 15 opens the win panel; one in the BLUE goal at z -15
            // opens the dead panel.
            Inspector.Listen(goal, "OnGoal", (team == stage.EnemyTeam ? win : dead).OpenPopup);
        }
        return stage.gameObject;
    }

    /// <summary>
    /// Makes an empty child at (x, 0, z) in the parent's local space; passing false to SetParent
    /// keeps those numbers local rather than world.
    /// </summary>
    static Transform Point(string name, Component parent, float x, float z)
    {
        var point = new GameObject(name).transform;
        point.SetParent(parent.transform, false);
        point.localPosition = new Vector3(x, 0, z);
        return point;
    }

    /// <summary>
    /// Every car prefab, player or CPU, is tagged "Player" and gets a collider, a rigidbody and an
    /// animator, the last two handed to PlayerController by field name.
    /// </summary>
    static GameObject Car(string id)
    {
        var car = Make<PlayerController>(id);
        car.tag = "Player";
        car.gameObject.AddComponent<Collider>();
        Inspector.Set(car, ("rigibody", car.gameObject.AddComponent<Rigidbody>()), ("animator", car.gameObject.AddComponent<Animator>()));
        return car.gameObject;
    }

    GameObject Ball(BallType kind, Type behaviour)
    {
        // A plain object rather than Make, since the behaviour type is known only at run time and
        // is added by Type.
        var ball = new GameObject(kind.ToString());
        ball.tag = "Ball";
        ball.AddComponent<Collider>();
        ball.AddComponent<OffScreenIndicator>();
        var rigidbody = ball.AddComponent<Rigidbody>();
        Inspector.Set(ball.AddComponent(behaviour), ("rigibody", rigidbody), ("ballType", kind));
        // Only the BOOM ball gets the explosion prefab.
        if (kind == BallType.BOOM) Inspector.Set(ball.GetComponent<BallBehaviour>(), ("boomPrefab", Boom));
        return ball;
    }

    public Menu LoadMenu()
    {
        using (Engine.Loading()) return new Menu(this);
    }

    public Match LoadMatch()
    {
        using (Engine.Loading()) return new Match(this);
    }

    public static T Make<T>(string name, Transform parent = null, params (string, object)[] fields) where T : Component
    {
        // Types that need a layout rectangle get a RectTransform when the object is made: UI
        // behaviours, the canvas and every Panel. For example, LayoutElement is a UIBehaviour, so
        // Scroll finds the RectTransform it reads for content.
        bool ui = typeof(UIBehaviour).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(Canvas) || typeof(Panel).IsAssignableFrom(typeof(T));
        var go = new GameObject(name, ui ? new[] { typeof(RectTransform) } : new Type[0]);
        // Unity's bool test on Transform: a null parent leaves the object at the scene root, and
        // false keeps its local position.
        if (parent) go.transform.SetParent(parent, false);
        T component = go.AddComponent<T>();
        // Fields are set after AddComponent, so the component already exists; with none given, the
        // array is empty and nothing is set.
        Inspector.Set(component, fields);
        return component;
    }

    public static Text Label(Component panel, string name = "Coins") => Make<Text>(name, panel.transform);

    /// <summary>
    /// Searches inactive children too; First throws if no child of that type has the name.
    /// </summary>
    public static T Child<T>(Component panel, string name) where T : Component =>
        panel.GetComponentsInChildren<T>(true).First(c => c.name == name);

    /// <summary>The text that a panel shows under that name.</summary>
    public static string Shown(Component panel, string name = "Coins") => Child<Text>(panel, name).text;

    public static List<Sprite> Sprites(params string[] names) => names.Select(n => new Sprite { name = n }).ToList();

    static ScrollRect Scroll(Transform parent)
    {
        var scroll = Make<ScrollRect>("Scroll", parent);
        // The scroll's content is the LayoutElement's RectTransform.
        scroll.content = Make<LayoutElement>("Content", scroll.transform).GetComponent<RectTransform>();
        return scroll;
    }

    /// <summary>
    /// An opener whose popupPrefab is the given panel object.
    /// </summary>
    public static PanelOpener Opener(string name, GameObject popup, Transform parent = null) => Make<PanelOpener>(name, parent, ("popupPrefab", popup));

    public static Button Button(string name, Transform parent) => Make<Button>(name, parent);

    /// <summary>The main menu scene.</summary>
    public class Menu
    {
        public readonly PanelMain Main;
        public readonly PanelLeague League;
        public readonly PanelGarage Garage;
        public readonly PanelOptions Options;
        public readonly PanelTutorial Tutorial;
        public readonly FXManager Fx;
        public readonly MusicManager Music;
        public readonly RateManager Rate;
        public readonly BannerManager Banner;
        public readonly VideoManager Video;
        public readonly IntertialManager Intertial;
        /// <summary>
        /// The league scroll's content; Program finds the level buttons under it.
        /// </summary>
        public readonly RectTransform Levels;

        public Menu(Game game)
        {
            // Every panel of the scene is a child of this new canvas, while the managers stay at
            // the root.
            Transform canvas = Make<Canvas>("Canvas").transform;
            ScriptableLocal local = game.Local;
            ScriptableUser user = game.User;

            Main = Make<PanelMain>("PanelMain", canvas, ("scriptableUser", user), ("scriptableLocal", local),
                ("panelLeaderBoard", Opener("LeaderBoardOpener", game.LeaderBoardPanel)));
            Inspector.Set(Main, ("textCoins", Label(Main)));

            PanelLevel level;
            GridLayoutGroup page;
            // The page and level templates are made inside Engine.Assets(), like the Game's
            // prefabs, and handed to League as pagePrefab and buttonLevel.
            using (Engine.Assets())
            {
                page = Make<GridLayoutGroup>("Page");
                page.gameObject.AddComponent<LayoutElement>();
                level = Make<PanelLevel>("Level");
                level.gameObject.AddComponent<Animator>();
                // The Lock child; Program reads its active state to tell whether a level is
                // locked.
                var icon = new GameObject("Lock");
                icon.transform.SetParent(level.transform, false);
                Inspector.Set(level, ("scriptableUser", user), ("buttonWorld", level.gameObject.AddComponent<Button>()),
                    ("lockIcon", icon), ("textNumber", Label(level, "Number")));
            }
            League = Make<PanelLeague>("PanelLeague", canvas);
            ScrollRect levels = Scroll(League.transform);
            Levels = levels.content;
            Inspector.Set(League, ("scriptableUser", user), ("scriptableLocal", local), ("textCoins", Label(League)), ("pagePrefab", page),
                ("buttonLevel", level.GetComponent<Button>()), ("scrollRectLevels", levels.gameObject.AddComponent<ScrollSnap>()));

            Garage = Make<PanelGarage>("PanelGarage", canvas);
            // The stats display's fields are public, so they are set directly: a price label,
            // Select and Buy images each with a button, and a portrait.
            var stats = Make<PanelStatsDisplay>("Stats", Garage.transform);
            stats.bikeSoftCost = Label(stats, "Price");
            stats.actionBox1 = Make<Image>("Select", stats.transform);
            stats.actionBox1.gameObject.AddComponent<Button>();
            stats.actionBox2 = Make<Image>("Buy", stats.transform);
            stats.actionBox2.gameObject.AddComponent<Button>();
            stats.bikePotrait = Make<Image>("Portrait", stats.transform);
            var holder = new GameObject("BikeHolder");
            holder.transform.SetParent(Garage.transform, false);
            // Order matters here: select[0] to select[3] are English select, English selected,
            // Spanish select and Spanish selected.
            List<Sprite> select = Sprites("Select", "Selected", "Seleccionar", "Seleccionado");
            // Tier sprites run NONE, then TIER1 to TIER5. The garage opens the shared BuyCarPanel
            // through its own opener.
            Inspector.Set(Garage, ("scriptableUser", user), ("scriptableLocal", local), ("imageTier", Make<Image>("Tier", Garage.transform)),
                ("imagesTier", Sprites("NONE", "TIER1", "TIER2", "TIER3", "TIER4", "TIER5")), ("textCurrentCoins", Label(Garage)),
                ("imageRawVehicle", Make<RawImage>("Vehicle", Garage.transform)), ("buttonRigth", Button("Right", Garage.transform)),
                ("buttonLeft", Button("Left", Garage.transform)), ("bikeHolder", holder), ("bikestats", stats),
                ("spriteSelectEnglish", select[0]), ("spriteSelectedEnglish", select[1]), ("spriteSelectSpanish", select[2]),
                ("spriteSelectedSpanish", select[3]), ("panelBuyBike", Opener("BuyCarOpener", game.BuyCarPanel)));

            Options = Make<PanelOptions>("PanelOptions", canvas, ("scriptableUser", user));
            Inspector.Set(Options, ("textCoins", Label(Options)), ("buttonEnglish", Button("English", Options.transform)),
                ("buttonSpanish", Button("Spanish", Options.transform)));
            // The sound and music managers are children of Options, each with its own On and Off
            // buttons, and both get game.Mixer.
            Fx = Make<FXManager>("Sound", Options.transform, ("scriptableLocal", local), ("audioMixer", game.Mixer));
            Inspector.Set(Fx, ("toggleSoundOnMusic", Button("On", Fx.transform)), ("toggleSoundOffMusic", Button("Off", Fx.transform)));
            Music = Make<MusicManager>("Music", Options.transform, ("scriptableLocal", local), ("audioMixer", game.Mixer));
            Inspector.Set(Music, ("toggleSoundOnMusic", Button("On", Music.transform)), ("toggleSoundOffMusic", Button("Off", Music.transform)));

            Tutorial = Make<PanelTutorial>("PanelTutorial", canvas, ("scriptableUser", user), ("scriptableLocal", local));
            Inspector.Set(Tutorial, ("textCoins", Label(Tutorial)));

            // Rate opens the shared RatePanel as its popup.
            Rate = Make<RateManager>("RateManager", null, ("popupPrefab", game.RatePanel), ("scriptableLocal", local));
            Banner = Make<BannerManager>("BannerManager", null, ("scriptableLocal", local));
            Video = Make<VideoManager>("VideoManager", null, ("scriptableLocal", local), ("scriptableUser", user));
            Intertial = Make<IntertialManager>("IntertialManager", null, ("scriptableLocal", local), ("canShowIntertial", true));
        }
    }

    /// <summary>The match scene; the stage, cars and ball come from Resources when it starts.</summary>
    public class Match
    {
        public readonly StageManager Stage;
        public readonly CarManager Cars;
        public readonly BallManager Balls;
        public readonly GamePlayManager GamePlay;
        public readonly CameraFollow Camera;
        public readonly PanelGamePlay Hud;
        public readonly SoundManager Sound;
        public readonly IntertialManager Intertial;
        /// <summary>
        /// Result popups opened by GamePlayManager's win, lose and draw events.
        /// </summary>
        public readonly PanelOpener Win, Dead;
        public readonly ButtonPause Pause;

        public Match(Game game)
        {
            Transform canvas = Make<Canvas>("Canvas").transform;
            ScriptableLocal local = game.Local;
            (string, object)[] assets = { ("scriptableLocal", local), ("scriptableUser", game.User) };
            // The four managers get the same config and user through one shared array;
            // GamePlayManager also gets DefaultUser.
            Cars = Make<CarManager>("CarManager", null, assets);
            Balls = Make<BallManager>("BallManager", null, assets);
            Stage = Make<StageManager>("StageManager", null, assets);
            GamePlay = Make<GamePlayManager>("GamePlayManager", null, assets);
            Inspector.Set(GamePlay, ("scriptableUserDefault", game.DefaultUser));

            // The camera starts at (0, 20, -20) and follows with offset (0, 10, -10).
            Camera = Make<CameraFollow>("Camera", null, ("offset", new Vector3(0, 10, -10)));
            Camera.transform.position = new Vector3(0, 20, -20);
            // Spelled UnityEngine.Camera because inside Match the name Camera means the field.
            Camera.gameObject.AddComponent<UnityEngine.Camera>();
            Camera.gameObject.AddComponent<EnableDepth>();

            Hud = Make<PanelGamePlay>("PanelGamePlay", canvas, ("scriptableLocal", local));
            Inspector.Set(Hud, ("textTime", Label(Hud, "Time")), ("textRedScore", Label(Hud, "Red")), ("textBlueScore", Label(Hud, "Blue")));

            // The music source is already playing when SoundManager gets it.
            var music = new GameObject("Music").AddComponent<AudioSource>();
            music.Play();
            Sound = Make<SoundManager>("SoundManager", null, ("audisource", music));
            Intertial = Make<IntertialManager>("IntertialManager", null, ("scriptableLocal", local), ("canShowIntertial", true));
            Win = Opener("WinOpener", game.WinPanel);
            Dead = Opener("DeadOpener", game.DeadPanel);
            Pause = Make<ButtonPause>("ButtonPause");

            // The start chain: the stage's onStage makes the cars, and the cars' onCar checks the
            // ball.
            Inspector.Listen(Stage, "onStage", Cars.InstanceCars);
            Inspector.Listen(Cars, "onCar", Balls.CheckBall);
            // When time runs out, every car and the ball freeze; the result popups come from the
            // separate win, lose and draw events.
            Inspector.Listen(GamePlay, "onTimeFinished", Cars.FreeZeAllCars);
            Inspector.Listen(GamePlay, "onTimeFinished", Balls.FreezeBall);
            // Completing all levels also opens the win popup, and a draw opens the dead popup like
            // a loss.
            Inspector.Listen(GamePlay, "onWin", Win.OpenPopup);
            Inspector.Listen(GamePlay, "onCompleteAllLevels", Win.OpenPopup);
            Inspector.Listen(GamePlay, "onLose", Dead.OpenPopup);
            Inspector.Listen(GamePlay, "onDraw", Dead.OpenPopup);
            // Whenever onPause fires, the button's own Resume is called.
            Inspector.Listen(Pause, "onPause", Pause.Resume);
        }

        /// <summary>The goal in that team's own net.</summary>
        public Goal GoalOf(Team team) => UnityEngine.Object.FindObjectsOfType<Goal>().First(g => g.name == "Goal" + team);
    }
}
