using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class TurntableThemeTests
{
    [Fact]
    public void StarSpinCostsItsPriceAndTheTipsShowTheReward()
    {
        using (GameRun run = OfferPlay.MainMenuWithTabs())
        {
            OfferPlay.SpinByVideoUntil(run, "starNum", 100);

            string output = run.Play("wait 6", "tap group_Main_Turntable", "wait 1", "show", "tap btn_Free", "wait 0.5", "show", "wait 7", "show");
            string before = output.Substring(0, output.IndexOf("> tap btn_Free"));
            string spinning = output.Substring(0, output.IndexOf("> wait 7"));
            int stars = OfferPlay.Number(before, "starNum");
            int diamonds = OfferPlay.Number(before, "DiamondNum");
            Assert.Equal("100", GameRun.Label(before, "starSpriteLabel_Price"));
            Assert.Equal("20", GameRun.Label(before, "Turntable_TimesRemain_2"));
            Assert.Equal(stars - 100, OfferPlay.Number(spinning, "starNum"));
            Assert.Equal("19", GameRun.Label(spinning, "Turntable_TimesRemain_2"));

            // after the wheel stops: the tips view shows the reward, its count rose, the next spin costs 200
            Assert.Contains("TurntableTipsViewModule", GameRun.Views(output));
            Assert.Equal("200", GameRun.Label(output, "starSpriteLabel_Price"));
            string num = GameRun.Label(output, "Num");
            Assert.StartsWith("X ", num);
            int got = int.Parse(num.Substring(2));
            int starsGot = OfferPlay.Number(output, "starNum") - (stars - 100);
            int diamondsGot = OfferPlay.Number(output, "DiamondNum") - diamonds;
            // stars, diamonds, or pieces/a role (neither count)
            Assert.True((starsGot == got && diamondsGot == 0) || (starsGot == 0 && diamondsGot == got) || (starsGot == 0 && diamondsGot == 0),
                "reward " + num + " gave stars " + starsGot + ", diamonds " + diamondsGot);
        }
    }

    [Fact]
    public void TheTwentyFirstSpinOfADayIsRefusedUntilTheNextDay()
    {
        using (GameRun run = OfferPlay.MainMenuWithTabs())
        {
            // twenty star spins cost 21000 stars: the day's count is set to twenty in the profile
            string file = Path.Combine(run.PrefsDir, "playerprefs.json");
            JsonNode prefs = JsonNode.Parse(File.ReadAllText(file));
            prefs["ints"]["Prefs_TurnTimes"] = 20;
            File.WriteAllText(file, prefs.ToJsonString());

            string output = run.Play("wait 6", "show", "tap group_Main_Turntable", "wait 1", "show");
            Assert.Contains("tap: no active object named group_Main_Turntable", output);
            Assert.DoesNotContain("m_TurntableViewModule", GameRun.Views(output));
            Assert.Null(GameRun.Label(output, "group_Main_Turntable_Remain"));

            // on a new day the spins start again
            prefs = JsonNode.Parse(File.ReadAllText(file));
            prefs["strings"]["Prefs_TurntabelDataTime"] = "2000-01-01";
            File.WriteAllText(file, prefs.ToJsonString());
            output = run.Play("wait 6", "tap group_Main_Turntable", "wait 1", "show");
            Assert.Equal("20/20", GameRun.Label(output, "group_Main_Turntable_Remain"));
            Assert.Equal("100", GameRun.Label(output, "starSpriteLabel_Price"));
        }
    }

    [Fact]
    public void UnlockedThemeTakesItsDiamondsAndTheNextRunUsesIt()
    {
        using (GameRun run = OfferPlay.MainMenuWithTabs())
        {
            string output = run.Play("wait 6", "tap btn_Theme", "wait 1", "show");
            Assert.Contains("ThemeUIViewModule", GameRun.Views(output));
            Assert.Equal(new[] { "Classic", "Night" }, GameRun.Labels(output, "Theme_name"));
            Assert.Equal("100", GameRun.Label(output, "Theme_unlockCost"));

            int diamonds = OfferPlay.Number(OfferPlay.SpinByVideoUntil(run, "DiamondNum", 100), "DiamondNum");
            output = run.Play("wait 6", "tap btn_Theme", "wait 1", "tap ThemeItem(Clone)", "wait 1", "tap btn_ThemeUnlock", "wait 1",
                "tap btn_ThemeSelect", "wait 1", "show", "tap Btn_InfiniteStart", "wait 3");
            Assert.Equal(diamonds - 100, OfferPlay.Number(output, "DiamondNum"));
            Assert.Contains("event Theme_gamestart label=2", output);
        }
    }

    [Fact]
    public void ThemeWithoutTheDiamondsStaysLockedAndTheRunKeepsTheOldOne()
    {
        using (GameRun run = OfferPlay.MainMenuWithTabs())
        {
            string output = run.Play("wait 6", "tap btn_Theme", "wait 1", "tap ThemeItem(Clone)", "wait 1", "tap btn_ThemeUnlock", "wait 1",
                "show", "tap btn_ThemeSelect", "tap Btn_InfiniteStart", "wait 3");
            Assert.Contains("Not enough diamonds", output);
            Assert.Contains("tap: no active object named btn_ThemeSelect", output);
            Assert.Contains("event Theme_gamestart label=1", output);
        }
    }
}
