// Builds scene 2 "Game": the player with its animals and camera, three street segments laid end to
// end along +z with their track and turn triggers and pickups, the car and balloon pools, the game's
// managers, and the HUD, pause and game-over canvases. Missing art is blank placeholders.
//
// World layout (the player starts at the origin heading +z, the camera 3 behind and 1.5 above it):
//   segments are 40 long, in leapfrog order scene1 (z -10..30), scene3 (30..70), scene2 (70..110);
//   each has a trigger tagged trackcollider over its whole length whose first child is its far end;
//   scene3 has a side street to the right and scene2 one to the left, 5 before the segment's end
//   (the street also runs on straight); the lane is x -1..1 (Scene1's limits).
//   Balloons appear 20 ahead of the player, barriers 28 ahead, cars 30 ahead (all from spawn points
//   that ride on the player), inside the cars' 45-unit and ahead of the balloons' 10-unit limits.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
// Inside GameScene the name Build means the Build() method, so the shared helpers go by B.
using B = Build;

static class GameScene
{
    const float SegmentLength = 40f;
    const float CornerZ = 35f;

    static readonly string[] AnimationKeys = { "Run", "Roll", "Jump", "Duck", "Flying", "Hit" };
    static readonly string[] ClipNames = { "run", "roll", "jump", "duck", "flying", "hit" };

