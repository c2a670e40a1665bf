// Builders of scene 0 "Splash" and scene 1 "Home": the objects their jobs touch, with the fields the
// scripts read set as the inspector would. Missing art is blank: empty objects and 1 s clips.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each method builds one scene from scratch through the Build helpers and sets the scripts' public
/// fields directly. Home creates its own Missions component rather than reusing anything made by
/// Splash.
/// </summary>
static class HomeScenes
{
    // LoadingScreen, SoundController and AdsHandler keep their roots (and so their children) across loads.
    public static void Splash()
    {
        var loading = Build.Add<LoadingScreen>("LoadingScreen");
        // The panel starts hidden and sits under the LoadingScreen object, so it stays with that
        // root.
        loading.loadingPanel = Build.Obj("LoadingPanel", loading.gameObject, false);
        Build.Text("LoadingText", loading.loadingPanel, "Loading...");

        var sound = Build.Add<SoundController>("SoundController");
        // Each sound is a child object of SoundController holding an AudioSource, so all thirteen
        // stay with its root.
        GameObject S(string name) => Build.Sound(name, sound.gameObject);
        sound.btnSound = S("btnSound");
        sound.GiftSound = S("GiftSound");
        sound.BalloonSound = S("BalloonSound");
        sound.PowerUpSound = S("PowerUpSound");
        sound.CountDown = S("CountDown");
        sound.HighJump = S("HighJump");
        sound.CarHorn = S("CarHorn");
        sound.Cat = S("Cat");
        sound.Dog = S("Dog");
        sound.Turtle = S("Turtle");
        sound.Owl = S("Owl");
        sound.GameOver = S("GameOver");
        sound.Superman = S("Superman");

        Build.Add<AdsHandler>("AdsHandler");
        Build.Add<AutoSceneSwitch>("AutoSceneSwitch");
        Build.Add<SleepMode>("SleepMode");
    }

