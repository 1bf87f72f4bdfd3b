/*
 * Tests settings, language, audio, exit, rate, video stars, stamina and prompts by playing taps
 * through GameRun and reading the labels each "show" prints. Most tests call Play again on the
 * same GameRun, which restarts the game on the profile the last call saved, to check that a choice
 * outlives a restart. EachShow turns an output with several shows into one label value per show.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Settings, language, audio, exit, rate, video stars, stamina and prompts, played through the host.
/// </summary>
public class SettingsTests
{
    /// <summary>
    /// The labels named name in each `show` of an output, in order.
    /// </summary>
    static List<string> EachShow(string output, string name)
    {
        // Every show begins with a "\nviews: " header, so the split puts one show in each piece,
        // and Skip(1) drops the text before the first show. The header is restored so Label parses
        // each piece as it would a whole output. A show without the label gives null, as in the
        // stamina test's second entry.
        return output.Split("\nviews: ").Skip(1).Select(s => GameRun.Label("\nviews: " + s, name)).ToList();
    }

    [Fact]
    public void MusicTurnedOffStaysOffAtTheNextStart()
    {
        using (GameRun run = new GameRun())
        {
            // Tapping the "on" sprite turns music off, so only the Off label is shown.
            string output = run.PlayFromMainMenu("tap Opition", "wait 1", "tap openMusicSprite", "wait 0.5", "show");
            Assert.Equal("Off", GameRun.Label(output, "closeMusicLabel"));

            // This is a fresh start of the same profile, so the Off state must have been saved.
            output = run.Play("wait 4", "tap Opition", "wait 1", "show");
            Assert.Contains("SettingViewModule", GameRun.Views(output));
            Assert.Equal("Off", GameRun.Label(output, "closeMusicLabel"));
            Assert.Null(GameRun.Label(output, "openMusicLabel"));

            // Tapping the "off" sprite turns music back on.
            output = run.Play("wait 4", "tap Opition", "wait 1", "tap closeMusicSprite", "wait 0.5", "show");
            Assert.Equal("On", GameRun.Label(output, "openMusicLabel"));
        }
    }

    [Fact]
    public void ChineseShowsOnTheOpenScreensAndIsKept()
    {
        using (GameRun run = new GameRun())
        {
            // The Chinese labels appear at once, on both the settings page and the main menu
            // behind it.
            string output = run.PlayFromMainMenu("tap Opition", "wait 1", "tap Chinese", "wait 0.5", "show");
            Assert.Equal("音乐", GameRun.Label(output, "musicLabel"));
            Assert.Equal("语言", GameRun.Label(output, "languageLabel"));
            Assert.Equal("点击开始", GameRun.Label(output, "HANDLabel"));
            Assert.Equal("第一章：草原", GameRun.Label(output, "Chapter_Desc"));

            // After a restart the main menu is still in Chinese, so the choice was saved.
            output = run.Play("wait 4", "show");
            Assert.Equal("点击开始", GameRun.Label(output, "HANDLabel"));

            output = run.Play("wait 4", "tap Opition", "wait 1", "tap english", "wait 0.5", "show");
            Assert.Equal("Music", GameRun.Label(output, "musicLabel"));
            Assert.Equal("Tap to start", GameRun.Label(output, "HANDLabel"));
        }
    }

    [Fact]
    public void EscapeShowsTheExitDialogThatPausesUntilCancelAndQuitsOnYes()
    {
        using (GameRun run = new GameRun())
        {
            // Reaching the main menu first lets the next Play start a run by tapping HAND.
            run.Play(GameRun.ToMainMenu);
            // There are three shows: 0.5 s after a touch with the dialog open, 3 s later, and 2 s
            // after Cancel.
            string output = run.Play("wait 4", "tap HAND", "wait 2", "key Escape", "wait 0.5", "touch", "wait 0.5", "show", "wait 3", "show",
                "tap CancelButton", "wait 2", "show");
            List<string> scores = EachShow(output, "lbl_Play_Score");
            Assert.Equal("Quit the game?", GameRun.Label(output.Substring(0, output.IndexOf("> tap CancelButton")), "EndGameTxt"));
            // Equal scores across 3 s show that the dialog pauses the run and that the touch did
            // nothing.
            Assert.Equal(scores[0], scores[1]);
            Assert.True(int.Parse(scores[2]) > int.Parse(scores[1]), "the run goes on after Cancel");
            Assert.DoesNotContain("ExitViewModule", GameRun.Views(output));

            // Yes quits the game, so the tap is echoed but "show" never runs and leaves no ">
            // show" line.
            output = run.Play("wait 4", "key Escape", "wait 0.5", "tap YesButton", "show");
            Assert.Contains("> tap YesButton", output);
            Assert.DoesNotContain("> show", output);
        }
    }

    [Fact]
    public void RateOpensTheStoreAddress()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.PlayFromMainMenu("tap RATE");
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.app", output);
        }
    }

    [Fact]
    public void MainVideoButtonGivesAHundredStarsKeptAtTheNextStart()
    {
        using (GameRun run = new GameRun())
        {
            // The star count goes from 0 to 100 after the video.
            string output = run.PlayFromMainMenu("show", "tap VideoButton", "wait 3", "show");
            Assert.Equal(new List<string> { "0", "100" }, EachShow(output, "starNum"));

            output = run.Play("wait 4", "show");
            Assert.Equal("100", GameRun.Label(output, "starNum"));
        }
    }

    [Fact]
    public void StaminaPopupShowsTheFullCountAndCloses()
    {
        using (GameRun run = new GameRun())
        {
            // The first show has the popup open; after it closes, the full label is gone (null).
            string output = run.PlayFromMainMenu("tap btn_Fatigue", "wait 1", "show", "tap btn_closeFatigue", "wait 0.5", "show");
            Assert.Equal(new List<string> { "Stamina is full", null }, EachShow(output, "lbl_Fatigue_Full"));
            // The count keeps its colour tags, and the test also requires that no exception was
            // logged.
            Assert.Equal("[ffffff]10[ffffff]/10", GameRun.Label(output, "FatigueNum"));
            Assert.DoesNotContain("[Exception]", output);
        }
    }

    [Fact]
    public void SpinWithoutEnoughStarsShowsThePromptWhichHidesAfterAMomentAndRestartsWhenShownAgain()
    {
        using (GameRun run = new GameRun())
        {
            // There are four shows: the prompt, 3 s later hidden, shown again after two more taps,
            // then hidden 3 s later, so each new showing restarts the hide timer.
            string output = run.PlayFromMainMenu("tap group_Main_Turntable", "wait 1", "tap btn_Free", "wait 0.5", "show",
                "wait 3", "show", "tap btn_Free", "wait 1", "tap btn_Free", "wait 1", "show", "wait 3", "show");
            List<string> prompts = EachShow(output, "lbl_Prompt");
            Assert.Equal(new List<string> { "Not enough stars", null, "Not enough stars", null }, prompts);
            // Refused spins are not counted: 20/20 remain.
            Assert.Contains("20/20", EachShow(output, "group_Main_Turntable_Remain").Last());
        }
    }
}
