/*
 * Checks the rules under the game's features: the beep rhythm, each mission's ambient clip,
 * loading all 36 missions, and the win and fail conditions of several mission kinds. Each test
 * starts a Game with any saved progress it needs, plays through text commands, and asserts on the
 * printed sound lines and on the LevelPrototype. A win check and its fail check use separate Game
 * instances, because a finished level cannot be played on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, played through the start's commands.
/// </summary>
public class RuleTests
{
    [Fact]
    public void Beeps_GoFromOneToTwoAtHalfTimeAndToFourPastThreeQuarters()
    {
        using Game game = new Game();
        game.Play(1);
        // About one beep a second is expected, so 29.5 s gives close to 30.
        string said = game.Do("wait 29.5", "screen");
        // Only lines starting with the beep prefix count, and beepx2 and beepx4 lines also start
        // with it.
        List<string> beeps = said.Split('\n').Where(line => line.StartsWith("sound on effects: beep")).ToList();
        List<int> kinds = beeps.Select(line => line.Contains("beepx4") ? 4 : line.Contains("beepx2") ? 2 : 1).ToList();
        Assert.InRange(kinds.Count, 29, 31);
        // Sorted order equal to played order means beeps never step back from four to two or from
        // two to one.
        Assert.Equal(kinds.OrderBy(kind => kind), kinds);
        // The ranges fit a mission of about 30 s. Half time near 15 s gives about 15 single beeps,
        // and three quarters near 22.5 s gives 7 or 8 doubles; the rest are quadruple.
        Assert.InRange(kinds.Count(kind => kind == 1), 14, 16);
        Assert.InRange(kinds.Count(kind => kind == 2), 7, 8);
    }

    [Fact]
    public void Ambient_EachMissionPlaysItsClipAndOthersNone()
    {
        using Game game = new Game();
        string[] clips =
        {
            "level1_pipeline", "level2_transformer", "level3_storage_room", "level4_elevator_nocomp",
            "level5_bridge_nocomp", "level6_desert_nocomp", "level7_tunnel_nocomp", "level8_ventilation_shaft",
            "level8_cafeteria_nocomp", "level5_bridge_nocomp", "level11_office_nocomp", "level12_rooftop_nocomp",
            "level13_serverroom_nocomp", "level8_cafeteria_nocomp", "level12_rooftop_nocomp", "level6_desert_nocomp",
            "level7_tunnel_nocomp", "level12_rooftop_nocomp", "level6_desert_nocomp", "level8_cafeteria_nocomp",
            "level7_tunnel_nocomp", "level5_bridge_nocomp", "level6_desert_nocomp", "level12_rooftop_nocomp",
            "level25_stage_nocomp", "level25_stage_nocomp", "level25_stage_nocomp", "level25_stage_nocomp",
            "level12_rooftop_nocomp", "level8_cafeteria_nocomp", "level12_rooftop_nocomp", "level12_rooftop_nocomp",
            "level12_rooftop_nocomp", "level12_rooftop_nocomp", "level12_rooftop_nocomp", "level12_rooftop_nocomp"
        };
        List<AudioClip> started = game.Audio.sfxSource.started;
        // Missions 0 and 37 lie outside 1–36 and must start nothing. Mission n expects clips[n −
        // 1].
        for (int mission = 0; mission <= 37; mission++)
        {
            // The list keeps every clip started, so it is cleared to see only this mission's clip.
            started.Clear();
            game.Audio.playAmbientAudioForLevel(mission);
            Assert.Equal(mission >= 1 && mission <= 36 ? new[] { clips[mission - 1] } : new string[0], started.Select(clip => clip.name));
        }
    }

    [Fact]
    public void MissionData_All36LoadAndBuildTheirButtons()
    {
        using Game game = new Game(unlockedLevel: 36);
        for (int mission = 1; mission <= 36; mission++)
        {
            // The loader's data gives the expected button count by the same formula the level must
            // match.
            level data = new LevelLoader().Load(mission);
            Assert.Equal(mission, data.id);
            int expected = 0;
            foreach (level_view side in new[] { data.front, data.left, data.rear, data.right, data.top })
            {
                expected += side.bs.Count + 3 * side.bw.Count + side.lights.Count;
            }
            game.Play(mission);
            Assert.Equal(mission, game.Level.LevelID);
            Assert.Equal(expected, game.Level.buttons.Count);
            // Home and Yes return to the mission select so the next mission can be opened.
            game.Do("tap HomeButton", "tap Yes");
        }
    }

    [Fact]
    public void PlainMission7_WinsWithAllButTheMiddleLeftPairAndFailsOnIt()
    {
        using (Game game = new Game(unlockedLevel: 36))
        {
            game.Play(7);
            // Mission 7 needs every wire cut except 3 and 4.
            string said = game.Cut(1, 2, 5, 6, 7, 8, 9, 10, 11, 12) + game.Do("wait 0.5");
            Assert.Contains("Level Completed", said);
            Assert.DoesNotContain("Level Failed", said);
        }
        using Game again = new Game(unlockedLevel: 36);
        again.Play(7);
        // Cutting wire 3 alone fails at once.
        Assert.Contains("Level Failed", again.Cut(3));
    }

    [Fact]
    public void LiddedMissions_9WinsOnTheTransistorWiresFailsOnWire12And12NeedsScrew15()
    {
        using (Game game = new Game(unlockedLevel: 36))
        {
            game.Play(9);
            // Mission 9's five screws take off the lid before any wire.
            game.Unscrew(1, 2, 3, 4, 5);
            string said = game.Cut(6, 7, 8) + game.Do("wait 0.5");
            Assert.Contains("Level Completed", said);
            Assert.DoesNotContain("Level Failed", said);
        }
        using (Game again = new Game(unlockedLevel: 36))
        {
            again.Play(9);
            again.Unscrew(1, 2, 3, 4, 5);
            Assert.Contains("Level Failed", again.Cut(12));
        }
        using Game twelve = new Game(unlockedLevel: 36);
        twelve.Play(12);
        // Mission 12 has 24 screws. All but 15 still leave the lid on, and screw 15 alone then
        // lifts it.
        twelve.Unscrew(Enumerable.Range(1, 24).Where(id => id != 15).ToArray());
        Assert.Equal(LevelPrototype.levelState.Default, twelve.Level.level_state);
        twelve.Unscrew(15);
        Assert.Equal(LevelPrototype.levelState.UnlidOne, twelve.Level.level_state);
    }

    [Fact]
    public void JammerMission3_NeedsGsmJammedWithinTheFirst20Seconds()
    {
        using (Game game = new Game(unlockedLevel: 36))
        {
            game.Play(3);
            // GSM jammed at the start lets the 21 s pass; cutting wire 3 then wins.
            string said = game.Do("tap JammerButton", "tap GSM", "wait 21") + game.Cut(3) + game.Do("wait 0.5");
            Assert.Contains("Level Completed", said);
            Assert.DoesNotContain("Level Failed", said);
        }
        using Game again = new Game(unlockedLevel: 36);
        again.Play(3);
        // Without the jammer, waiting 21 s alone fails the mission.
        Assert.Contains("Level Failed", again.Do("wait 21"));
    }

    [Fact]
    public void TimedSequenceMission22_WinsWithEachWireInItsWindowAndFailsOnAnEarlyCut()
    {
        using (Game game = new Game(unlockedLevel: 36))
        {
            game.Play(22);
            // Cuts fall about 4, 7, 10, 13 and 16 s after the level opens, in the order 2, 4, 3,
            // 5, 1.
            string said = game.Do("wait 4") + game.Cut(2);
            foreach (int wire in new[] { 4, 3, 5, 1 })
            {
                said += game.Do("wait 3") + game.Cut(wire);
            }
            said += game.Do("wait 0.5");
            Assert.Contains("Level Completed", said);
            Assert.DoesNotContain("Level Failed", said);
        }
        using Game again = new Game(unlockedLevel: 36);
        again.Play(22);
        // Wire 4 cut at the start, before its window, fails.
        Assert.Contains("Level Failed", again.Cut(4));
    }
}