    public static void Build()
    {
        // ---------- the player ----------
        var player = B.Obj("Player");
        var pc = player.AddComponent<playerController>();
        var swipe = player.AddComponent<SwipeGesture>();
        var body = player.AddComponent<BoxCollider>();
        body.center = new Vector3(0f, 0.2f, 0f);
        body.size = new Vector3(0.16f, 0.42f, 0.17f);
        player.AddComponent<Rigidbody>();

        // Named apart from the SoundController's Dog/Cat/Owl/Turtle sounds, which stay loaded.
        var dog = Animal("PlayerDog", player);
        var cat = Animal("PlayerCat", player);
        var owl = Animal("PlayerOwl", player);
        var turtle = Animal("PlayerTurtle", player);
        var cape = B.At(B.Obj("Cape", player, false), 0f, 0.25f, -0.1f);

        var cameraObj = B.At(B.Obj("Main Camera", player, true, "MainCamera"), 0f, 1.5f, -3f);
        cameraObj.AddComponent<Camera>();
        cameraObj.AddComponent<AudioSource>();
        var cameraController = cameraObj.AddComponent<CameraController>();
        cameraController.Player = player;
        cameraController.target = player.transform;

        // Spawn points ride on the player, so new balloons, cars and power-ups land ahead of it
        // whatever its heading.
        var balloonSpawn = B.At(B.Obj("BalloonInitialposition", player), 0f, 0f, 20f);
        var carSpawn = B.At(B.Obj("CarInitialposition", player), 0f, 0f, 5f);
        var powerUpSpawn = B.At(B.Obj("PowerUpInitialposition", player), 0f, 0.5f, 20f);

        pc.animal = new[] { player, dog, cat, owl, turtle };
        pc.AnimationNames = new AnimationName[AnimationKeys.Length];
        for (int i = 0; i < AnimationKeys.Length; i++)
            pc.AnimationNames[i] = new AnimationName { Key = AnimationKeys[i], Value = ClipNames[i] };
        pc.anim = dog.GetComponent<Animation>();
        pc.animSpeed = 1f;
        pc.Cape = cape;

        // ---------- the street ----------
        var environment = B.Obj("Environment");
        var scene1 = Segment("scene1", environment, -10f, "scene1front");
        var scene3 = Segment("scene3", environment, 30f, "scene3front");
        var scene2 = Segment("scene2", environment, 70f, "scene2front");

        var limits = scene1.AddComponent<Scene1>();
        limits.LeftLimit = B.At(B.Obj("LeftLimit", scene1), -1f, 0f, 0f);
        limits.RightLimit = B.At(B.Obj("RightLimit", scene1), 1f, 0f, 0f);

        // scene1: a friend, the manhole friends, a letter, two power-ups. The manhole sits 0.53 below
        // the street and rises by that much when a friend comes up.
        Friend("FriendBunny", scene1, -0.5f, 16f);
        var manhole = B.At(B.Obj("Manhole", scene1), 0.5f, -0.53f, 19f).AddComponent<sewerageFriendDisplay>();
        manhole.Swerage_Characters = new[]
        {
            Friend("ManholeFrog", manhole.gameObject, 0f, 0f, false),
            Friend("ManholeMole", manhole.gameObject, 0f, 0f, false),
            Friend("ManholeRat", manhole.gameObject, 0f, 0f, false),
        };
        var letter = Letter(scene1, -0.5f, 22f);
        var doubleBalloons1 = PowerUp("2X item", scene1, -0.5f, 26f);
        var booster1 = PowerUp("speedBooster", scene1, 0.5f, 34f);

        // scene3: the moving animals, a friend, power-ups, the jump start and spring, a letter,
        // and the side street to the right.
        var movingAnimals = B.At(B.Obj("MovingAnimals", scene3), 2f, 0f, 5f).AddComponent<MOving_Animals>();
        movingAnimals.movingCharacters = new[]
        {
            B.Obj("Rabbit", movingAnimals.gameObject, false),
            B.Obj("Squirrel", movingAnimals.gameObject, false),
            B.Obj("Hen", movingAnimals.gameObject, false),
            B.Obj("Penguin", movingAnimals.gameObject, false),
        };
        movingAnimals.iceEffect = B.Add<ParticleSystem>("IceEffect", movingAnimals.gameObject);
        var shield1 = PowerUp("immortal", scene3, 0f, 8f);
        Friend("FriendChick", scene3, 0.5f, 12f);
        var cape1 = PowerUp("Cape_powerup_icon", scene3, -0.5f, 16f);
        Box(B.At(B.Obj("Jumpstart", scene3), 0f, 0f, 20f), 3f, 3f, 2f, true);
        var spring = PowerUp("jumper_spring", scene3, 0f, 26f);
        Letter(scene3, -0.5f, 30f);
        var rightBlocker = Corner(scene3, 1f, "rightturnDetector", "rightTurnTrigger", "righttrackcollider", "scene3right", "rightTurnBlocker");

        // scene2: power-ups, a friend, a letter, and the left corner.
        var doubleBalloons2 = PowerUp("2X item", scene2, -0.5f, 8f);
        Friend("FriendPuppy", scene2, 0f, 12f);
        var shield2 = PowerUp("immortal", scene2, 0.5f, 16f);
        Letter(scene2, 0f, 20f);
        var cape2 = PowerUp("Cape_powerup_icon", scene2, -0.5f, 24f);
        var booster2 = PowerUp("speedBooster", scene2, 0.5f, 30f);
        var leftBlocker = Corner(scene2, -1f, "turnDetector", "leftTurnTrigger", "lefttrackcollider", "scene2left", "leftTurnBlocker");

        swipe.rightDisableTurn = rightBlocker;
        swipe.leftDisableTurn = leftBlocker;

        var envirnoment = B.Add<EnvirnomentController>("EnvirnomentController");
        envirnoment.ParentEnvirnoment = environment;
        envirnoment.scene1 = scene1;
        envirnoment.scene2 = scene2;
        envirnoment.scene3 = scene3;

        // ---------- traffic, balloons, power-ups ----------
        var carsController = B.Add<CarsController>("CarsController");
        var carParent = B.Obj("Cars", carsController.gameObject);
        carsController.carParent = carParent;
        carsController.CarInitialposition = carSpawn;
        carsController.cars = new GameObject[11];
        for (int i = 0; i < carsController.cars.Length; i++)
        {
            var car = B.Obj("Car" + i, carParent, false, "HitByCar");
            car.AddComponent<AudioSource>();
            car.AddComponent<destroyer>();
            Box(car, 0.6f, 0.5f, 1.2f, false);
            carsController.cars[i] = car;
        }

        var balloonController = B.Add<BalloonController>("BalloonController");
        balloonController.Initialposition = balloonSpawn;
        balloonController.balloonPool = new GameObject[15];
        for (int i = 0; i < balloonController.balloonPool.Length; i++)
        {
            var balloon = B.Obj("Balloon" + i, balloonController.gameObject, false, "balloon");
            balloon.AddComponent<balloonDestroyer>();
            Box(balloon, 0.3f, 0.5f, 0.3f, true);
            balloonController.balloonPool[i] = balloon;
        }
        balloonController.obstacles = new[] { BarrierPrefab() };

        var powerUps = B.Add<PowerUps>("PowerUps");
        powerUps.Power_Ups = new[] { doubleBalloons1, shield1, spring, cape1, booster1, doubleBalloons2, shield2, cape2, booster2 };
        powerUps.placeOfinstantiatingPowerUp = powerUpSpawn;

        // ---------- the game's managers ----------
        var scoreManager = B.Add<ScoreManager>("ScoreManager");
        var uiManager = B.Add<UImanager>("UImanager");
        B.Add<GameController>("GameController");
        var missions = B.Add<Missions>("Missions");
        var makeAWord = B.Add<MakeAWord>("MakeAWord");
        B.Add<XMLParsing>("XMLParsing");
        var rewardAdvert = B.Add<RewardAdvert>("RewardAdvert");
        B.Add<HideLoadingScreen>("HideLoadingScreen");

        // ---------- the canvas ----------
        var canvas = B.Obj("Canvas");

        var hud = B.Obj("HUD", canvas);
        B.Text("PauseBtn", hud, "Pause");
        scoreManager.balloonCountText = B.Text("BalloonCount", hud, "0");
        scoreManager.DistancePlayerRan = B.Text("Distance", hud, "0 m");
        makeAWord.MakeAword = B.Text("WordToMake", hud);
        var powerUpBar = B.Obj("PowerUpBar", hud, false);
        uiManager.MiddleRedBar = B.Add<Image>("MiddleRedBar", powerUpBar);

        var tutorials = B.Obj("Tutorials", canvas);
        uiManager.tutorials = new[]
        {
            B.Text("TutorialMove", tutorials, "Tilt or use the arrow keys to move", false).gameObject,
            B.Text("TutorialJump", tutorials, "Swipe up to jump", false).gameObject,
            B.Text("TutorialRoll", tutorials, "Swipe down to roll", false).gameObject,
            B.Text("TutorialTurn", tutorials, "Swipe left or right at a corner to turn", false).gameObject,
        };
        uiManager.countDown = B.Text("CountDownText", canvas);

        var pausePanel = B.Obj("PausePanel", canvas, false);
        B.Text("PausedTitle", pausePanel, "Paused");
        var missionsPanel = B.Obj("MissionsPanel", pausePanel);
        missions.friendsMission = B.Text("FriendsMission", missionsPanel);
        missions.friendsTick = B.Obj("FriendsTick", missions.friendsMission.gameObject, false);
        missions.balloonMission = B.Text("BalloonMission", missionsPanel);
        missions.balloonTick = B.Obj("BalloonTick", missions.balloonMission.gameObject, false);
        missions.DistanceMission = B.Text("DistanceMission", missionsPanel);
        missions.DistanceTick = B.Obj("DistanceTick", missions.DistanceMission.gameObject, false);
        B.Text("ResumeBtn", pausePanel, "Resume");
        B.Text("RestartBtn", pausePanel, "Restart");
        B.Text("HomeBtn", pausePanel, "Home");
        B.Text("RateUsBtn", pausePanel, "Rate us");

        // Inactive at start, so its three scripts run OnEnable when the run ends.
        var gameOverPanel = B.Obj("GameOverPanel", canvas, false);
        B.Text("GameOverTitle", gameOverPanel, "Game over");
        scoreManager.CurrentDistancePlayerRan = B.Text("CurrentDistance", gameOverPanel, "0 m");
        scoreManager.HighestDistancePlayerRan = B.Text("BestDistance", gameOverPanel, "0 m");
        scoreManager.TotalballoonsText = B.Text("TotalBalloons", gameOverPanel, "0");
        var nearBest = B.Text("NearHighscorePopup", gameOverPanel, "So close to your best! Watch a video to keep running", false).gameObject;
        var videoButton = B.Text("RewardedVideoBtn", gameOverPanel, "Continue: watch a video", false).gameObject;
        var mainMenuButton = B.Text("MainMenuBtn", gameOverPanel, "Main menu").gameObject;
        var replayButton = B.Text("ReplayBtn", gameOverPanel, "Replay").gameObject;
        gameOverPanel.AddComponent<DisplayNearHighscore>().popup = nearBest;
        gameOverPanel.AddComponent<ShowAdvert>();
        B.Set(gameOverPanel.AddComponent<RewardedVideoHandler>(), "_button", videoButton);

        // The 3D scene behind the game-over panel, with the selected animal knocked out.
        var gameOverScene = B.Obj("GameOverScene", null, false);
        B.At(B.Obj("GameOverCamera", gameOverScene), 0f, 1f, -2f).AddComponent<Camera>();
        uiManager.defeated_Animals = new[]
        {
            B.Obj("DefeatedDog", gameOverScene, false),
            B.Obj("DefeatedCat", gameOverScene, false),
            B.Obj("DefeatedOwl", gameOverScene, false),
            B.Obj("DefeatedTurtle", gameOverScene, false),
        };

        uiManager.home = hud;
        uiManager.pause = pausePanel;
        uiManager.gameover = gameOverPanel;
        uiManager.gameover_scene = gameOverScene;
        uiManager.maincamera = cameraObj;
        uiManager.vacummShader = B.Obj("VacuumShader");
        uiManager.PowerUpBar = powerUpBar;
        uiManager.MainMenuBtn = mainMenuButton;
        uiManager.ReplayBtn = replayButton;

        pc.gameOverScreen = gameOverPanel;
        makeAWord.characterOfWord = letter;

        // As the inspector's listeners would: a finished video continues the run.
        rewardAdvert.IsUseHeyzap = false;
        rewardAdvert.OnComplete = new UnityEvent();
        rewardAdvert.OnComplete.AddListener(pc.Continue);
        rewardAdvert.OnComplete.AddListener(uiManager.Continue);
        rewardAdvert.OnNotReady = new UnityEvent();
        rewardAdvert.OnNotReady.AddListener(() => Debug.Log("No video ready"));

        // ---------- scenery merged by MeshCombiner.Merge ----------
        var props = B.At(B.Obj("StreetProps"), 3f, 0f, 20f);
        props.AddComponent<MeshCombiner>();
        Prop("Bench", props, 0f);
        Prop("Lamp", props, 2f);
        Prop("Bin", props, 4f);
    }

