/*
 * Plays the role page, the main menu's star unlock and the next-day gift through GameRun commands,
 * then checks the labels and views each "show" prints and the ints the game saved. Each test seeds
 * the profile first, with ChestTests.ToMainMenuWithPrefs, ChestTests.SetPrefs or
 * GameRun.SeedPrefs, and ChestTests.Shows splits the output into one entry per "show". Several
 * Play calls share one GameRun, so what one call saves is the starting profile of the next call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Roles: the role page (select, unlock, star-up, skills), the main menu's star unlock and the
/// next-day gift role. Profiles are set through the game's own PlayerPrefs keys.
/// </summary>
public class RoleTests
{
    /// <summary>
    /// Reads the saved profile from disk rather than the screen, and returns -1 when the key is
    /// absent under "ints", so a test can tell a key never written from one set to 0.
    /// </summary>
    static int PrefInt(GameRun run, string key)
    {
        JsonNode prefs = JsonNode.Parse(File.ReadAllText(Path.Combine(run.PrefsDir, "playerprefs.json")));
        return prefs["ints"][key] == null ? -1 : (int)prefs["ints"][key];
    }

    [Fact]
    public void TheRolePageShowsTheCardsAndTheChosenRoleIsTheOneTheNextRunBuilds()
    {
        using (GameRun run = new GameRun())
        {
            // The assertions below show Bunny (id 1) as the default choice; the seed unlocks Kitty
            // (id 2) and gives Bunny the 3 pieces behind "3/20".
            ChestTests.ToMainMenuWithPrefs(run, "Prefs_RoleUnlocked_2=1", "Prefs_RoleAttr_Piece_1=3");
            // There are two shows: one right after the page opens, and one after Kitty's card and
            // Use are tapped.
            string output = run.Play("wait 4", "tap btn_Role", "wait 1", "show", "tap RoleItem_2", "wait 0.5", "tap btn_Use", "wait 0.5", "show");
            List<string> shows = ChestTests.Shows(output);
            Assert.Contains("RoleViewModule", GameRun.Views(shows[0]));
            // Each card's name label is named by its state: selected, unlocked but unselected, or
            // locked, listed in card order.
            Assert.Equal(new[] { "Bunny" }, GameRun.Labels(shows[0], "lbl_Name_selected"));
            Assert.Equal(new[] { "Kitty" }, GameRun.Labels(shows[0], "lbl_Name_unselect"));
            Assert.Equal(new[] { "Panda", "Fox" }, GameRun.Labels(shows[0], "lbl_Name_locked"));
            Assert.Equal("Bunny", GameRun.Label(shows[0], "lbl_RoleName"));
            Assert.Equal("3/20", GameRun.Label(shows[0], "lbl_PieceNum"));

            Assert.Equal("Kitty", GameRun.Label(shows[1], "lbl_RoleName"));
            Assert.Equal(new[] { "Kitty" }, GameRun.Labels(shows[1], "lbl_Name_selected"));
            Assert.Equal("In use", GameRun.Label(shows[1], "lbl_InUse"));
            // the run builds its role from this key (ZGameController.OnSingleBegin -> PlayerController.Building)
            Assert.Equal(2, PrefInt(run, "LastPlayRoleId"));
        }
    }

    [Fact]
    public void PiecesUnlockARoleAndRaiseItsStarsAndASkillGoesUpOnlyToItsCap()
    {
        using (GameRun run = new GameRun())
        {
            // Kitty needs 20 pieces (has 19, then 25); Bunny's star-up takes 20 and lifts the skill cap from 2 to 3
            ChestTests.ToMainMenuWithPrefs(run, "Prefs_RoleAttr_Piece_2=19", "Prefs_RoleAttr_Piece_1=30");
            // With 19 of 20 pieces, tapping Unlock changes nothing: the counter, the Unlock label
            // and the locked list all stay as they were.
            string output = run.Play("wait 4", "tap btn_Role", "wait 1", "tap RoleItem_2", "wait 0.5", "tap btn_Unlock", "wait 0.5", "show");
            Assert.Equal("19/20", GameRun.Label(output, "lbl_PieceNum"));
            Assert.Equal("Unlock", GameRun.Label(output, "lbl_Unlock"));
            Assert.Contains("Kitty", GameRun.Labels(output, "lbl_Name_locked"));

            // Raising Kitty to 25 pieces between plays lets the same unlock path succeed on the
            // next start.
            ChestTests.SetPrefs(run, "Prefs_RoleAttr_Piece_2=25");
            // There are four shows: after Kitty's unlock, after two skill taps on Bunny, after
            // Bunny's star-up, and after one more skill tap.
            output = run.Play("wait 4", "tap btn_Role", "wait 1", "tap RoleItem_2", "wait 0.5", "tap btn_Unlock", "wait 0.5", "show",
                "tap RoleItem_1", "wait 0.5", "tap btn_Skill_1", "wait 0.5", "tap btn_Skill_1", "wait 0.5", "show",
                "tap btn_StarUp", "wait 1.5", "show", "tap btn_Skill_1", "wait 0.5", "show");
            List<string> shows = ChestTests.Shows(output);
            // The unlock took 20 of Kitty's 25 pieces, leaving 25 - 20 = 5.
            Assert.Equal("5/20", GameRun.Label(shows[0], "lbl_PieceNum"));
            Assert.Contains("Kitty", GameRun.Labels(shows[0], "lbl_Name_unselect"));
            Assert.Equal("Use", GameRun.Label(shows[0], "lbl_Use"));

            // Two taps end at the cap of 2, and the level-up label is gone, so the cap stops
            // further taps.
            Assert.Equal("Lv 2/2", GameRun.Label(shows[1], "lbl_Skill_1"));
            Assert.Null(GameRun.Label(shows[1], "lbl_SkillUp_1"));
            // Before star-up, Bunny's counter reads 30/20: pieces above the need are kept and not
            // spent.
            Assert.Equal("30/20", GameRun.Label(shows[1], "lbl_PieceNum"));

            // Star-up spends 20 of the 30 pieces (10 left), the next star needs 40, and every
            // skill cap rises to 3.
            Assert.Equal("10/40", GameRun.Label(shows[2], "lbl_PieceNum"));
            Assert.Equal("Lv 2/3", GameRun.Label(shows[2], "lbl_Skill_1"));
            Assert.Equal("Lv 1/3", GameRun.Label(shows[2], "lbl_Skill_2"));
            // The tap that was refused at 2/2 now lands at 3/3.
            Assert.Equal("Lv 3/3", GameRun.Label(shows[3], "lbl_Skill_1"));
        }
    }

    [Fact]
    public void TheMainMenuUnlockButtonSpendsStarsOnTheShownRoleAndRefusesWithTooFew()
    {
        using (GameRun run = new GameRun())
        {
            // Panda (its pieces already in) is shown on the main menu; its star price is 300
            string[] showPanda = new[] { "wait 4", "tap btn_Role", "wait 1", "tap RoleItem_3", "wait 0.5", "tap btn_Use", "wait 0.5",
                "tap btn_Main", "wait 1", "show", "tap UnlockButton", "wait 1", "show" };
            // right after a run, in the same game: the main menu has its roles again
            run.SeedPrefs(new Dictionary<string, int> { { "Prefs_RoleUnlocked_3", 1 }, { "StarCount", 250 } });
            // Panda costs 300 stars and the seed gives 250, so the unlock is refused and the star
            // count stays at 250.
            List<string> shows = ChestTests.Shows(run.PlayFromMainMenu(showPanda));
            Assert.Equal("300", GameRun.Label(shows[0], "CostNum"));
            Assert.Equal("250", GameRun.Label(shows[1], "starNum"));
            Assert.Equal("Not enough stars", GameRun.Label(shows[1], "PomptLabel"));

            ChestTests.SetPrefs(run, "StarCount=350", "Prefs_roleSelectedID=1", "LastPlayRoleId=1");   // back on Bunny
            // Play here, not PlayFromMainMenu: the profile written above, with 350 stars, is the
            // one restarted.
            shows = ChestTests.Shows(run.Play(showPanda));
            Assert.Equal("300", GameRun.Label(shows[0], "CostNum"));
            Assert.Equal("Unlock", GameRun.Label(shows[0], "UnlockLebal"));
            // The unlock spends 350 - 300 = 50 stars, and the Unlock label disappears.
            Assert.Equal("50", GameRun.Label(shows[1], "starNum"));
            Assert.Null(GameRun.Label(shows[1], "UnlockLebal"));
        }
    }

    [Fact]
    public void TheNextDayGiftRoleIsGivenOnlyOnceADayHasPassedSinceTheFirstLogin()
    {
        // the game keys the gift on PlayerPrefs "FirstLoginTime" (yyyy-MM-dd HH:mm:ss, device clock) + 24 h
        using (GameRun run = new GameRun())
        {
            // With a first login 23 h ago, the gift is due in 1 h; the seconds that pass during
            // the run make the countdown read 00:59:xx.
            ChestTests.ToMainMenuWithPrefs(run, "FirstLoginTime=" + DateTime.Now.AddHours(-23).ToString("yyyy-MM-dd HH:mm:ss"));
            string output = run.Play("wait 4", "show", "tap NextDayButton", "wait 1", "show");
            List<string> shows = ChestTests.Shows(output);
            Assert.StartsWith("00:59:", GameRun.Label(shows[0], "NextDayLabel"));
            Assert.Contains("RoleLockViewModule", GameRun.Views(shows[1]));
            Assert.Equal("Come back tomorrow for a gift role", GameRun.Label(shows[1], "RoleLockLabel1"));
            // The Get button label is absent, so the gift can't be claimed yet.
            Assert.Null(GameRun.Label(shows[1], "RoleLockButtonLabel"));
            // A value of -1 means PullNextDay was never written, not that it is 0.
            Assert.Equal(-1, PrefInt(run, "PullNextDay"));

            // Moving the first login to 25 h ago puts the gift past due on the next start.
            ChestTests.SetPrefs(run, "FirstLoginTime=" + DateTime.Now.AddHours(-25).ToString("yyyy-MM-dd HH:mm:ss"));
            output = run.Play("wait 4", "show", "tap NextDayButton", "wait 1", "show", "tap RoleLockButton", "wait 1", "show");
            shows = ChestTests.Shows(output);
            Assert.Equal("Next-day gift", GameRun.Label(shows[0], "NextDayLabel"));
            Assert.Equal("Get it", GameRun.Label(shows[1], "RoleLockButtonLabel"));
            // Tapping Get closes the lock view and stores PullNextDay as 1.
            Assert.DoesNotContain("RoleLockViewModule", GameRun.Views(shows[2]));
            Assert.Equal(1, PrefInt(run, "PullNextDay"));

            // Once the gift is claimed, the next start shows no next-day label at all.
            output = run.Play("wait 4", "show");
            Assert.Null(GameRun.Label(output, "NextDayLabel"));
        }
    }
}
