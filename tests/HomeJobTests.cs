// One short test a job of the Splash and Home scenes, driven through the example's commands.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the Splash and Home scenes by starting fresh games, sending clicks and waits through
/// Play.Do, then reading scene names, panels, texts, audio and saved PlayerPrefs. Home gives a
/// fresh game 0.1 s to move from Splash to Home. Facts that must write PlayerPrefs before Home
/// reads them call Play.Fresh themselves and write first. Some facts end by loading Game, to see
/// the loading panel and the word state carry over.
/// </summary>
public class HomeJobTests
{
    static void Home()
    {
        Play.Fresh();
        Play.Do("wait 0.1");
    }


    [Fact]
    public void StartUp_SwitchesToHomeAfterOneFrame_KeepsTheScreenAwake()
    {
        // Splash is the loaded scene right after Fresh. 0.02 s later Home is loaded, the screen is
        // set never to sleep and the loading panel is hidden.
        Play.Fresh();
        Assert.Equal("Splash", Application.loadedLevelName);
        Play.Do("wait 0.02");
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.False(LoadingScreen.Instance.loadingPanel.activeSelf);
    }

    [Fact]
    public void HomeFigures_ShowBestDistanceBalloonsWordAndCountdown()
    {
        // These values are written while Splash is up, before Home shows them. After 1.1 s the
        // word timer has ticked once into a full day.
        Play.Fresh();
        PlayerPrefs.SetInt("highestDistance", 120);
        PlayerPrefs.SetInt("TotalBalloons", 45);
        Play.Do("wait 1.1");
        Assert.Equal("120", Play.Text("HighScoreTextMainPanel"));
        Assert.Equal("45", Play.Text("TotalBalloonTextMainPanel"));
        Assert.Equal("Alpha", Play.Text("MainPanelWordToMake"));
        Assert.Equal("23 : 59 : 59", Play.Text("MakeAWordtimer"));
    }

    [Fact]
    public void HomeMenus_OpenAndClose_WithTheButtonSound()
    {
        Home();
        // Each menu button hides MainPanel and shows its own panel, and closeMenu reverses both.
        // The button sound is still playing after the last close.
        foreach (var (button, panel) in new[] { ("settings", "settingsPanel"), ("missions", "missionPanel"), ("challenges", "ChallengePanel"), ("topRun", "topRunpanel"), ("shoprun", "shopPanel") })
        {
            Play.Do("click HomeSceneManager." + button);
            Assert.NotNull(Play.Find(panel));
            Assert.Null(Play.Find("MainPanel"));
            Play.Do("click HomeSceneManager.closeMenu");
            Assert.Null(Play.Find(panel));
            Assert.NotNull(Play.Find("MainPanel"));
        }
        Assert.True(Play.Get<AudioSource>("btnSound").isPlaying);
        Play.Do("click HomeSceneManager.openPopUp");
        Assert.NotNull(Play.Find("pop_up"));
        Play.Do("click HomeSceneManager.ClosePop_up");
        Assert.Null(Play.Find("pop_up"));
        // Gotoshop on the pop-up closes it and opens the shop in one click.
        Play.Do("click HomeSceneManager.openPopUp", "click HomeSceneManager.Gotoshop");
        Assert.Null(Play.Find("pop_up"));
        Assert.NotNull(Play.Find("shopPanel"));
    }

    [Fact]
    public void Settings_SoundAndTutorialSwitch()
    {
        Home();
        // soundOn sets the listener volume to 0 and shows soundbtnoff, and soundOff sets it back
        // to 1. The tutorial switches store "true" or "false" as strings.
        Play.Do("click HomeSceneManager.settings", "click HomeSceneManager.soundOn");
        Assert.Equal(0f, AudioListener.volume);
        Assert.NotNull(Play.Find("soundbtnoff"));
        Play.Do("click HomeSceneManager.soundOff");
        Assert.Equal(1f, AudioListener.volume);
        Play.Do("click HomeSceneManager.tutorialOn");
        Assert.Equal("true", PlayerPrefs.GetString("PlayTutorial"));
        Play.Do("click HomeSceneManager.tutorialOff");
        Assert.Equal("false", PlayerPrefs.GetString("PlayTutorial"));
    }

    [Fact]
    public void CharacterSelection_BuySelectAndShowOnHome()
    {
        Home();
        Play.Do("click HomeSceneManager.PlayerSelectionButton");
        Assert.Equal("Dog", Play.Text("CharacterName"));
        // The carousel opens on Dog. One step right is Cat, priced at 100 balloons.
        Play.Do("click playerSelection.onRightClick");
        Assert.Equal("Cat", Play.Text("CharacterName"));
        Assert.Equal("100", Play.Text("BuybtnAmt"));
        // Buying with 150 takes 100 off TotalBalloons, saves CatBought as 1 and swaps the buy
        // button for SelectButton.
        Play.Do("click AddBalloons.Add 150", "click playerSelection.PurchaseCharacter");
        Assert.Equal(50, PlayerPrefs.GetInt("TotalBalloons"));
        Assert.Equal(1, PlayerPrefs.GetInt("CatBought"));
        Assert.NotNull(Play.Find("SelectButton"));
        // Selecting saves the name in lower case and returns to MainPanel within 0.6 s, which then
        // shows the cat model in place of the dog.
        Play.Do("click playerSelection.playerSelect", "wait 0.6");
        Assert.Equal("cat", PlayerPrefs.GetString("SelectedPlayer"));
        Assert.NotNull(Play.Find("MainPanel"));
        Assert.NotNull(Play.Find("cat"));
        Assert.Null(Play.Find("dog"));
    }

