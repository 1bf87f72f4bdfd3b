/*
 * Each test plays level 1 through first, so a saved prefs file exists, then edits that JSON
 * between Play calls. Each Play is a separate host process on the same profile folder, so an edit
 * made between calls is in the file when the next process starts. Label and Views read only the
 * last `show` of an output, so tests cut the output at an echoed command to inspect an earlier
 * screen. Prefs reads back what the game saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The ladder (league), closed to the player by the code: the main menu and runs call into it, and
/// its view opens from the main menu when a season result is pending (a profile whose ladder was
/// open, written here into the saved prefs).
/// </summary>
public class LadderTests
{
    /// <summary>
    /// Sets these int prefs in the profile's saved prefs file.
    /// </summary>
    static void SetInts(GameRun run, params (string key, int value)[] values)
    {
        // The file must already exist and hold an ints object, or parsing or indexing fails, so a
        // Play has to run first, as in PendingResult. Keys already present are overwritten,
        // missing ones added, and other keys are kept.
        string path = Path.Combine(run.PrefsDir, "playerprefs.json");
        JsonNode prefs = JsonNode.Parse(File.ReadAllText(path));
        foreach ((string key, int value) in values)
        {
            prefs["ints"][key] = value;
        }
        File.WriteAllText(path, prefs.ToJsonString());
    }

    /// <summary>
    /// Parses the file anew on each call, so it reflects the last Play's save; a key the game never
    /// wrote reads as null.
    /// </summary>
    static JsonNode Prefs(GameRun run)
    {
        return JsonNode.Parse(File.ReadAllText(Path.Combine(run.PrefsDir, "playerprefs.json")));
    }

    /// <summary>
    /// A profile past level 1 with the theme tab open and last season's result waiting.
    /// </summary>
    static void PendingResult(GameRun run, int lastTier, int tier, int type, int rewardID)
    {
        // Finishing level 1 and reaching the main menu leaves the profile past level 1 and writes
        // the prefs file that SetInts edits.
        run.Play(GameRun.ToMainMenu);
        // The next Play starts from these values: for example lastTier 1, tier 2, type 0, rewardID
        // 1 gives the promotion screen asserted below, titled Silver Ⅱ, with a Silver chest to
        // claim.
        SetInts(run, ("btn_ThemeView", 1), ("Prefs_Ladder_ShowRewardLadderID", lastTier), ("Prefs_LadderID", tier),
            ("Prefs_Ladder_ShowRewardType", type), ("Prefs_Ladder_ShowRewardID", rewardID));
    }

    [Fact]
    public void MainMenuAndRunsKeepTheLadderClosedWithoutFaults()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.PlayFromMainMenu();
            // A second process on the same profile taps HAND to start a run and launches twice, so
            // both the main menu and a run are exercised.
            output += run.Play("wait 4", "tap HAND", "wait 2", "touch", "wait 1.2", "touch", "wait 1.2", "show");
            Assert.DoesNotContain("[Exception]", output);
            Assert.Contains("PlayViewModule", GameRun.Views(output));
            Assert.DoesNotContain("lbl_Main_Ladder", output);
            // no season is counted while the ladder is closed
            Assert.Null(Prefs(run)["ints"]["Prefs_CurrentSeason"]);
        }
    }

    [Fact]
    public void PendingPromotionOpensTheLadderWithTiersPlayersTimerAndClaimsTheChest()
    {
        using (GameRun run = new GameRun())
        {
            PendingResult(run, 1, 2, 0, 1);
            // now is read after the host has exited, slightly after the host computed its
            // countdown; the ±60 s tolerance below absorbs that gap.
            string output = run.Play("wait 5", "show");
            DateTime now = DateTime.Now;

            Assert.Equal(new List<string> { "WarningViewModule", "LadderUI" }, GameRun.Views(output));
            Assert.Equal("Silver", GameRun.Label(output, "Rank_Title_Text"));
            Assert.Equal("Ⅱ", GameRun.Label(output, "Rank_Rank_Lvl_up"));
            Assert.Equal("×100", GameRun.Label(output, "Rank_Window_StarNum"));
            Assert.Equal("×5", GameRun.Label(output, "Rank_Window_DiamondNum"));
            Assert.Equal(new List<string> { "Promotion zone", "Safe zone" }, GameRun.Labels(output, "RankUI_Bar_Title"));
            Assert.Equal(new List<string> { "×200", "×100" }, GameRun.Labels(output, "RankUI_Bar_Stars_Num"));
            // Fifteen rows ranked 1 to 15, points in non-increasing order, with the player's own
            // row, named Me, last.
            List<string> ranks = GameRun.Labels(output, "Rank_Player_Rank");
            Assert.Equal(Enumerable.Range(1, 15).Select(i => i.ToString()), ranks);
            List<int> points = GameRun.Labels(output, "Rank_Player_Point").Select(int.Parse).ToList();
            Assert.Equal(points.OrderByDescending(p => p), points);
            Assert.Equal("Me", GameRun.Labels(output, "Rank_Player_Name").Last());

            // the season ends on the coming Monday at midnight
            Match time = Regex.Match(GameRun.Label(output, "Rank_Title_TimeText"), @"^(\d+)d (\d+)h (\d+)m (\d+)s$");
            Assert.True(time.Success);
            TimeSpan left = new TimeSpan(int.Parse(time.Groups[1].Value), int.Parse(time.Groups[2].Value),
                int.Parse(time.Groups[3].Value), int.Parse(time.Groups[4].Value));
            // Days to the next Monday: on a Wednesday (3), (1 - 3 + 7) % 7 = 5; on a Monday it is
            // 0, giving today's midnight, which the check below moves a week on.
            DateTime monday = now.Date.AddDays(((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7);
            if (monday <= now)
            {
                monday = monday.AddDays(7);
            }
            Assert.InRange((monday - now - left).TotalSeconds, -60, 60);

            // Claiming opens the chest view, and the game saves -1 under
            // Prefs_Ladder_ShowRewardID, read from the file after this process ends.
            output = run.Play("wait 5", "tap Rank_BtnReceive", "wait 3", "show");
            Assert.Contains("OpenBoxViewModule", GameRun.Views(output));
            Assert.Equal("Silver chest", GameRun.Label(output, "lbl_BoxName"));
            Assert.Equal(-1, (int)Prefs(run)["ints"]["Prefs_Ladder_ShowRewardID"]);

            // With the reward marked taken, a fresh process on the same profile shows the main
            // menu without the ladder.
            output = run.Play("wait 5", "show");
            Assert.DoesNotContain("LadderUI", GameRun.Views(output));
            Assert.Contains("GameStartViewModule", GameRun.Views(output));
        }
    }

    [Fact]
    public void DropWithoutAChestShowsBothTiersAndClaimOpensNoChest()
    {
        using (GameRun run = new GameRun())
        {
            // lastTier 2 and tier 1 is a drop from Ⅱ to Ⅰ; with type 2 and rewardID 6 the claim
            // opens no chest.
            PendingResult(run, 2, 1, 2, 6);
            string output = run.Play("wait 5", "show", "tap Rank_BtnReceive", "wait 2", "show", "tap Rank_Btn_Close", "wait 2", "show");
            // Cutting at the first claim command leaves the first show as the last one, so the
            // labels read are the result screen's.
            string result = output.Substring(0, output.IndexOf("> tap Rank_BtnReceive"));

            Assert.Equal("Bronze", GameRun.Label(result, "Rank_Title_Text"));
            Assert.Equal("Ⅰ", GameRun.Label(result, "Rank_Rank_Lvl"));
            Assert.Equal("Ⅱ", GameRun.Label(result, "Rank_Rank_Lvl_down"));
            Assert.Equal("×50", GameRun.Label(result, "Rank_Window_StarNum"));
            // tier 1 keeps all 15 in the promotion and safe zones: no drop bar
            Assert.Equal(2, GameRun.Labels(result, "RankUI_Bar_Title").Count);

            // The show between claim and close: the ladder is still open but its star reward is
            // gone; the full output's last show follows the close.
            string claimed = output.Substring(0, output.IndexOf("> tap Rank_Btn_Close"));
            Assert.Equal(new List<string> { "WarningViewModule", "LadderUI" }, GameRun.Views(claimed));
            Assert.Null(GameRun.Label(claimed, "Rank_Window_StarNum"));
            Assert.Contains("GameStartViewModule", GameRun.Views(output));
            Assert.DoesNotContain("LadderUI", GameRun.Views(output));
            Assert.DoesNotContain("[Exception]", output);
        }
    }
}
