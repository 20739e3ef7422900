/*
 * Tests the in-game settings panel, the mute controls and difficulty through the GameTest harness.
 * Each test starts a new game, drives the UI with Play steps such as "click", "nav" and "wait",
 * then checks the Screen text, controller state, PlayerPrefs or saved game data. Some steps call
 * SettingsPanel handlers directly with hand-built InputAction callback contexts, so that the input
 * phases can be tested one by one.
 */
using JalbeLix;
using SaveLoad7gen;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Looked up on each access, so it always reads the AudioSource of the controller that is
    /// current at that moment.
    /// </summary>
    static AudioSource Music { get { return CanoeDodgingController.Controller.GetComponent<AudioSource>(); } }

    [Fact]
    public void SettingsPauseTheGameChangeTabsAndReplaceThePlayer()
    {
        StartNewGame("Player 2");
        Play("click Settings", "click Close");
        // Closing the settings without a choice keeps the player picked at the start, so oarsman 2
        // is still in the canoe.
        Assert.NotNull(Canoe.Find("canoe/Oarsman 2"));
        Play("click Settings");
        // Opening the settings freezes the game and hides the HUD; the end of the test checks that
        // closing undoes both.
        Assert.True(CanoeDodgingController.Freeze);
        Assert.DoesNotContain("[HUD]", Screen);
        Assert.Contains("Checkbox Mute All", Screen);

        Play("click Player Tab");
        Assert.Contains("Player 1", Screen);
        Assert.DoesNotContain("Checkbox Mute All", Screen);
        // Moving right once goes from the Player tab to the Difficulty tab, which shows "Hard".
        Play("nav 1 0");
        Assert.Contains("Hard", Screen);
        // The wait spaces this press from the one before; moving left returns to the Player tab.
        Play("wait 0.1", "nav -1 0");
        Assert.Contains("Player 1", Screen);
        // One press of a directly bound input calls back for its started and performed phases.
        var settings = Find<SettingsPanel>("Settings Panel");
        // The "Hard" assertion after the loop shows that the two phases together move just one
        // tab, not one tab per phase.
        foreach (var phase in new[] { InputActionPhase.Started, InputActionPhase.Performed })
            settings.OnNavigate(new InputAction.CallbackContext(new Vector2(1, 0), phase));
        Assert.Contains("Hard", Screen);
        Play("wait 0.1", "nav -1 0");

        // Choosing Player 1 swaps the oarsman and stores "player1" in the active game data.
        Play("click Player 1", "click Close");
        Assert.NotNull(Canoe.Find("canoe/Oarsman 1"));
        Assert.Equal("player1", SaveLoadGame.saveLoadGame.activeGameData.player);
        Assert.False(CanoeDodgingController.Freeze);
        Assert.Contains("[HUD]", Screen);
    }

    [Fact]
    public void MuteCheckboxesAndTheMuteButtonSetTheSound()
    {
        StartNewGame();
        Play("click Settings");
        // A null value with these two phases clicks the focused control, which the assertions show
        // is the background music checkbox.
        foreach (var phase in new[] { InputActionPhase.Started, InputActionPhase.Performed })
            Find<SettingsPanel>("Settings Panel").OnNavigateClick(new InputAction.CallbackContext(null, phase));
        Assert.Equal(1, PlayerPrefs.GetInt("muteBackgroundMusic7Gen"));
        Assert.True(Music.mute);
        // Muting the music sets only the AudioSource and leaves the global listener volume at 1.
        Assert.Equal(1, AudioListener.volume);

        Play("click Checkbox Mute All");
        // Mute All works through AudioListener.volume and its own PlayerPrefs key.
        Assert.Equal(1, PlayerPrefs.GetInt("muteAllSound7Gen"));
        Assert.Equal(0, AudioListener.volume);

        Play("click Checkbox Mute All", "click Close");
        Assert.Equal(1, AudioListener.volume);
        // A volume other than 1 shows that the Mute button restores the earlier volume: 0.4 goes
        // to 0, then back to 0.4.
        AudioListener.volume = 0.4f;
        Play("click Mute");
        Assert.Equal(0, AudioListener.volume);
        Play("click Mute");
        Assert.Equal(0.4f, AudioListener.volume);
    }

    [Fact]
    public void TheSavedDifficultyAndADifficultyToggleInTheSettingsSetSpeedsAndBonus()
    {
        StartNewGame("Player 1", "Hard");
        // Hard doubles the obstacle speeds of Medium: the alligator goes 4 against 2, the buoy 2
        // against 1.
        Assert.Equal(4, Find<FollowPath>("Alligator").speed);
        Assert.Equal(2, Find<FollowPath>("Buoy").speed);

        Play("click Settings", "click Difficulty Tab", "click Medium", "click Close");
        Assert.Equal(10, CanoeDodgingController.canoeSpeed);
        Assert.Equal(2, Find<FollowPath>("Alligator").speed);
        Assert.Equal(1, Find<FollowPath>("Buoy").speed);
        // The capture event is raised directly, and the score line shows the trout's 10 with a
        // factor of 2 after the switch to Medium.
        Scenes.fishCaptureEvent.Raise(Find<Fish>("Trout"));
        Assert.Contains("Rainbow Trout = 10 x 2", Screen);
    }

    [Fact]
    public void SettingsTabsWrapAround()
    {
        StartNewGame();
        var settings = Find<SettingsPanel>("Settings Panel");
        settings.ChangePanel("Difficulty");
        // Difficulty is the last tab, so Next wraps to Sound, and Previous from Sound wraps back
        // to Difficulty.
        Assert.Equal("Sound", settings.NextPanel());
        settings.ChangePanel("Sound");
        Assert.Equal("Difficulty", settings.PreviousPanel());
    }
}
