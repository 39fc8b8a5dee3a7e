/*
 * Plays each feature of the game from a started scene and checks what the Host shows and what the
 * game prints. Each test builds a Game, whose constructor writes any given saved progress to a
 * temporary PlayerPrefs file and then starts the scene. It drives the scene with text commands
 * such as tap, wait, swipe, drag and screen, through Do or the Play, Cut, Unscrew, Jump and Probe
 * helpers. Assertions read shown objects through Host.Shown and Host.WhyNoTap, the LevelPrototype
 * found under "Controler", and printed lines such as "sound on effects: …". A test that needs two
 * starts disposes the first Game before making the second, because the engine state is static.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>
/// One test for each job of the game, played from the start through the start's commands.
/// </summary>
public class JobTests
{
    [Fact]
    public void Start_OpensTheMissionSelectAndLoopsTheMainTheme()
    {
        using Game game = new Game();
        // Restart clears the captured output first, so what it returns holds only what this start
        // printed.
        string said = game.Restart();
        Assert.Equal(36, Host.Shown("Mission").Count);
        Assert.Contains("sound on music: mainTheme (loop)", said);
        // The music source is expected to take its volume from the manager's musicVolume field
        // when it starts.
        Assert.Equal(game.Audio.musicVolume, game.Audio.musicSource.volume);
    }

    [Fact]
    public void MissionSelect_OpensTheMissionsUpToTheSavedProgress()
    {
        using Game game = new Game();
        // With no saved progress, only the first mission takes taps.
        Assert.True(Game.Taps("Mission"));
        GameObject second = Host.Shown("Mission")[1];
        // The second mission still has its Text enabled and its Image at half alpha, which is how
        // a locked mission is drawn.
        Assert.Equal("is not interactable", Host.WhyNoTap(second));
        Assert.True(second.transform.Find("Text").GetComponent<Text>().enabled);
        Assert.Equal(0.5f, second.transform.Find("Image").GetComponent<Image>().color.a);
        // A tap on a locked mission prints "nothing happened" and opens no briefing.
        Assert.Contains("nothing happened", game.Do("tap Mission 2"));
        Assert.False(Game.IsShown("BreefingMenu"));

        // Back on the mission select after Next, with no restart, the next mission is open.
        game.Play(1);
        // Cutting wire 5 wins mission 1. Waiting 3.5 s lets Next appear, and Next opens the
        // briefing of mission 2. The chain then starts that level and leaves it through Home and
        // Yes without a restart, so any change on the select comes from the Next step alone.
        game.Cut(5);
        game.Do("wait 3.5", "tap Next", "tap TapToContinue", "wait 1", "tap HomeButton", "tap Yes");
        // After the win, the second mission has no reason left to refuse a tap and its lock text
        // is hidden. The third mission stays locked.
        Assert.Null(Host.WhyNoTap(Host.Shown("Mission")[1]));
        Assert.False(Host.Shown("Mission")[1].transform.Find("Text").GetComponent<Text>().enabled);
        Assert.NotNull(Host.WhyNoTap(Host.Shown("Mission")[2]));
    }

    [Fact]
    public void Briefing_ShowsThePosterAndLabelsOfTheTappedMission()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Do("tap Mission 7");
        Assert.Equal("level7_poster_background", Game.Shown("Background").GetComponent<Image>().sprite.name);
        Assert.Equal("Operation Name: Rust", Game.TextOf("_operationName"));
        Assert.Equal("Explosive Type: Old USSR Artillery Shells", Game.TextOf("_explosiveType"));
        Assert.Equal("Bomb Detonation: Timer", Game.TextOf("_bombDetonation"));
        Assert.Equal("Blast Radius: 8000 feet", Game.TextOf("_blastRadius"));
        Assert.Equal("Complexity Level: Average", Game.TextOf("_complexityLevel"));

        // A level number past the 36 missions is refused: the value stays 7 and the labels still
        // show mission 7.
        Menu<BreefingMenu>.Instance.levelNumber = 37;
        Assert.Equal(7, Menu<BreefingMenu>.Instance.levelNumber);
        Assert.Equal("Operation Name: Rust", Game.TextOf("_operationName"));
    }

    [Fact]
    public void StartMission_HidesTheTextFillsTheBarThenOpensTheLevel()
    {
        using Game game = new Game();
        game.Do("tap Mission 1", "tap TapToContinue");
        Assert.False(Game.IsShown("TextContainer"));
        // This is read before any wait, when the bar has started but is under half full. The
        // one-second wait below is what opens the level.
        Assert.InRange(Game.Shown("LoadingBar").GetComponent<Image>().fillAmount, 0.01f, 0.5f);
        game.Do("wait 1");
        Assert.False(Game.IsShown("BreefingMenu"));
        Assert.Equal(1, game.Level.LevelID);
        Assert.True(Game.Taps("Wire_Button_1"));
    }

    [Fact]
    public void MissionSetup_BuildsTheMissionsButtonsLightsSoundTimeAndHint()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Play(4);
        LevelPrototype level = game.Level;
        // This is RuleTests' count of three buttons for each bw entry plus one for each bs entry
        // and each light. For mission 4 it gives 4*3 + 4 + 2 = 18.
        Assert.Equal(4 * 3 + 4 + 2, level.buttons.Count);
        Assert.True(Game.IsShown("Screw_Button_4"));
        // While the lid is on, the wire buttons exist but are switched off. The Unscrew test shows
        // them coming on once the lid is off.
        Assert.False(Game.Shown("Wire_Button_1").GetComponent<Image>().enabled);
        Assert.Equal("has its button switched off", Host.WhyNoTap(Game.Shown("Wire_Button_1")));
        Assert.False(Game.IsShown("Light_1") || Game.IsShown("Light_2"));
        // The "screen" command prints what each audio source has been told to play, so the level's
        // ambient clip shows up on the effects source.
        Assert.Contains("sound on effects: level4_elevator_nocomp", game.Do("screen"));
        // A range rather than 120 exactly, because the one-second load wait in Play may already
        // count against the clock.
        Assert.InRange(level.levelTime, 119f, 120f);
        Assert.Equal("Open the lid by unscrewing all screws", level.hintElement.GetComponent<Text>().text);
    }

    [Fact]
    public void Tools_SwitchWhichButtonsTakeTaps()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Play(33);
        // The wire cutter is the tool in hand when a level opens.
        Assert.True(Game.Taps("Wire_Button_1"));
        Assert.False(Game.Taps("Screw_Button_1"));
        game.Do("tap ScrewdriverButton");
        Assert.True(Game.Taps("Screw_Button_1"));
        Assert.False(Game.Taps("Wire_Button_1"));
        game.Do("tap JumperWireButton");
        Assert.True(Game.Taps("Jumpwire_Button_1"));
        Assert.False(Game.Taps("Screw_Button_1"));
        game.Do("tap MultimeterButton");
        // Choosing the multimeter also shows the meter itself.
        Assert.True(Game.IsShown("Multimeter") && Game.Taps("Multicet_Button_1"));
        Assert.False(Game.Taps("Jumpwire_Button_1"));
        game.Do("tap JammerButton");
        Assert.True(Game.IsShown("Jammer"));
        // The jammer hides the multimeter and leaves neither probe nor wire buttons taking taps.
        Assert.False(Game.IsShown("Multimeter") || Game.Taps("Multicet_Button_1") || Game.Taps("Wire_Button_1"));
    }

    [Fact]
    public void Views_SwipesTurnTheDeviceButNotWhileAToolIsDragged()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Play(7);
        game.Do("swipe left");
        // One swipe left from the front shows the right side. Only that side's canvas, at index 3,
        // stays enabled.
        Assert.Equal(LevelPrototype.gameView.right, game.Level.Active_View);
        Assert.False(game.Level.ViewsCanvases[0].GetComponent<Canvas>().enabled);
        Assert.True(game.Level.ViewsCanvases[3].GetComponent<Canvas>().enabled);
        // The sides turn in a ring; the top only goes back up to the front.
        string[] steps =
        {
            "right front", "left right", "left rear", "left left", "left front",
            "right left", "right rear", "right right", "right front",
            "down top", "left top", "right top", "down top", "up front", "up front"
        };
        // Each step is a swipe direction and the view it must lead to, read from the view the step
        // before left.
        foreach (string step in steps)
        {
            string[] swipe = step.Split(' ');
            game.Do("swipe " + swipe[0]);
            Assert.Equal(swipe[1], game.Level.Active_View.ToString());
        }
        // The jammer is mid-drag when the swipe comes, so the view stays at the front, where the
        // steps ended.
        game.Do("tap JammerButton", "drag Jammer 200 100", "swipe left");
        Assert.Equal(LevelPrototype.gameView.front, game.Level.Active_View);
    }

    [Fact]
    public void CutWire_IsRecordedWithAClickAndPatchedAndTakesNoMoreTaps()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Play(7);
        string said = game.Cut(1) + game.Do("screen");
        // The cut is recorded once, by id.
        Assert.Equal(new[] { 1 }, game.Level.CuttedWiresIds);
        Assert.Contains("sound on effects: wireCut", said);
        Image wire = Game.Shown("Wire_Button_1").GetComponent<Image>();
        // A 45-wide texture marks the cut wire's patched sprite.
        Assert.Equal(45, wire.sprite.texture.width);
        // A second tap on the cut wire finds no button, so the list still holds one id.
        Assert.Contains("has no button", game.Do("tap Wire_Button_1"));
        Assert.Single(game.Level.CuttedWiresIds);
        // Redrawn as ReInitializeOverlay's comment says, the cut wire keeps its patch.
        game.Level.UsedButtonsRestart();
        game.Level.ReInitializeOverlay();
        // The cut wire's button must come back under FrontView, on mission 7's front side.
        Assert.Equal("FrontView", Game.Shown("Wire_Button_1").transform.parent.name);
    }

    [Fact]
    public void Unscrew_TakesTheLidOffOnceAllLidScrewsAreOut()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Play(2);
        string said = game.Unscrew(1, 2, 3) + game.Do("screen");
        Assert.Contains("sound on effects: unscew", said);
        // Three of mission 2's four screws leave the lid on and wire 4 switched off.
        Assert.Equal(LevelPrototype.levelState.Default, game.Level.level_state);
        Assert.False(Game.Shown("Wire_Button_4").GetComponent<Image>().enabled);
        game.Unscrew(4);
        // The fourth screw lifts the lid and hides every screw button.
        Assert.Equal(LevelPrototype.levelState.UnlidOne, game.Level.level_state);
        Assert.False(Game.IsShown("Screw_Button_1") || Game.IsShown("Screw_Button_4"));
        game.Do("tap WireCutterButton");
        Assert.True(Game.Taps("Wire_Button_4"));
        Assert.True(Game.Shown("Wire_Button_4").GetComponent<Image>().enabled);
    }

    [Fact]
    public void JumperWire_ChoosesTwoWiresByTheSlotRules()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Play(7);
        // Trace: 4 fills slot 0 and 6 fills slot 1. Tapping 4 again clears slot 0, and 7 then
        // takes the freed slot 0, giving [7, 6]. Re-tapping the tool button in each Jump call
        // keeps the choice.
        game.Jump(4, 6, 4, 7);
        Assert.Equal(new[] { 7, 6 }, game.Level.SelectedWiresJumwire);
        Assert.Equal("wire_selected", Game.Shown("Jumpwire_Button_7").GetComponent<Image>().sprite.name);
        Assert.Equal("wire_selected", Game.Shown("Jumpwire_Button_6").GetComponent<Image>().sprite.name);
        Assert.Equal("wire", Game.Shown("Jumpwire_Button_4").GetComponent<Image>().sprite.name);
        // A third wire waits for a free slot; a tap on a chosen wire clears its slot.
        game.Jump(8);
        // With both slots full, wire 8 is neither stored nor highlighted.
        Assert.Equal(new[] { 7, 6 }, game.Level.SelectedWiresJumwire);
        Assert.Equal("wire", Game.Shown("Jumpwire_Button_8").GetComponent<Image>().sprite.name);
        game.Jump(6);
        // A cleared slot reads -1.
        Assert.Equal(new[] { 7, -1 }, game.Level.SelectedWiresJumwire);
        game.Probe(3, 5, 3);
        // The multimeter keeps its own two slots by the same rule: 3 into slot 0, 5 into slot 1,
        // and 3 again clears slot 0.
        Assert.Equal(new[] { -1, 5 }, game.Level.SelectedWiresMesure);
    }

    [Fact]
    public void Multimeter_ReadsTheVoltageDifferenceAndCanBeDragged()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Play(4);
        // The lid has to come off before mission 4's wires take probe taps.
        game.Unscrew(1, 2, 3, 4);
        game.Probe(2);
        // One probed wire reads 0.0 V; the second turns the reading into the difference between
        // the two wires.
        Assert.Equal("0.0 V", Game.TextOf("Display"));
        game.Probe(1);
        Assert.Equal("5.0 V", Game.TextOf("Display"));
        game.Do("drag Multimeter 100 120");
        // A drag puts the tool at the given screen point with z 0.
        Assert.Equal(new Vector3(100, 120, 0), Game.Shown("Multimeter").transform.position);
    }

    [Fact]
    public void Jammer_TogglesTheBandsAndCanBeDragged()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Play(3);
        // A band toggle plays the wireCut clip as its click.
        string said = game.Do("tap JammerButton", "tap GSM", "screen");
        Jammer jammer = game.Level.jammer;
        Assert.True(jammer.gsm_enabled);
        // An enabled band's image is fully opaque and a disabled one is transparent.
        Assert.Equal(1f, Game.Shown("GSM").GetComponent<Image>().color.a);
        Assert.Contains("sound on effects: wireCut", said);
        game.Do("tap GSM", "tap AMFM", "tap WIFI");
        Assert.False(jammer.gsm_enabled);
        Assert.Equal(0f, Game.Shown("GSM").GetComponent<Image>().color.a);
        Assert.True(jammer.am_fm_ebabled && jammer.wifi_enabled);
        game.Do("drag Jammer 300 200");
        Assert.Equal(new Vector3(300, 200, 0), jammer.transform.position);
    }

    [Fact]
    public void MissionRules_CuttingWire5WinsMission1AndWire4Fails()
    {
        // Two separate games, because a won level cannot be played on to test the failing wire.
        using (Game game = new Game())
        {
            game.Play(1);
            Assert.Contains("Level Completed", game.Cut(5) + game.Do("wait 0.5"));
        }
        using Game again = new Game();
        again.Play(1);
        string said = again.Cut(4);
        Assert.Contains("Level Failed", said);
        // The wrong wire fails at once, and the level is not also counted as won.
        Assert.DoesNotContain("Level Completed", said);
    }

    [Fact]
    public void Countdown_RunsTheTimeTheBarAndTheTimerThenFails()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Play(9);
        // Mission 9 starts just under 120 s, and the display drops the fraction. After 55 s more,
        // 119.x − 55 = 64.x s shows as 1:04.
        Assert.Equal("1:59", Game.TextOf("front"));
        // Only the timer on the side in view is shown.
        Assert.False(Game.IsShown("left"));
        game.Do("wait 55");
        Assert.Equal("1:04", Game.TextOf("front"));
        game.Do("wait 5");
        // About 60 s have gone by here, so the bar stands near its middle.
        Assert.InRange(Game.Shown("ProgressBar").GetComponent<Image>().fillAmount, 0.5f, 0.55f);
        game.Do("swipe left");
        // After the swipe the timer moves to the right side's label.
        Assert.True(Game.IsShown("right"));
        Assert.False(Game.IsShown("front"));
        string said = game.Do("wait 60");
        // Running out of time prints "Time is up" as well as the failure.
        Assert.Contains("Time is up", said);
        Assert.Contains("Level Failed", said);
    }

    [Fact]
    public void Hint_ShowsFor5SecondsAndTheButtonIsGone()
    {
        using Game game = new Game();
        game.Play(1);
        game.Do("tap HintButton");
        Assert.Equal("Cut the power or the detonators", Game.TextOf("HintText"));
        // The hint can be used once: its button goes away as soon as the text shows.
        Assert.False(Game.IsShown("HintButton"));
        game.Do("wait 5");
        Assert.False(Game.IsShown("HintText") || Game.IsShown("HintButton"));
    }

    [Fact]
    public void ExitDialog_PausesResumesAndLeavesToTheMissionSelect()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Play(7);
        game.Do("tap HomeButton");
        // Home pauses the clock, so a full second's wait leaves levelTime unchanged.
        float paused = game.Level.levelTime;
        game.Do("wait 1");
        Assert.True(Game.IsShown("ExitDialog"));
        Assert.Equal(paused, game.Level.levelTime);
        game.Do("tap No", "wait 1");
        Assert.False(Game.IsShown("ExitDialog"));
        // After No, the clock runs again and loses close to the whole second.
        Assert.True(game.Level.levelTime < paused - 0.9f);
        string said = game.Do("tap HomeButton", "tap Yes", "screen");
        // Leaving the level stops the effects source and returns to the 36-mission select.
        Assert.Contains("sound on effects: stopped", said);
        Assert.False(Game.IsShown("LevelView"));
        Assert.Equal(36, Host.Shown("Mission").Count);
    }

    [Fact]
    public void Win_ShowsTheMenuWithThePurchasePanelAndNextAfterAnAd()
    {
        using (Game game = new Game())
        {
            game.Play(1);
            game.Cut(5);
            // The win menu is held back briefly after the winning cut.
            Assert.False(Game.IsShown("WinUI"));
            game.Do("wait 0.3");
            Assert.True(Game.IsShown("WinUI") && Game.IsShown("IAPInterface"));
            // Without the full version the purchase panel shows, and Next waits until the
            // interstitial ad has played.
            Assert.False(Game.IsShown("Next"));
            Assert.Contains("[ad] interstitial shown", game.Do("wait 3"));
            Assert.True(Game.Taps("Next"));
        }
        using Game full = new Game(fullVersion: true);
        full.Play(1);
        full.Cut(5);
        full.Do("wait 0.3");
        // With fullVersion saved as 1, Next is ready at once and no purchase panel appears.
        Assert.True(Game.Taps("Next"));
        Assert.False(Game.IsShown("IAPInterface"));
    }

    [Fact]
    public void Win_OnTheLastMissionCongratulatesWithNoNextAndNoAd()
    {
        using Game game = new Game(unlockedLevel: 36);
        game.Play(36);
        // Mission 36 takes all 16 screws and then wires 14 and 15. A 9.5 s wait follows before the
        // last eight cuts.
        game.Unscrew(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16);
        game.Cut(14, 15);
        game.Do("wait 9.5");
        string said = game.Cut(9, 10, 11, 12, 5, 6, 7, 8) + game.Do("wait 4");
        Assert.Contains("Level Completed", said);
        // The last mission shows no ad, no Next, and a "Congratulations!" text.
        Assert.DoesNotContain("[ad]", said);
        Assert.Equal("Congratulations!", game.Level.winMenu.text.GetComponent<Text>().text);
        Assert.False(Game.IsShown("Next"));
    }

    [Fact]
    public void Lose_ShowsTheExplosionAndBringsRetryAndHomeBackWithAnAd()
    {
        using Game game = new Game();
        game.Play(1);
        string said = game.Cut(4) + game.Do("screen");
        Assert.Contains("sound on effects: explosion", said);
        // A loss plays the explosion clip and starts the Explosion video.
        Assert.True(Game.Shown("Explosion").GetComponent<VideoPlayer>().isPlaying);
        Assert.True(Game.IsShown("IAPInterface"));
        // Retry and Home stay hidden until the ad after the loss has been shown.
        Assert.False(Game.IsShown("Retry") || Game.IsShown("Home"));
        Assert.Contains("[ad] interstitial shown", game.Do("wait 4"));
        Assert.True(Game.Taps("Retry") && Game.Taps("Home"));
    }

    [Fact]
    public void Next_UnlocksTheNextMissionForGoodAndOpensItsBriefing()
    {
        using (Game game = new Game())
        {
            game.Play(1);
            game.Cut(5);
            game.Do("wait 3.5", "tap Next");
            // Next writes the new progress to PlayerPrefs, so it outlives a Restart.
            Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevel"));
            Assert.Equal("Operation Name: Voltage", Game.TextOf("_operationName"));
            game.Restart();
            Assert.Null(Host.WhyNoTap(Host.Shown("Mission")[1]));
        }
        using Game replay = new Game(unlockedLevel: 3);
        replay.Play(1);
        replay.Cut(5);
        replay.Do("wait 3.5", "tap Next");
        // With progress 3 already saved, winning mission 1 leaves it at 3; progress is never
        // lowered.
        Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevel"));
    }

    [Fact]
    public void RetryAndHome_ReopenTheBriefingOrTheMissionSelect()
    {
        using Game game = new Game();
        game.Play(1);
        game.Cut(4);
        game.Do("wait 4", "tap Retry");
        // Retry reopens the briefing of the same mission; TapToContinue and wait 1 below start it
        // again.
        Assert.Equal(1, Menu<BreefingMenu>.Instance.levelNumber);
        Assert.Equal("Operation Name: Atlas", Game.TextOf("_operationName"));
        game.Do("tap TapToContinue", "wait 1");
        game.Cut(4);
        game.Do("wait 4", "tap Home");
        // Home leaves the level and shows all 36 missions.
        Assert.False(Game.IsShown("LevelView"));
        Assert.Equal(36, Host.Shown("Mission").Count);
    }

    [Fact]
    public void Sound_FollowsTheVolumesAndPlaysTheEffectsOnTheEffectsSource()
    {
        using Game game = new Game(unlockedLevel: 36);
        // The volumes are set before the mission starts and must reach the two sources.
        game.Audio.musicVolume = 0.2f;
        game.Audio.sfxVolume = 0.3f;
        game.Play(33);
        Assert.Equal(0.2f, game.Audio.musicSource.volume);
        Assert.Equal(0.3f, game.Audio.sfxSource.volume);
        string said = game.Do("tap HintButton") + game.Unscrew(1) + game.Do("screen");
        foreach (string clip in new[] { "level12_rooftop_nocomp", "beep", "wireCut", "unscew", "explosion" })
        {
            // The comma after each name keeps "beep" from being matched by a longer name such as
            // beepx2.
            Assert.Contains("sound on effects: " + clip + ",", said);
        }
    }
}
