using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// After a run: respawn (video, diamonds, skip), the result screen, the score chest and share.
/// </summary>
public class AfterRunTests
{
    /// <summary>
    /// A fresh profile's level 1 with no touch: the start cannon blows up and the respawn view is open.
    /// </summary>
    static readonly string[] DieInLevel1 = new[] { "wait 4", "wait 4" };

    /// <summary>
    /// Level 1 played through, up to its result screen.
    /// </summary>
    static readonly string[] Level1Result = GameRun.ToMainMenu.Take(GameRun.ToMainMenu.Length - 2).ToArray();

    [Fact]
    public void VideoRespawnContinuesTheRun()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play(DieInLevel1.Concat(new[] { "show", "tap Btn_AD", "wait 2", "show" }).ToArray());

            Assert.Contains("RespawnViewModule", GameRun.Views(output.Substring(0, output.LastIndexOf("> tap Btn_AD"))));
            Assert.Contains("mimosdk:RewardVideoCompleteEvent", output);
            Assert.DoesNotContain("RespawnViewModule", GameRun.Views(output));
            Assert.DoesNotContain("ReportViewModule", GameRun.Views(output));
            Assert.Contains("PlayViewModule", GameRun.Views(output));
        }
    }

    [Fact]
    public void SkipOpensTheResultAndRetryStartsANewRun()
    {
        using (GameRun run = new GameRun())
        {
            string skipped = run.Play(DieInLevel1.Concat(new[] { "tap Btn_Skip", "wait 1", "show" }).ToArray());
            Assert.Contains("ReportViewModule", GameRun.Views(skipped));
            Assert.DoesNotContain("RespawnViewModule", GameRun.Views(skipped));
            Assert.Equal("My score", GameRun.Label(skipped, "lbl_Report_ScoreTitle"));
            Assert.NotNull(GameRun.Label(skipped, "ScoreNumber"));

            // The 7 s countdown skips by itself; retry plays the level again.
            string retried = run.Play(DieInLevel1.Concat(new[] { "wait 8", "show", "tap btn_Restart", "wait 2", "show" }).ToArray());
            Assert.Contains("PlayViewModule", GameRun.Views(retried));
            Assert.DoesNotContain("ReportViewModule", GameRun.Views(retried));
        }
    }

    [Fact]
    public void HomeFromTheResultShowsTheMainMenu()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play(Level1Result.Concat(new[] { "show", "tap btn_Home", "wait 3", "show" }).ToArray());

            Assert.Equal("17", GameRun.Label(output.Substring(0, output.LastIndexOf("> tap btn_Home")), "ScoreNumber"));
            Assert.Contains("GameStartViewModule", GameRun.Views(output));
            Assert.DoesNotContain("ReportViewModule", GameRun.Views(output));
            Assert.Equal("Roles", GameRun.Label(output, "role_name"));
        }
    }

    [Fact]
    public void NextLevelFromTheResultPlaysTheFollowingLevel()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play(Level1Result.Concat(new[] { "tap btn_Next", "wait 1" })
                .Concat(Enumerable.Repeat(new[] { "touch", "wait 1.2" }, 8).SelectMany(x => x)).Concat(new[] { "wait 2", "show" }).ToArray());

            Assert.Contains("ReportViewModule", GameRun.Views(output));
            Assert.Equal("1-2", GameRun.Label(output, "lbl_LevelName"));
        }
    }

    [Fact]
    public void DiamondRespawnCostsFiveThenTenAndIsRefusedWithTooFew()
    {
        using (GameRun run = new GameRun())
        {
            // No diamonds yet: refused, the "not enough" label flashes and the view stays.
            string refused = run.Play(DieInLevel1.Concat(new[] { "show", "tap Btn_Gold", "wait 0.3", "show" }).ToArray());
            Assert.Equal("-5", GameRun.Label(refused, "lbl_Gold"));
            Assert.Equal("Not enough diamonds", GameRun.Label(refused, "lbl_NotGold"));
            Assert.Contains("RespawnViewModule", GameRun.Views(refused));

            // The day's share gives 10 diamonds; the next death's diamond respawn takes 5 and goes on,
            // and the death after that asks 10.
            string output = run.Play(Level1Result.Concat(new[] { "tap btn_Share", "wait 3", "tap btn_Restart" })
                .Concat(DieInLevel1).Concat(new[] { "show", "tap Btn_Gold", "wait 2", "show", "wait 8", "show" }).ToArray());
            string before = output.Substring(0, output.LastIndexOf("> tap Btn_Gold"));
            string paid = output.Substring(0, output.LastIndexOf("> wait 8"));
            Assert.Equal("10", GameRun.Label(before, "DiamondNum"));
            Assert.Equal("5", GameRun.Label(paid, "lbl_Play_Diamond"));
            Assert.DoesNotContain("RespawnViewModule", GameRun.Views(paid));
            Assert.Contains("PlayViewModule", GameRun.Views(paid));
            Assert.Contains("RespawnViewModule", GameRun.Views(output));
            Assert.Equal("-10", GameRun.Label(output, "lbl_Gold"));
        }
    }

    [Fact]
    public void ShareShowsTheCardAndRewardsOnceADay()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play(Level1Result.Concat(new[] { "tap btn_Share", "wait 0.5", "show" }).ToArray());
            Assert.Contains("ShareViewModule", GameRun.Views(output));
            Assert.Equal(new[] { "17", "17" }, GameRun.Labels(output, "ScoreNumber"));
            Assert.Equal("Challenge me!", GameRun.Label(output, "ChallengeMe"));

            string second = run.Play(Level1Result.Concat(new[] { "tap btn_Share", "wait 3", "tap btn_Share", "wait 3", "tap btn_Home", "wait 3", "show" }).ToArray());
            Assert.DoesNotContain("ShareViewModule", GameRun.Views(second));
            Assert.Equal("10", GameRun.Label(second, "DiamondNum"));
        }
    }

    [Fact]
    public void AnEndlessScoreOverTheFirstChestOpensItAndItsButtonGrantsTheReward()
    {
        using (GameRun run = new GameRun())
        {
            run.Play(GameRun.ToMainMenu);
            // An endless run from the main menu; the day's video respawns carry it up past the first chest's score.
            string[] respawns = Enumerable.Repeat(new[] { "wait 1", "tap Btn_AD" }, 40).SelectMany(x => x).ToArray();
            string output = run.Play(new[] { "wait 5", "tap HAND" }.Concat(respawns)
                .Concat(new[] { "wait 12", "show", "tap btn_ChestFirst", "wait 1.5", "tap btn_Yes", "wait 2", "show" }).ToArray());

            string chest = output.Substring(0, output.LastIndexOf("> tap btn_ChestFirst"));
            Assert.Contains("ChestViewModule", GameRun.Views(chest));
            // The server config allows 3 video respawns a day: the 4th death offers no video.
            Assert.Equal(3, chest.Split("event Revive_VIDEO").Length - 1);
            Assert.Equal(new[] { "WarningViewModule", "ReportViewModule" }, GameRun.Views(output));

            // Its reward is 50 stars or 5 diamonds, there on the main menu.
            string home = run.Play("wait 5", "tap HAND", "wait 1", "show");
            Assert.True(GameRun.Label(home, "lbl_Play_Star") == "50" || GameRun.Label(home, "lbl_Play_Diamond") == "5", GameRun.LastShow(home));
        }
    }

    [Fact]
    public void TheDaysVideoRespawnsComeBackOnANewDay()
    {
        using (GameRun run = new GameRun())
        {
            // the day of the last video respawns, as the game keys it (NewDay.VideoRespawnDay)
            Func<DateTime, string> day = d => string.Format("{0}_{1}_{2}", d.Year, d.Month, d.Day);
            string[] dieAndTakeTheVideo = new[] { "wait 5", "tap HAND", "wait 8", "tap Btn_AD", "wait 1" };
            ChestTests.ToMainMenuWithPrefs(run, "VideoRespawn_=0", "VideoRespawnDay=" + day(DateTime.Now));
            Assert.Contains("tap: no active object named Btn_AD", run.Play(dieAndTakeTheVideo));

            ChestTests.SetPrefs(run, "VideoRespawnDay=" + day(DateTime.Now.AddDays(-1)));
            Assert.Contains("event Revive_VIDEO", run.Play(dieAndTakeTheVideo));
        }
    }

    [Theory]
    [InlineData("1")]
    [InlineData("\"1\"")]   // the same limit as a JSON string
    public void TheConfigServerSetsTheDaysVideoRespawns(string limit)
    {
        using (GameRun run = new GameRun())
        {
            // a copy of the stock answers where one video respawn a day is allowed, not 3
            string stock = Path.Combine(GameRun.Root(), "stubs", "server");
            run.Server = Path.Combine(run.PrefsDir, "server");
            foreach (string file in Directory.GetFiles(stock, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(run.Server, Path.GetRelativePath(stock, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.WriteAllText(copy, File.ReadAllText(file).Replace("\"Max_RespanwTimes\": 3", "\"Max_RespanwTimes\": " + limit));
            }
            run.Play(GameRun.ToMainMenu);
            string[] respawns = Enumerable.Repeat(new[] { "wait 1", "tap Btn_AD" }, 12).SelectMany(x => x).ToArray();
            string output = run.Play(new[] { "wait 5", "tap HAND" }.Concat(respawns).ToArray());
            Assert.Equal(1, output.Split("event Revive_VIDEO").Length - 1);
        }
    }
}
