// One short test a job of the Game scene, driven through the example's commands.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the Game scene with timed commands and checks what a player would see. Each fact gets a
/// fresh game from Run, then sends waits, key holds, swipes, tilts, trigger enters and clicks to
/// Play.Do. It then checks the player's position, animations, time scale, sounds, on-screen texts
/// and saved PlayerPrefs. Every fact starts from the same seed at z 0, because the helpers share
/// the state Play.Fresh resets. The run only moves from about two seconds in, so most facts wait
/// 2.5 s or more before acting.
/// </summary>
public class GameJobTests
{
    // A run as a player starts it: Home, then the game, standing in the first street segment.
    static Transform Run(System.Action setup = null)
    {
        // The setup runs after Fresh but before any wait, so the PlayerPrefs it writes are in
        // place before Home and Game start and read them.
        Play.Fresh();
        setup?.Invoke();
        // The first 0.1 s covers the switch from Splash to Home and the second covers the Game
        // load. trackcollider belongs to the Game scene, so it is entered after that load.
        Play.Do("wait 0.1", "click HomeSceneManager.JumpToGame", "wait 0.1", "enter trackcollider");
        return Play.Find("Player").transform;
    }


    /// <summary>
    /// localEulerAngles yields 0 to 360, so a left turn from 0 reads about 270, and a turn back
    /// reads just under 360 or just over 0.
    /// </summary>
    static float Heading(Transform t) { return t.localEulerAngles.y; }

    // As the PowerUps spawner shows one.
    static void Spawn(string name)
    {
        Play.Get<PowerUps>("PowerUps").Power_Ups.First(p => p.name == name).SetActive(true);
    }

    [Fact]
    public void Running_StartsAfterTwoSeconds_SteersWithinTheLane_SpeedsUpOnce_CountsDistance()
    {
        var player = Run();
        // The player is still at z 0 1.5 s in. A second later it covers 5 units per second.
        Play.Do("wait 1.5");
        Assert.Equal(0f, player.position.z, 3);
        Play.Do("wait 1");
        float z = player.position.z;
        Play.Do("wait 1");
        Assert.InRange(player.position.z - z, 4.9f, 5.1f);
        // One second of right arrow leaves x at 1, and one second of tilt -1 leaves it at -1, so
        // keys and tilt steer alike.
        Play.Do("hold RightArrow", "wait 1", "release RightArrow");
        Assert.Equal(1f, player.position.x, 3);
        Play.Do("tilt -1", "wait 1", "tilt 0");
        Assert.Equal(-1f, player.position.x, 3);
        // After 18 more seconds, a second covers 6 units: the single speed-up the test name refers
        // to.
        Play.Do("wait 18");
        z = player.position.z;
        Play.Do("wait 1");
        Assert.InRange(player.position.z - z, 5.9f, 6.1f);
        // After these 24.5 s of waits the distance is 90 to 92. The HUD adds " m", and on a fresh
        // save the same value is stored as highestDistance.
        int distance = ScoreManager.instance.CurrentDistanceRun;
        Assert.InRange(distance, 90, 92);
        Assert.Equal(distance + " m", Play.Text("Distance"));
        Assert.Equal(distance, PlayerPrefs.GetInt("highestDistance"));
    }

    [Fact]
    public void JumpAndRoll_ByArrowKeysAndSwipes()
    {
        var player = Run();
        // Each y is read one second after a jump: 2.3, then 4.6 after the swipe, then 6.9 after a
        // held up arrow, each 2.3 above the read before.
        Play.Do("wait 2.5", "press UpArrow", "wait 1");
        Assert.Equal(2.3f, player.position.y, 2);
        // Rolling plays duck and shrinks the box collider to 0.11 high. Run plays again 1.1 s
        // later, which is why the next jump waits that long.
        Play.Do("press DownArrow");
        Assert.True(Play.Get<Animation>("PlayerDog").IsPlaying("duck"));
        Assert.Equal(0.11f, player.GetComponent<BoxCollider>().size.y, 3);
        Play.Do("wait 1.1");
        Assert.True(Play.Get<Animation>("PlayerDog").IsPlaying("run"));
        Play.Do("swipe up", "wait 1");
        Assert.Equal(4.6f, player.position.y, 2);
        Play.Do("swipe down");
        Assert.True(Play.Get<Animation>("PlayerDog").IsPlaying("duck"));
        Play.Do("wait 1.1", "hold UpArrow", "wait 0.5", "release UpArrow", "wait 1");
        Assert.Equal(6.9f, player.position.y, 2);
    }

