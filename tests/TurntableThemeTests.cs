using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class TurntableThemeTests
{
    /// <summary>
    /// What a wheel prize can add to: stars, diamonds, role pieces and roles unlocked, from the profile.
    /// </summary>
    static int[] Holdings(GameRun run)
    {
        JsonNode ints = JsonNode.Parse(File.ReadAllText(Path.Combine(run.PrefsDir, "playerprefs.json")))["ints"];
        Func<string, int> get = key => ints[key] == null ? 0 : (int)ints[key];
        int pieces = 0, roles = 0;
        for (int id = 1; id <= 4; id++)
        {
            pieces += get("Prefs_RoleAttr_Piece_" + id);
            roles += get("Prefs_RoleUnlocked_" + id);
        }
        return new[] { get("StarCount"), get("Diamond"), pieces, roles };
    }

    /// <summary>
    /// The prize the tips show ("X n") was granted and nothing else: n stars, n diamonds or n pieces;
    /// or a role: it is unlocked (taking its star price when the stars suffice), or, one already
    /// unlocked, gets pieces.
    /// </summary>
    static void AssertPrizeGranted(string shown, int[] before, int[] after)
    {
        int n = int.Parse(shown.Substring(2));
        int stars = after[0] - before[0], diamonds = after[1] - before[1], pieces = after[2] - before[2], roles = after[3] - before[3];
        bool granted = (stars == n && diamonds == 0 && pieces == 0 && roles == 0)
            || (stars == 0 && diamonds == n && pieces == 0 && roles == 0)
            || (stars == 0 && diamonds == 0 && pieces == n && roles == 0)
            || (n == 1 && diamonds == 0 && ((roles == 1 && pieces == 0 && stars <= 0) || (roles == 0 && pieces > 0 && stars == 0)));
        Assert.True(granted, "prize " + shown + " gave stars " + stars + ", diamonds " + diamonds + ", pieces " + pieces + ", roles " + roles);
    }

    [Fact]
    public void SpinsCostTheirPriceAndPayThePrizeTheTipsShowAlone()
    {
        using (GameRun run = OfferPlay.MainMenuWithTabs())
        {
            ChestTests.SetPrefs(run, "StarCount=100");
            int[] before = Holdings(run);
            string output = run.Play("wait 6", "tap group_Main_Turntable", "wait 1", "show", "tap btn_Free", "wait 0.5", "show", "wait 7", "show");
            string offered = output.Substring(0, output.IndexOf("> tap btn_Free"));
            string spinning = output.Substring(0, output.IndexOf("> wait 7"));
            Assert.Equal("100", GameRun.Label(offered, "starSpriteLabel_Price"));
            Assert.Equal("20", GameRun.Label(offered, "Turntable_TimesRemain_2"));
            Assert.Equal(0, OfferPlay.Number(spinning, "starNum"));
            Assert.Equal("19", GameRun.Label(spinning, "Turntable_TimesRemain_2"));

            // after the wheel stops: the tips view shows the prize, the next spin costs 200
            Assert.Contains("TurntableTipsViewModule", GameRun.Views(output));
            Assert.Equal("200", GameRun.Label(output, "starSpriteLabel_Price"));
            before[0] -= 100;
            AssertPrizeGranted(GameRun.Label(output, "Num"), before, Holdings(run));

            // a spin by video is free, and pays its prize alone (not the main menu video's 100 stars)
            before = Holdings(run);
            output = run.Play("wait 6", "tap group_Main_Turntable", "wait 1", "tap btn_Video", "wait 7", "show");
            Assert.Contains("TurntableTipsViewModule", GameRun.Views(output));
            AssertPrizeGranted(GameRun.Label(output, "Num"), before, Holdings(run));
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

            ChestTests.SetPrefs(run, "Diamond=100");
            int diamonds = 100;
            output = run.Play("wait 6", "tap btn_Theme", "wait 1", "tap ThemeItem(Clone)", "wait 1", "tap btn_ThemeUnlock", "wait 1",
                "tap btn_ThemeSelect", "wait 1", "show", "tap Btn_InfiniteStart", "wait 3");
            Assert.Equal(diamonds - 100, OfferPlay.Number(output, "DiamondNum"));
            Assert.Contains("event Theme_gamestart label=2", output);
        }
    }

    [Fact]
    public void TheSelectButtonActsOnTheThemeCentredWhenThePageOpens()
    {
        using (GameRun run = OfferPlay.MainMenuWithTabs())
        {
            // Night is in use; the page opens centred on Classic, and its select button takes Classic back
            ChestTests.SetPrefs(run, "Prefs_ThemeUnlock_2=1", "Prefs_CurTheme=2");
            string output = run.Play("wait 6", "tap btn_Theme", "wait 1", "tap btn_ThemeSelect", "wait 1", "tap Btn_InfiniteStart", "wait 3");
            Assert.Contains("event Theme_gamestart label=1", output);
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