    public static void Home()
    {
        var m = Build.Add<HomeSceneManager>("HomeSceneManager");
        // Both cameras carry the MainCamera tag, but only the home camera starts active; the
        // selection camera starts inactive.
        m.HomeScreenCamera = Build.Obj("HomeScreenCamera", null, true, "MainCamera");
        m.HomeScreenCamera.AddComponent<Camera>();
        m.PlayerSelectionCamera = Build.Obj("PlayerSelectionCamera", null, false, "MainCamera");
        m.PlayerSelectionCamera.AddComponent<Camera>();

        var canvas = Build.Obj("Canvas");
        // Each panel starts hidden under the canvas, with a CloseButton child.
        GameObject Panel(string name)
        {
            var panel = Build.Obj(name, canvas, false);
            Build.Obj("CloseButton", panel);
            return panel;
        }

        // The main menu: best distance, balloon total, word of the day and its countdown.
        var main = m.MainPanel = Build.Obj("MainPanel", canvas);
        m.HighScoreTextMainPanel = Build.Text("HighScoreTextMainPanel", main, "0");
        m.TotalBalloonTextMainPanel = Build.Text("TotalBalloonTextMainPanel", main, "0");
        m.MainPanelWordToMake = Build.Text("MainPanelWordToMake", main);
        m.MakeAWordtimer = Build.Text("MakeAWordtimer", main, "23 : 59 : 60");
        // These buttons are bare objects without Button components; Program.Click calls their
        // handlers directly.
        foreach (string b in new[] { "PlayButton", "CharactersButton", "SettingsButton", "MissionsButton", "ChallengesButton", "TopRunButton", "ShopButton" })
            Build.Obj(b, main);
        m.RemoveAdsBtn = Build.Obj("RemoveAdsBtn", main);

        // Sound: the button shown is the one that flips the state (volume starts at 1). Tutorial: Start shows one.
        m.settingsPanel = Panel("settingsPanel");
        m.soundbtnon = Build.Obj("soundbtnon", m.settingsPanel);
        m.soundbtnoff = Build.Obj("soundbtnoff", m.settingsPanel, false);
        m.tutorialbtnon = Build.Obj("tutorialbtnon", m.settingsPanel, false);
        m.tutorialbtnoff = Build.Obj("tutorialbtnoff", m.settingsPanel, false);

        // Missions sits on its own root, and its three tick objects start hidden as siblings of
        // their texts.
        var missions = Build.Add<Missions>("Missions");
        m.missionPanel = Panel("missionPanel");
        m.Missiontimer = Build.Text("Missiontimer", m.missionPanel);
        missions.friendsMission = Build.Text("friendsMission", m.missionPanel);
        missions.friendsTick = Build.Obj("friendsTick", m.missionPanel, false);
        missions.balloonMission = Build.Text("balloonMission", m.missionPanel);
        missions.balloonTick = Build.Obj("balloonTick", m.missionPanel, false);
        missions.DistanceMission = Build.Text("DistanceMission", m.missionPanel);
        missions.DistanceTick = Build.Obj("DistanceTick", m.missionPanel, false);

        m.ChallengePanel = Panel("ChallengePanel");
        m.topRunpanel = Panel("topRunpanel");
        m.shopPanel = Panel("shopPanel");

        // Character selection: the panel's labels and buttons, the models under characters.
        var select = m.PlayerSelectionPanel = m.playerSelectionScreen = Build.Obj("PlayerSelectionPanel", canvas, false);
        m.CharacterName = Build.Text("CharacterName", select, "Dog");
        m.PlayerSelectionScreenBalloonCount = Build.Text("PlayerSelectionScreenBalloonCount", select, "0");
        Build.Obj("LeftButton", select);
        Build.Obj("RightButton", select);
        var chooser = Build.Add<playerSelection>("PlayerSelection");
        chooser.SelectButton = Build.Obj("SelectButton", select);
        // At start SelectButton is shown and buyButton is hidden, with its price text inside it.
        chooser.buyButton = Build.Obj("buyButton", select, false);
        chooser.BuybtnAmt = Build.Text("BuybtnAmt", chooser.buyButton);
        Build.Obj("BackButton", select);
        // One hidden root serves as both m.characters and chooser.characterParent.
        m.characters = chooser.characterParent = Build.Obj("characters", null, false);
        // saveName is the type plus "Bought", so "Cat" gives "CatBought". Each model starts hidden
        // under characters.
        AnimalSelect Animal(string type, int price) => new AnimalSelect
        {
            name = type, type = type, price = price, saveName = type + "Bought",
            character = Build.Obj(type, m.characters, false),
        };
        // Dog costs 0, and the others cost 100, 250 and 500.
        chooser.animalList = new[] { Animal("Dog", 0), Animal("Cat", 100), Animal("Owl", 250), Animal("Turtle", 500) };
        // animals runs parallel to animalList: animals[i] is animalList[i].character, in the same
        // order.
        chooser.animals = System.Array.ConvertAll(chooser.animalList, a => a.character);

        // The mission gift: OpenGift vibrates the closed one; its animation event (ShowOpendPressent.Show) opens it.
        m.RewardsPanel = Build.Obj("RewardsPanel", canvas, false);
        m.closedGift = Build.Obj("closedGift", m.RewardsPanel);
        m.closedGift.AddComponent<Animator>();
        var present = m.closedGift.AddComponent<ShowOpendPressent>();
        present.OnShow = new UnityEvent();
        // StartCoroutine with a string finds the coroutine method by name on HomeSceneManager's
        // type at run time.
        present.OnShow.AddListener(() => m.StartCoroutine("closeRewardsMenu"));
        m.OpenedGift = Build.Obj("OpenedGift", m.RewardsPanel, false);
        m.MissionReward = Build.Text("MissionReward", m.OpenedGift);

        // The pop-up starts hidden and has its own ShopButton and CloseButton.
        m.pop_up = Build.Obj("pop_up", canvas, false);
        Build.Text("Message", m.pop_up, "Not enough balloons!");
        Build.Obj("ShopButton", m.pop_up);
        Build.Obj("CloseButton", m.pop_up);
        m.skip_btn = Build.Obj("skip_btn", canvas, false);

        // The home street: the selected animal walks toward the friend (z 0 to about -2.5), then they talk.
        var display = Build.Add<MainScreenPlayersDisplay>("HomePlayer");
        // Add returns the component, so its gameObject is the HomePlayer root, placed at (1.25,
        // -0.075, 0).
        Build.At(display.gameObject, 1.25f, -0.075f, 0f);
        // The four lowercase names become child models, and only "dog" starts active. Clips gives
        // each one 1 s Walk, Wait and Give clips and returns the Animation, whose gameObject is
        // stored.
        display.MainScreenAnimals = System.Array.ConvertAll(new[] { "dog", "cat", "owl", "turtle" },
            n => Build.Clips(Build.Obj(n, display.gameObject, n == "dog"), 1f, "Walk", "Wait", "Give").gameObject);
        // The friend is a separate root placed 2 units behind the player's root along z.
        display.FriendToCollectBalloon = Build.At(Build.Obj("FriendToCollectBalloon"), 1.35f, -0.062f, -2f);
        Build.Clips(display.FriendToCollectBalloon, 1f, "Idle", "Talk", "Failure");
        // The bubbles and the white flash are hidden canvas objects.
        display.DialogueBubble = Build.Obj("DialogueBubble", canvas, false);
        display.DialogueBubbleText = Build.Text("DialogueBubbleText", display.DialogueBubble, "Can I have a balloon?");
        display.PlayerDialogueBubble = Build.Obj("PlayerDialogueBubble", canvas, false);
        display.PlayerDialogueBubbleText = Build.Text("PlayerDialogueBubbleText", display.PlayerDialogueBubble, "Hello friend!");
        display.whiteFlah = Build.Obj("WhiteFlash", canvas, false);

        Build.Add<Timer>("Timer");
        Build.Add<AddBalloons>("AddBalloons");
        Build.Add<HideLoadingScreen>("HideLoadingScreen");
    }
}
