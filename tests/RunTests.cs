using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// A run: endless and level runs, cannon to cannon, score, death. A fresh profile starts
/// level 1 by itself: cannons at heights 0, 5, 10, 15, 20, 25, 30, a wall sweeping across at 22.5
/// (it crosses the role's line about 8.2 s into the game) and the end marker above 30.
/// </summary>
public class RunTests
{
    /// <summary>
    /// Climbs to the cannon at 20 (landing about 7.8 s into the game).
    /// </summary>
    static readonly string[] ToCannonBelowWall = new[]
    {
        "wait 4", "touch", "wait 1.2", "touch", "wait 1.2", "touch", "wait 1.2", "touch",
    };

    /// <summary>
    /// The output up to the last command line that starts with command.
    /// </summary>
    static string Before(string output, string command)
    {
        return output.Substring(0, output.LastIndexOf("\n> " + command));
    }

    [Fact]
    public void EndlessRunFromMainMenuLaunchesIntoTheNextCannonAndScores()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.PlayFromMainMenu("tap Btn_InfiniteStart", "wait 1", "show", "touch", "wait 2", "show");

            string start = Before(output, "touch");
            Assert.Contains("PlayViewModule", GameRun.Views(start));
            Assert.Contains("PlayViewModule", GameRun.Views(output));
            Assert.DoesNotContain("RespawnViewModule", GameRun.Views(output));
            Assert.True(int.Parse(GameRun.Label(output, "lbl_Play_Score")) > int.Parse(GameRun.Label(start, "lbl_Play_Score")));
        }
    }

    [Fact]
    public void LevelRunFromTheMapReachingItsEndMarkerIsSavedAsCleared()
    {
        // Level 2 from the level map: its prop view, Ready, then cannon to cannon past the end marker.
        using (GameRun run = new GameRun())
        {
            string output = run.PlayFromMainMenu(new[] { "tap lvl_1_2/UIPool_lvlItem/lvlBtn", "wait 1", "tap btn_BuyB", "wait 1" }
                .Concat(Enumerable.Repeat(new[] { "touch", "wait 1.2" }, 8).SelectMany(x => x)).Concat(new[] { "wait 2", "show" }).ToArray());

            Assert.Contains("ReportViewModule", GameRun.Views(output));
            Assert.Equal("1-2", GameRun.Label(output, "lbl_LevelName"));
            // Cleared (unlocked on the map) with its score: 17 climbed is one star on the map.
            string prefs = File.ReadAllText(Path.Combine(run.PrefsDir, "playerprefs.json"));
            Assert.Contains("\"Chapter_ID_2\": 1", prefs);
            Assert.Contains("\"Chapter_ID_2_Data\": \"2|17\"", prefs);
        }
    }

    [Fact]
    public void CannonLeftTooLongExplodesAndOpensTheRespawnView()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play("wait 4", "touch", "wait 1.2", "show", "wait 5", "show");

            Assert.DoesNotContain("RespawnViewModule", GameRun.Views(Before(output, "wait 5")));
            Assert.Contains("BombShink", output);
            Assert.Contains("RespawnViewModule", GameRun.Views(output));
        }
    }

    [Fact]
    public void WallInTheFlightPathKillsTheRole()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play(ToCannonBelowWall.Concat(new[] { "wait 0.55", "touch", "wait 1.5", "show" }).ToArray());

            Assert.Contains("RespawnViewModule", GameRun.Views(output));
            Assert.DoesNotContain("BombShink", output);
        }
    }
}