    // A selectable animal model, inactive until playerController.Start shows the chosen one.
    static GameObject Animal(string name, GameObject player)
    {
        var go = B.Obj(name, player, false);
        B.Clips(go, 1f, ClipNames);
        return go;
    }

    // A street segment: a trigger tagged trackcollider over its length whose first child is the
    // segment's far end, where the next segment is put.
    static GameObject Segment(string name, GameObject parent, float z, string frontName)
    {
        var segment = B.At(B.Obj(name, parent), 0f, 0f, z);
        var track = B.At(B.Obj(name + "trigger", segment, true, "trackcollider"), 0f, 0f, SegmentLength / 2f);
        Box(track, 4f, 3f, SegmentLength, true);
        B.At(B.Obj(frontName, track), 0f, 0f, SegmentLength / 2f);
        return segment;
    }

    // A side street crossing at segment z 35 (side -1 left, +1 right); the street also runs on
    // straight. The detector is on the lane just before the crossing. The turn trigger lies just
    // outside the lane (|x| 1.2 to 4.2) over the 0.5 s turn arc (about 1.6 sideways), so only a
    // player who turns meets it, while turning: playerController's lane clamp then gets the turned
    // segment's limits before its heading settles. Its first child, the corner, is on the lane at
    // the crossing, where EnvirnomentController puts the turned segment. The blocker closes the side
    // street's mouth until a swipe opens it; leaving disableTurn (over the crossing) closes it.
    static GameObject Corner(GameObject segment, float side, string detector, string trigger, string tag, string corner, string blocker)
    {
        const float z = CornerZ;
        Box(B.At(B.Obj(detector, segment), 0f, 0f, z - 1f), 4f, 3f, 4f, true);
        var turn = Box(B.At(B.Obj(trigger, segment, true, tag), side * 2.7f, 0f, z), 3f, 3f, 6f, true);
        B.At(B.Obj(corner, turn), -side * 2.7f, 0f, 0f);
        var wall = Box(B.At(B.Obj(blocker, segment), side * 1.5f, 0f, z), 0.5f, 2f, 2f, false);
        Box(B.At(B.Obj("disableTurn", segment), 0f, 0f, z), 8f, 3f, 6f, true);
        return wall;
    }