    [Fact]
    public void Turns_ByKeyOrSwipeInsideADetector_FirstTurnInSlowMotion()
    {
        var player = Run();
        // On a fresh save's first run, the turn detector drops timeScale to 0.1 and shows
        // TutorialTurn. The left swipe that turns the player to about 270 restores timeScale 1 and
        // hides the tutorial.
        Play.Do("wait 2.5", "enter turnDetector", "wait 0.02");
        Assert.Equal(0.1f, Time.timeScale);
        Assert.NotNull(Play.Find("TutorialTurn"));
        Play.Do("swipe left", "wait 0.6");
        Assert.InRange(Heading(player), 269f, 271f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Play.Find("TutorialTurn"));
        // leftTurnBlocker stays a trigger until the player leaves turnDetector and passes through
        // disableTurn.
        var blocker = Play.Get<BoxCollider>("leftTurnBlocker");
        Assert.True(blocker.isTrigger);
        Play.Do("exit turnDetector", "enter disableTurn", "exit disableTurn");
        Assert.False(blocker.isTrigger);
        // A key already held on entering rightturnDetector turns the player back to heading 0,
        // which may read just under 360.
        Play.Do("hold RightArrow", "enter rightturnDetector", "wait 0.6", "release RightArrow");
        Assert.True(Heading(player) < 1f || Heading(player) > 359f);
    }

    [Fact]
    public void EndlessTrack_SegmentsLeapfrog_BalloonsCarsAndAnObstacleEveryFifth()
    {
        Run();
        Assert.Equal(1, Play.Get<BalloonController>("BalloonController").balloonPool.Count(b => b.activeSelf));
        Assert.Contains(CarsController.instance.cars, c => c.activeSelf);
        // scene3trigger alone places no barrier. scene2trigger then moves scene1 ahead to z 110
        // and adds a Barrier clone and one balloonDestroyer under Car0; SingleOrDefault throws if
        // there were two.
        Play.Do("enter scene3trigger", "wait 2.2");
        Assert.Null(Play.Find("Barrier(Clone)"));
        Play.Do("enter scene2trigger", "wait 0.1");
        Assert.Equal(110f, Play.Find("scene1").transform.position.z, 3);
        Assert.NotNull(Play.Find("Barrier(Clone)"));
        Assert.NotNull(Play.Find("Car0").GetComponentsInChildren<balloonDestroyer>().SingleOrDefault());
    }

    [Fact]
    public void TrafficAndScenery_CarsDriveHonkAndAreRecycled_APowerUpAppears()
    {
        Run();
        var car = CarsController.instance.cars.First(c => c.activeSelf).transform;
        // Cars drive toward the player at 10 units per second. By 6 s this car is inactive, and
        // 1.1 s later the same object plays its horn, so it has been reused.
        float z = car.position.z;
        Play.Do("wait 1");
        Assert.InRange(z - car.position.z, 9.9f, 10.1f);
        Play.Do("wait 5");
        Assert.False(car.gameObject.activeSelf);
        Play.Do("wait 1.1");
        Assert.True(car.GetComponent<AudioSource>().isPlaying);
        Play.Do("wait 13");
        Assert.Single(Play.Get<PowerUps>("PowerUps").Power_Ups, p => p.activeSelf);
        Assert.Single(Play.Get<MOving_Animals>("MovingAnimals").movingCharacters, a => a.activeSelf);

        // A second group 10 further on shows its animal before the first hides its own.
        var player = Run();
        // The loop steps one 60 Hz frame at a time up to z 50. The |= keeps the flag once every
        // animal of the first group has been seen hidden past z 30.
        var first = Play.Get<MOving_Animals>("MovingAnimals");
        Object.Instantiate(first.gameObject, first.transform.position + new Vector3(0f, 0f, 10f), Quaternion.identity);
        bool hidden = false;
        while (player.position.z < 50f)
        {
            Play.Do("wait 0.0167");
            hidden |= player.position.z > 30f && first.movingCharacters.All(a => !a.activeSelf);
        }
        Assert.True(hidden);
    }