    [Fact]
    public void StartingARun_TheMovieThenTheGameThroughTheLoadingScreen()
    {
        Home();
        // The movie takes no more than 16.5 s. At 5 s the dog waits with a dialogue bubble, and by
        // the end Game has loaded with the loading panel hidden.
        Play.Do("click MainScreenPlayersDisplay.startMovie", "wait 5");
        Assert.True(Play.Get<Animation>("dog").IsPlaying("Wait"));
        Assert.NotNull(Play.Find("PlayerDialogueBubble"));
        Play.Do("wait 11.5");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.False(LoadingScreen.Instance.loadingPanel.activeSelf);

        Home();
        // JumpToGame shows the loading panel at once and hides it once Game has loaded, 0.1 s
        // later.
        Play.Do("click HomeSceneManager.JumpToGame");
        Assert.True(LoadingScreen.Instance.loadingPanel.activeSelf);
        Play.Do("wait 0.1");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.False(LoadingScreen.Instance.loadingPanel.activeSelf);
    }

    [Fact]
    public void MissionsAndGift_AllDoneOpensTheRewardThatPaysAndSetsNewMissions()
    {
        Home();
        foreach (string flag in new[] { "FriendsCollected", "balloonsCollected", "distanceRan" })
            PlayerPrefs.SetString(flag, "true");
        Play.Do("click HomeSceneManager.missions");
        Assert.NotNull(Play.Find("friendsTick"));
        Assert.NotNull(Play.Find("RewardsPanel"));
        // OpenGift sets the closed gift's Animator to Vibrate_gift. Show then pays 50, 100, 150 or
        // 200 into TotalBalloons and names the amount in MissionReward.
        Play.Do("click HomeSceneManager.OpenGift");
        Assert.Equal("Vibrate_gift", Play.Get<Animator>("closedGift").state);
        Play.Do("click ShowOpendPressent.Show");
        int won = PlayerPrefs.GetInt("TotalBalloons");
        Assert.Contains(won, new[] { 50, 100, 150, 200 });
        Assert.Equal("You won " + won + " Balloons", Play.Text("MissionReward"));
        // 3.1 s later the rewards panel closes and the ticks clear. A new friends target of 10 to
        // 12 is set, and distanceRan is reset to "false".
        Play.Do("wait 3.1");
        Assert.Null(Play.Find("RewardsPanel"));
        Assert.Null(Play.Find("friendsTick"));
        Assert.InRange(PlayerPrefs.GetInt("FriendsToMake"), 10, 12);
        Assert.Equal("false", PlayerPrefs.GetString("distanceRan"));
    }

    [Fact]
    public void WordClock_KeptOverPauseAndResume_NextWordWhenTheDayEnds()
    {
        Home();
        Play.Do("wait 2", "pause");
        // Resumed as if the pause had lasted 150 s: 23:59:58 less 2:30.
        PlayerPrefs.SetInt("currentTimeforWord", PlayerPrefs.GetInt("currentTimeforWord") - 150);
        Play.Do("unpause", "wait 1.1");
        // Either value passes, because the 1.1 s wait can cover one or two ticks.
        Assert.Contains(Play.Text("MakeAWordtimer"), new[] { "23 : 57 : 27", "23 : 57 : 26" });

        // The list's last word with a letter collected; the day ends 2 s in and the list starts again.
        Play.Fresh();
        PlayerPrefs.SetInt("WordToMakeId", 30);
        PlayerPrefs.SetInt("HrsInWord", 0);
        PlayerPrefs.SetInt("MinInWord", 0);
        PlayerPrefs.SetInt("SecInWord", 2);
        Play.Do("wait 0.1", "click HomeSceneManager.JumpToGame", "wait 0.1", "enter CharaterToCollect");
        Assert.Equal("<color=white>A</color>pple", Play.Text("WordToMake"));
        // With 2 s left when the game loads, the day ends during this wait. The next word, Cat,
        // becomes the word of the day with no letters collected, and the id moves to 31.
        Play.Do("wait 2.5");
        Assert.Equal("Cat", PlayerPrefs.GetString("WordOfTheDay"));
        Assert.Equal("<color=white></color>Cat", Play.Text("WordToMake"));
        Assert.Equal(31, PlayerPrefs.GetInt("WordToMakeId"));
    }

    [Fact]
    public void Sounds_EverySoundControllerSoundPlays()
    {
        Home();
        foreach (string sound in new[] { "GiftSound", "BalloonSound", "PowerUpSound", "CountDown", "HighJump", "CarHorn", "Cat", "Dog", "Turtle", "Owl", "GameOver", "Superman" })
        {
            // Each SoundController.Play method starts the AudioSource of the same name, and the
            // message names the sound that failed.
            Play.Do("click SoundController.Play" + sound);
            Assert.True(Play.Get<AudioSource>(sound).isPlaying, sound);
        }
        Play.Do("click SoundController.StopCountDown");
        Assert.False(Play.Get<AudioSource>("CountDown").isPlaying);
    }

    [Fact]
    public void AddBalloons_RaisesTheSavedTotalShownAtHome()
    {
        Home();
        // Add raises the saved total, and the Home text follows within 0.02 s.
        Play.Do("click AddBalloons.Add 25", "wait 0.02");
        Assert.Equal(25, PlayerPrefs.GetInt("TotalBalloons"));
        Assert.Equal("25", Play.Text("TotalBalloonTextMainPanel"));
    }
}