    static GameObject Box(GameObject go, float x, float y, float z, bool trigger)
    {
        var box = trigger ? B.Trigger(go) : go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        return go;
    }

    // A power-up on a segment, inactive until PowerUps shows it; hidden once passed.
    static GameObject PowerUp(string name, GameObject segment, float x, float z)
    {
        var go = B.At(B.Obj(name, segment, false), x, 0.5f, z);
        go.AddComponent<deactivatingPowerUps>();
        Box(go, 0.5f, 0.5f, 0.5f, true);
        return go;
    }

    static GameObject Friend(string name, GameObject parent, float x, float z, bool active = true)
    {
        var go = B.At(B.Obj(name, parent, active, "FriendCollected"), x, 0.3f, z);
        Box(go, 0.4f, 0.6f, 0.4f, true);
        return go;
    }

    // A letter pickup: picking up CharaterToCollect hides its grandparent, the whole pickup.
    static GameObject Letter(GameObject segment, float x, float z)
    {
        var pickup = B.At(B.Obj("LetterPickup", segment), x, 0f, z);
        var holder = B.At(B.Obj("Letter", pickup), 0f, 0.4f, 0f);
        var letter = B.Obj("CharaterToCollect", holder);
        Box(letter, 0.4f, 0.4f, 0.4f, true);
        return letter;
    }

    // The barrier prefab BalloonController places with every fifth balloon: its accident
    // colliders are armed once it is within 12 units of the camera.
    static GameObject BarrierPrefab()
    {
        var barrier = B.Obj("Barrier", null, true, "Barrier");
        var destroyer = barrier.AddComponent<balloonDestroyer>();
        destroyer.AccidentColliderOnbarrierLeft = Box(B.At(B.Obj("AccidentColliderLeft", barrier, false, "Barrier"), -0.5f, 0f, 0f), 0.8f, 0.6f, 0.3f, false);
        destroyer.AccidentColliderOnbarrierRight = Box(B.At(B.Obj("AccidentColliderRight", barrier, false, "Barrier"), 0.5f, 0f, 0f), 0.8f, 0.6f, 0.3f, false);
        return Host.MakeAsset(barrier);
    }

    // A child of the merge group holding a small quad.
    static void Prop(string name, GameObject group, float z)
    {
        var filter = B.At(B.Obj(name, group), 0f, 0f, z).AddComponent<MeshFilter>();
        filter.sharedMesh = new Mesh
        {
            name = name,
            vertices = new[] { new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(0f, 1f, 0f), new Vector3(1f, 1f, 0f) },
        };
    }
}
