// The rules, branches and error paths the jobs rest on, driven through the example's commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Covers the rules behind the scene tests: shop refusals and carousel wrap, mission counting, when
/// a crash ends a run, and barrier placement. It also covers rewarded and interstitial ad outcomes,
/// the word clock across pauses and day changes, turn headings and lane limits, objects kept across
/// scene loads, and tutorial slow motion. Facts build on Game, which writes PlayerPrefs between
/// Play.Fresh and the Home load. CrashAt6m reaches game over at a fixed distance with a chosen best
/// and ad readiness. Advertisement.Ready and Result are set directly to pick the ad branch.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so T and Yaw throw in that
    /// case.
    /// </summary>
    static Transform T(string name) { return Play.Find(name).transform; }
    /// <summary>
    /// Unlike localEulerAngles, eulerAngles is the world heading, so it includes any parent's
    /// rotation.
    /// </summary>
    static float Yaw(string name) { return T(name).eulerAngles.y; }
    /// <summary>
    /// GetComponentsInChildren without an argument skips inactive objects, so Live counts only
    /// active instances under the roots.
    /// </summary>
    static int Live<C>() where C : Component { return Host.Roots().Sum(r => r.GetComponentsInChildren<C>().Length); }
    static int Barriers() { return Host.Roots().Count(r => r.tag == "Barrier" && r.activeSelf); }
    static void Power(int i) { Play.Get<PowerUps>("PowerUps").Power_Ups[i].SetActive(true); }

    // A fresh game, with saved settings made before the Game scene loads.
    static void Game(Action prefs = null)
    {
        Play.Fresh();
        prefs?.Invoke();
        Play.Do("wait 0.1", "click HomeSceneManager.JumpToGame", "wait 0.1");
    }

    /// <summary>
    /// Stops at the first 0.05 s step at or past z, so it can overshoot by one step's travel.
    /// </summary>
    static void RunTo(float z) { while (T("Player").position.z < z) Play.Do("wait 0.05"); }

    // A run that hits a car 0.6 s after it starts: the game-over panel shows at 6 m.
    static string CrashAt6m(int best, bool adReady)
    {
        // PlayTutorial "true" keeps the tutorial slow motion off, as TutorialSlowMotion shows. Ad
        // readiness is set after Game loads and before the crash.
        Game(() => { PlayerPrefs.SetInt("highestDistance", best); PlayerPrefs.SetString("PlayTutorial", "true"); });
        Advertisement.Ready = adReady;
        return Play.Do("wait 2", "enter scene1trigger", "wait 0.5", "crash HitByCar", "wait 1");
    }

    [Fact]
    public void Shop_TooFewBalloonsOpensThePopupAndSpendsNothing_CarouselWrapsAtBothEnds()
    {
        Play.Fresh();
        Play.Do("wait 0.1");
        PlayerPrefs.SetInt("TotalBalloons", 99);
        // Cat costs 100, so 99 balloons opens the pop-up, spends nothing and leaves CatBought at 0
        // with the buy button still shown.
        Play.Do("click HomeSceneManager.PlayerSelectionButton", "click playerSelection.onRightClick", "click playerSelection.PurchaseCharacter");
        Assert.NotNull(Play.Find("pop_up"));
        Assert.Equal(99, PlayerPrefs.GetInt("TotalBalloons"));
        Assert.Equal(0, PlayerPrefs.GetInt("CatBought"));
        Assert.NotNull(Play.Find("buyButton"));
        Assert.Null(Play.Find("SelectButton"));

        // Two left steps from Cat pass Dog and wrap to Turtle at 500. One right step from Turtle
        // wraps back to Dog, which shows SelectButton.
        Play.Do("click HomeSceneManager.ClosePop_up", "click playerSelection.onLeftClick", "click playerSelection.onLeftClick");
        Assert.Equal("Turtle", Play.Text("CharacterName"));
        Assert.Equal("500", Play.Text("BuybtnAmt"));
        Play.Do("click playerSelection.onRightClick");
        Assert.Equal("Dog", Play.Text("CharacterName"));
        Assert.NotNull(Play.Find("SelectButton"));
        Assert.Null(Play.Find("buyButton"));
    }

    // A saved target of 2: the first pickup counts, the second completes.
    [Fact]
    public void Missions_TheTargetCountCompletes_TickShowsAtHome_TwoOfThreeKeepTheRewardsClosed()
    {
        Game(() => PlayerPrefs.SetInt("FriendsToMake", 2));
        // The first friend of two leaves FriendsCollected unset rather than "false"; the second
        // writes "true".
        Play.Do("enter FriendBunny");
        Assert.False(PlayerPrefs.HasKey("FriendsCollected"));
        Play.Do("enter FriendChick");
        Assert.Equal("true", PlayerPrefs.GetString("FriendsCollected"));

        PlayerPrefs.SetString("balloonsCollected", "true");
        // With friends and balloons done but no distance, both ticks show, yet the rewards panel
        // stays closed.
        Play.Do("click UImanager.Home", "wait 0.1", "click HomeSceneManager.missions");
        Assert.NotNull(Play.Find("friendsTick"));
        Assert.NotNull(Play.Find("balloonTick"));
        Assert.Null(Play.Find("DistanceTick"));
        Assert.Null(Play.Find("RewardsPanel"));
    }

    [Fact]
    public void Crash_NothingBeforeTheRunOrWhileShieldedOrBoosting_ElseTheRunEnds()
    {
        Game();
        // This crash comes well before the two-second start, so no game over follows, and by 2 s
        // later the distance has begun counting.
        Play.Do("enter scene1trigger", "wait 0.5", "crash HitByCar", "wait 2");
        Assert.Null(Play.Find("GameOverPanel"));
        Assert.NotEqual("0 m", Play.Text("Distance"));

        foreach (var (index, name) in new[] { (1, "immortal"), (4, "speedBooster") })
        {
            // While the shield or the booster is active, a crash neither ends the run nor stops
            // the distance changing over the next 0.5 s. Leaving the pickup and waiting 9 s lets
            // the effect lapse.
            Power(index);
            Play.Do("enter " + name, "enter scene3trigger", "crash HitByCar", "wait 1");
            string distance = Play.Text("Distance");
            Play.Do("wait 0.5");
            Assert.Null(Play.Find("GameOverPanel"));
            Assert.NotEqual(distance, Play.Text("Distance"));
            Play.Do("exit " + name, "wait 9");
        }
        Play.Do("enter scene2trigger", "crash HitByCar", "wait 1");
        Assert.NotNull(Play.Find("GameOverPanel"));
    }

    [Fact]
    public void Obstacles_EveryFifthBalloonBringsABarrierThatEndsTheRun_NoneWhileFlying()
    {
        Game();
        // scene3trigger and then scene1trigger add no barrier. scene2trigger adds one as an active
        // root, 8 units further along z and 0.051 higher than one pooled balloon, turned about 180
        // degrees.
        Play.Do("wait 2", "enter scene3trigger", "wait 2.2", "enter scene1trigger");
        Assert.Equal(0, Barriers());
        Play.Do("enter scene2trigger");
        var barrier = Host.Roots().Single(r => r.tag == "Barrier").transform;
        Assert.Contains(Play.Get<BalloonController>("BalloonController").balloonPool,
            b => (b.transform.position + new Vector3(0f, 0.051f, 8f) - barrier.position).magnitude < 0.001f);
        Assert.InRange(barrier.eulerAngles.y, 179f, 181f);
        Play.Do("crash Barrier", "wait 1");
        Assert.NotNull(Play.Find("GameOverPanel"));

        Game();
        Power(3);
        // With the cape on, the same triggers place no barrier. Once it has lapsed, the next round
        // of triggers places one.
        Play.Do("wait 2", "enter Cape_powerup_icon", "enter scene3trigger", "wait 2.2", "enter scene2trigger", "wait 2.2");
        Assert.NotNull(Play.Find("Cape"));
        Assert.Equal(0, Barriers());
        Play.Do("wait 5", "enter scene1trigger", "enter scene3trigger", "wait 2.2");
        Assert.Equal(1, Barriers());
    }

    [Fact]
    public void RewardedVideo_NotReadySkippedOrFailedKeepTheGameOver_HeyzapContinuesOrIsNotReady()
    {
        CrashAt6m(10, false);
        // With no ad ready, the click prints "No video ready" and the game over stays.
        Assert.Contains("No video ready", Play.Do("click RewardAdvert.ShowRewardedAd"));
        Assert.NotNull(Play.Find("GameOverPanel"));

        Advertisement.Ready = true;
        // A skipped or a failed video also keeps the game over.
        foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.Result = result;
            Play.Do("click RewardAdvert.ShowRewardedAd", "wait 0.5");
            Assert.NotNull(Play.Find("GameOverPanel"));
        }

        // With IsUseHeyzap set, HeyzapHandler's Available flag picks between the same message and
        // a continue with the cape and a counting distance.
        Play.Get<RewardAdvert>("RewardAdvert").IsUseHeyzap = true;
        var heyzap = new GameObject("Heyzap").AddComponent<HeyzapHandler>();
        heyzap.Available = false;
        Assert.Contains("No video ready", Play.Do("click RewardAdvert.ShowRewardedAd", "wait 0.5"));
        Assert.NotNull(Play.Find("GameOverPanel"));

        heyzap.Available = true;
        Play.Do("click RewardAdvert.ShowRewardedAd", "wait 0.1");
        Assert.Null(Play.Find("GameOverPanel"));
        Assert.NotNull(Play.Find("Cape"));
        string distance = Play.Text("Distance");
        Play.Do("wait 2.5");
        Assert.NotEqual(distance, Play.Text("Distance"));
    }

    // 6 m against a best of 10 is near it; a best of 20 is too far, one of 5 is beaten.
    [Fact]
    public void GameOverPanel_VideoButtonAndNearBestPopupOnlyWithAnAd_InterstitialLogsNoneReady()
    {
        // With no ad ready, the panel shows neither the video button nor the near-best pop-up, and
        // the interstitial logs its load and that none was ready.
        string log = CrashAt6m(10, false);
        Assert.NotNull(Play.Find("GameOverPanel"));
        Assert.Null(Play.Find("RewardedVideoBtn"));
        Assert.Null(Play.Find("NearHighscorePopup"));
        Assert.Contains("ShowAdvert - LoadAd", log);
        Assert.Contains("AdsHandler - no ad ready", log);

        CrashAt6m(10, true);
        Assert.NotNull(Play.Find("RewardedVideoBtn"));
        Assert.NotNull(Play.Find("NearHighscorePopup"));
        foreach (int best in new[] { 20, 5 })
        {
            CrashAt6m(best, true);
            Assert.NotNull(Play.Find("RewardedVideoBtn"));
            Assert.Null(Play.Find("NearHighscorePopup"));
        }
    }

    // Resumes 1.1 s before reading, so the countdown has ticked once since.
    [Fact]
    public void WordClock_ResumeTheNextDayUnderAMinuteAFullDayOrTwoDaysOn_MinutesBorrowBelowZero()
    {
        // A clock at 1:00:02 reads 1 : 0 : 1 after one tick; the fields are not zero-padded.
        Play.Fresh();
        PlayerPrefs.SetInt("HrsInWord", 1);
        PlayerPrefs.SetInt("MinInWord", 0);
        PlayerPrefs.SetInt("SecInWord", 2);
        Play.Do("wait 1.1", "pause");
        Assert.Equal("1 : 0 : 1", Play.Text("MakeAWordtimer"));
        // Moving the saved pause time back 150 s makes the resume treat 150 s as having passed.
        PlayerPrefs.SetInt("currentTimeforWord", PlayerPrefs.GetInt("currentTimeforWord") - 150);
        Play.Do("unpause", "wait 1.1"); // 1:-2:-29, which is 0:57:31, then a second less
        Assert.Contains(Play.Text("MakeAWordtimer"), new[] { "0 : 57 : 30", "0 : 57 : 29" });

        Play.Fresh();
        Play.Do("wait 2.1", "pause"); // 23:59:58
        PlayerPrefs.SetInt("CurrentDayForWord", DateTime.Now.AddDays(-1).DayOfYear);
        PlayerPrefs.SetInt("currentTimeforWord", PlayerPrefs.GetInt("currentTimeforWord") + 150);
        Play.Do("unpause", "wait 1.1"); // the pause day ends 23:57:30 (±1 s) before now
        // A pause dated yesterday leaves 0 h, 2 min and 27 or 28 s. The shown seconds are one
        // below the saved ones.
        int sec = PlayerPrefs.GetInt("SecInWord");
        Assert.InRange(sec, 27, 28);
        Assert.Equal(2, PlayerPrefs.GetInt("MinInWord"));
        Assert.Equal(0, PlayerPrefs.GetInt("HrsInWord"));
        Assert.Equal("0 : 2 : " + (sec - 1), Play.Text("MakeAWordtimer"));

        Play.Do("pause");
        int paused = PlayerPrefs.GetInt("SecInWord");
        // A same-day pause of 20 s takes 20 or 21 s off the seconds and leaves minutes and hours
        // as they were.
        PlayerPrefs.SetInt("currentTimeforWord", PlayerPrefs.GetInt("currentTimeforWord") - 20);
        Play.Do("unpause", "wait 1.1");
        sec = PlayerPrefs.GetInt("SecInWord");
        Assert.InRange(sec, paused - 21, paused - 20);
        Assert.Equal(2, PlayerPrefs.GetInt("MinInWord"));
        Assert.Equal(0, PlayerPrefs.GetInt("HrsInWord"));
        Assert.Equal("0 : 2 : " + (sec - 1), Play.Text("MakeAWordtimer"));

        Play.Do("pause");
        // Dated yesterday but saved 10 s earlier, the pause counts as more than a day, so the
        // saved clock restarts at 23, 59 and 60, shown as 23 : 59 : 59 after a tick. Game then
        // loads the next word, Dog.
        PlayerPrefs.SetInt("CurrentDayForWord", DateTime.Now.AddDays(-1).DayOfYear);
        PlayerPrefs.SetInt("currentTimeforWord", PlayerPrefs.GetInt("currentTimeforWord") - 10);
        Play.Do("unpause");
        Assert.Equal(60, PlayerPrefs.GetInt("SecInWord"));
        Assert.Equal(59, PlayerPrefs.GetInt("MinInWord"));
        Assert.Equal(23, PlayerPrefs.GetInt("HrsInWord"));
        Play.Do("wait 1.1");
        Assert.Equal("23 : 59 : 59", Play.Text("MakeAWordtimer"));
        Play.Do("click HomeSceneManager.JumpToGame", "wait 0.1");
        Assert.Equal("Dog", PlayerPrefs.GetString("WordOfTheDay"));

        Play.Do("wait 2", "pause");
        PlayerPrefs.SetInt("CurrentDayForWord", DateTime.Now.DayOfYear - 2);
        PlayerPrefs.SetInt("currentTimeforWord", PlayerPrefs.GetInt("currentTimeforWord") + 150);
        Play.Do("unpause");
        Assert.Equal(60, PlayerPrefs.GetInt("SecInWord"));
        Assert.Equal(59, PlayerPrefs.GetInt("MinInWord"));
        Assert.Equal(23, PlayerPrefs.GetInt("HrsInWord"));

        Play.Do("wait 2", "pause"); // paused late on the day after today's date, last year
        // A saved day after today, with the last second of a day as its time, resets the clock the
        // same way.
        PlayerPrefs.SetInt("CurrentDayForWord", DateTime.Now.DayOfYear + 1);
        PlayerPrefs.SetInt("currentTimeforWord", 86399);
        Play.Do("unpause");
        Assert.Equal(60, PlayerPrefs.GetInt("SecInWord"));
        Assert.Equal(59, PlayerPrefs.GetInt("MinInWord"));
        Assert.Equal(23, PlayerPrefs.GetInt("HrsInWord"));
    }

    [Fact]
    public void Turns_HeadingBandsLaneLimitsAndPlacement_OnceADetector_BlockersCloseOnLeaving()
    {
        Game(() => PlayerPrefs.SetString("PlayTutorial", "true"));
        // PlayTutorial "true" keeps the turn at full speed; this left turn is taken at z 102.5.
        RunTo(102.5f);
        Play.Do("enter turnDetector", "hold LeftArrow", "wait 0.2", "enter lefttrackcollider", "wait 1");
        var player = T("Player");
        // After the left turn, the player and scene1 both face about 270 and the lanes run along
        // z. Holding left stops at LeftLimit's z, and holding right stops at RightLimit's z.
        Assert.InRange(Yaw("Player"), 269f, 271f);
        Assert.InRange(Yaw("scene1"), 269f, 271f);
        Assert.Equal(T("LeftLimit").position.z, player.position.z, 3);
        var corner = T("scene2left").position;
        // The active balloon and the active car are placed at the scene2left corner, within -0.7
        // to 0.8 of its z and at a lower x than the player.
        var placed = new[] { Play.Find("BalloonController"), Play.Find("Cars") }
            .Select(p => p.transform.Cast<Transform>().Single(c => c.gameObject.activeSelf).position);
        Assert.All(placed, p => { Assert.InRange(p.z, corner.z - 0.7f, corner.z + 0.8f); Assert.True(p.x < player.position.x); });

        Play.Do("release LeftArrow", "hold RightArrow", "wait 1", "release RightArrow");
        Assert.Equal(T("RightLimit").position.z, player.position.z, 3);
        // Leaving and re-entering turnDetector allows another left turn, to about 180.
        Play.Do("exit turnDetector", "enter turnDetector", "hold LeftArrow", "wait 1", "release LeftArrow");
        Assert.InRange(Yaw("Player"), 179f, 181f);
        T("scene1").localEulerAngles = new Vector3(0f, 359.6f, 0f); // 0, as rounding may leave it
        Play.Do("wait 0.02");
        // One frame after scene1 is set near 0, Scene1.left takes LeftLimit's x, so the lane
        // limits follow the segment's heading.
        Assert.Equal(T("LeftLimit").position.x, Play.Get<Scene1>("scene1").left, 3);

        Game(() => PlayerPrefs.SetString("PlayTutorial", "true"));
        RunTo(62.5f);
        // At z 62.5, a right swipe turns both the player and scene1 to about 90. A left swipe
        // inside turnDetector then leaves both blockers as triggers until disableTurn is left.
        Play.Do("enter rightturnDetector", "swipe right", "wait 0.1", "enter righttrackcollider", "wait 1");
        Assert.InRange(Yaw("Player"), 89f, 91f);
        Assert.InRange(Yaw("scene1"), 89f, 91f);
        Play.Do("enter turnDetector", "swipe left", "wait 0.1");
        Assert.True(Play.Get<BoxCollider>("rightTurnBlocker").isTrigger);
        Assert.True(Play.Get<BoxCollider>("leftTurnBlocker").isTrigger);
        Play.Do("exit disableTurn");
        Assert.False(Play.Get<BoxCollider>("rightTurnBlocker").isTrigger);
        Assert.False(Play.Get<BoxCollider>("leftTurnBlocker").isTrigger);
    }

    [Fact]
    public void SceneLoads_KeepOneLoadingScreenSoundControllerAndTimer_AndHideThePanel()
    {
        Play.Fresh();
        Play.Do("wait 0.1");
        // Each of the four loads shows the loading panel at once and hides it afterwards. The
        // counts of one show that LoadingScreen, SoundController and Timer are not doubled by
        // reloading.
        foreach (var (click, scene) in new[] { ("HomeSceneManager.JumpToGame", "Game"), ("UImanager.Home", "Home"),
                     ("HomeSceneManager.JumpToGame", "Game"), ("UImanager.Retart", "Game") })
        {
            Play.Do("click " + click);
            Assert.True(LoadingScreen.Instance.loadingPanel.activeSelf);
            Play.Do("wait 0.1");
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.Equal(1, Live<LoadingScreen>());
            Assert.Equal(1, Live<SoundController>());
            Assert.Equal(1, Live<Timer>());
            Assert.False(LoadingScreen.Instance.loadingPanel.activeSelf);
        }
    }

    [Fact]
    public void TutorialSlowMotion_OnlyOnATutorialRun_OnceASession()
    {
        Game();
        // A fresh save's first run slows to 0.1 at the turn detector. A Retart in the same session
        // does not slow, and neither does a save with PlayTutorial "true".
        Play.Do("wait 2.5", "enter turnDetector", "wait 0.1");
        Assert.Equal(0.1f, Time.timeScale);
        Assert.NotNull(Play.Find("TutorialTurn"));
        Play.Do("exit turnDetector", "click UImanager.Retart", "wait 2.5", "enter turnDetector", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Play.Find("TutorialTurn"));

        Game(() => PlayerPrefs.SetString("PlayTutorial", "true"));
        Play.Do("wait 2.5", "enter turnDetector", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Play.Find("TutorialTurn"));
    }
}