    [Fact]
    public void BalloonPickup_SoundBurstCountTotalAndMission()
    {
        Run(() => PlayerPrefs.SetInt("BalloonsToCollect", 1));
        Play.Do("enter balloon");
        Assert.True(Play.Get<AudioSource>("BalloonSound").isPlaying);
        // The pickup's burst is a clone that is gone 0.25 s later, and the pool then has no active
        // balloon. scene3trigger supplies a second balloon to enter.
        Assert.True(Play.Get<ParticleSystem>("Balloon_hit(Clone)").isPlaying);
        Assert.Equal("1", Play.Text("BalloonCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalBalloons"));
        Assert.DoesNotContain(Play.Get<BalloonController>("BalloonController").balloonPool, b => b.activeSelf);
        Play.Do("wait 0.25");
        Assert.Null(Play.Find("Balloon_hit(Clone)"));
        Play.Do("enter scene3trigger", "enter balloon");
        Assert.Equal("true", PlayerPrefs.GetString("balloonsCollected"));
    }

    [Fact]
    public void PowerUps_DoubleShieldSpringCapeBoosterAndJumpStart()
    {
        var player = Run();
        Play.Do("wait 2.5");
        Spawn("2X item");
        // With 2X active, a single balloon counts as 2.
        Play.Do("enter 2X item", "wait 0.02");
        Assert.NotNull(Play.Find("PowerUpBar"));
        Play.Do("enter balloon");
        Assert.Equal("2", Play.Text("BalloonCount"));
        Spawn("immortal");
        Play.Do("enter immortal");
        Assert.Same(player, Play.Find("Player_Shield(Clone)").transform.parent);
        Spawn("jumper_spring");
        Play.Do("enter jumper_spring", "wait 1.1");
        Assert.True(Play.Get<AudioSource>("HighJump").isPlaying);
        Assert.Equal(9f, player.position.y, 2);
        Spawn("Cape_powerup_icon");
        // The cape sets the static playerController.flying and lifts the player to y 16. Nine
        // seconds later flying is false again.
        Play.Do("enter Cape_powerup_icon", "wait 1.1");
        Assert.True(playerController.flying);
        Assert.NotNull(Play.Find("Cape"));
        Assert.Equal(16f, player.position.y, 2);
        Play.Do("wait 9");
        Assert.False(playerController.flying);
        Spawn("speedBooster");
        // The booster covers 50 units in a second, ten times the run speed, and removes
        // turnDetector. Leaving and re-entering brings the detector back, and the speed returns to
        // 5.
        float z = player.position.z;
        Play.Do("enter speedBooster", "wait 1");
        Assert.InRange(player.position.z - z, 49f, 51f);
        Assert.Null(Play.Find("turnDetector"));
        Play.Do("exit speedBooster", "enter speedBooster", "wait 1");
        Assert.NotNull(Play.Find("turnDetector"));
        z = player.position.z;
        Play.Do("wait 1");
        Assert.InRange(player.position.z - z, 4.9f, 5.1f);
        // Inside Jumpstart, timeScale is 0.2 and the camera's audio pitch is -0.35. Leaving sets
        // timeScale back to 1.
        Play.Do("enter Jumpstart", "wait 0.02");
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal(-0.35f, Play.Get<AudioSource>("Main Camera").pitch);
        Play.Do("exit Jumpstart");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FriendsAndLetters_FriendBurstAndAFinishedWordPays100()
    {
        Run();
        Play.Do("enter FriendCollected");
        Assert.True(Play.Get<ParticleSystem>("Charater_Hit(Clone)").isPlaying);
        Assert.Null(Play.Find("FriendBunny"));
        // Each letter marks one more character of the word white in rich text. The third letter
        // completes the word, adds 100 to TotalBalloons and removes LetterPickup.
        Play.Do("enter CharaterToCollect");
        Assert.Equal("<color=white>C</color>at", Play.Text("WordToMake"));
        Play.Do("enter CharaterToCollect");
        Assert.Equal("<color=white>Ca</color>t", Play.Text("WordToMake"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalBalloons"));
        Play.Do("enter CharaterToCollect");
        Assert.Equal(100, PlayerPrefs.GetInt("TotalBalloons"));
        Assert.Null(Play.Find("LetterPickup"));
    }

    [Fact]
    public void Crash_HitAnimationGameOverNearBestPopupVideoButtonAndAnInterstitial()
    {
        Run(() => PlayerPrefs.SetInt("highestDistance", 10));
        Play.Do("wait 2.8");
        // Do returns only what its own commands printed, so the output of both calls is joined
        // before searching for the interstitial's message.
        string log = Play.Do("crash HitByCar");
        Assert.True(Play.Get<Animation>("PlayerDog").IsPlaying("hit"));
        Assert.True(Play.Get<AudioSource>("GameOver").isPlaying);
        Assert.NotNull(Play.Find("Boom(Clone)"));
        log += Play.Do("wait 1");
        Assert.NotNull(Play.Find("GameOverPanel"));
        Assert.NotNull(Play.Find("NearHighscorePopup"));
        Assert.NotNull(Play.Find("RewardedVideoBtn"));
        Assert.Null(Play.Find("HUD"));
        Assert.Contains("AdsHandler - ad Finished", log);
        // The shown distance freezes at game over: the text is unchanged 2 s later.
        string distance = Play.Text("CurrentDistance");
        Play.Do("wait 2");
        Assert.Equal(distance, Play.Text("CurrentDistance"));
    }

    [Fact]
    public void ContinueByRewardedVideo_TheRunGoesOnWithTheCape()
    {
        Run();
        Play.Do("wait 3", "crash HitByCar", "wait 1");
        int distance = ScoreManager.instance.CurrentDistanceRun;
        // Continuing hides the game-over panel, brings back the HUD and flies on with the cape.
        // Three seconds then add 4 or 5 to the distance.
        Play.Do("click RewardAdvert.ShowRewardedAd", "wait 0.02");
        Assert.Null(Play.Find("GameOverPanel"));
        Assert.NotNull(Play.Find("HUD"));
        Assert.NotNull(Play.Find("Cape"));
        Assert.True(Play.Get<Animation>("PlayerDog").IsPlaying("flying"));
        Play.Do("wait 3");
        Assert.InRange(ScoreManager.instance.CurrentDistanceRun, distance + 4, distance + 5);
    }

    [Fact]
    public void PauseResumeRestartHomeAndRateUs()
    {
        Run();
        Play.Do("wait 3", "click UImanager.Pause", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Play.Find("PausePanel"));
        // Resuming counts down with sound before play restarts: 2 is shown a second in, and the
        // text is empty with timeScale 1 by 3.5 s.
        Play.Do("click UImanager.resume", "wait 1");
        Assert.Equal("2", Play.Text("CountDownText"));
        Assert.True(Play.Get<AudioSource>("CountDown").isPlaying);
        Play.Do("wait 2.5");
        Assert.Equal("", Play.Text("CountDownText"));
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Play.Find("HUD"));
        Assert.Contains("OpenURL https://www.google.co.in/", Play.Do("click UImanager.RateUs"));
        Play.Do("click UImanager.Retart", "wait 0.1");
        Assert.Equal(0f, Play.Find("Player").transform.position.z, 3);
        Play.Do("click UImanager.Home", "wait 0.1");
        Assert.Equal("Home", Application.loadedLevelName);
    }

    [Fact]
    public void InRunTutorial_StepsEveryOneAndAQuarterSeconds()
    {
        Run();
        string[] steps = { "TutorialMove", "TutorialJump", "TutorialRoll", "TutorialTurn" };
        Play.Do("wait 2");
        foreach (string step in steps)
        {
            // From 2 s in, each step shows alone for its 1.25 s slot, in the listed order. Each
            // check reads 0.1 s after its slot begins.
            Play.Do("wait 0.1");
            Assert.Equal(new[] { step }, steps.Where(s => Play.Find(s) != null));
            Play.Do("wait 1.15");
        }
    }

    [Fact]
    public void MeshMerge_JoinsTheChildrensMeshesWhereTheyStand()
    {
        Run();
        Play.Do("click MeshCombiner.Merge");
        // After Merge, StreetProps holds one mesh of 12 vertices at z 0, 2 and 4, its rotation is
        // identity, and the Bench child is gone.
        var props = Play.Find("StreetProps").transform;
        var vertices = props.GetComponent<MeshFilter>().mesh.vertices;
        Assert.Equal(12, vertices.Length);
        Assert.Equal(new[] { 0f, 2f, 4f }, vertices.Select(v => v.z).Distinct().OrderBy(z => z));
        Assert.Equal(Quaternion.identity.w, props.localRotation.w);
        Assert.Null(Play.Find("Bench"));
    }
}
