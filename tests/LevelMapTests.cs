using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The level map, the props before a level, level boxes and the tutorials. Profiles are
/// seeded with the levels cleared (Chapter_ID_n); a profile with level 1 cleared starts at the
/// main menu with the map. Props open as levels are cleared (GameDefine.KVP_Props): the new cannon
/// after level 1, the aim line after level 2; before a level a prop costs 200 stars (Shop_Config).
/// </summary>
public class LevelMapTests
{
    static Dictionary<string, int> Cleared(int levels, params (string key, int value)[] extra)
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();
        for (int id = 1; id <= levels; id++)
        {
            ints["Chapter_ID_" + id] = 1;
        }
        foreach ((string key, int value) in extra)
        {
            ints[key] = value;
        }
        return ints;
    }

    static string Before(string output, string command)
    {
        return output.Substring(0, output.LastIndexOf("\n> " + command));
    }

    [Fact]
    public void FirstLaunchTutorialAsksForTheTouchThatLaunches()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play("wait 5", "show", "touch", "wait 1.2", "show");

            string first = Before(output, "touch");
            Assert.Contains("TutorialViewModule", GameRun.Views(first));
            Assert.Equal("Tap the screen to launch to the next cannon", GameRun.Label(first, "TutorialUI_lblText"));
            Assert.Equal("0", GameRun.Label(first, "lbl_Play_Score"));
            // the role reached the next cannon: the tutorial is done
            Assert.Equal("1", GameRun.Label(output, "lbl_Play_Score"));
            Assert.DoesNotContain("TutorialViewModule", GameRun.Views(output));
        }
    }

    [Fact]
    public void MapHoldsEveryLevelOfItsOneChapterAndEachPropViewTitlesItsLevel()
    {
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Cleared(11, Enumerable.Range(1, 11).Select(id => ("Key_PathLight" + id, 1)).ToArray()));
            string output = run.Play("wait 4", "show", "tap Chapter_Button_Right", "wait 2", "tap lvl_1_11/UIPool_lvlItem/lvlBtn", "wait 1", "show",
                "tap btn_Close", "wait 0.5", "tap lvl_1_12/UIPool_lvlItem/lvlBtn", "wait 1", "show");

            // the map draws one page of chapter 1: the table's 12 levels, the last open; there is no chapter 2
            string map = Before(output, "tap Chapter_Button_Right");
            Assert.Equal("Chapter 1: Meadow", GameRun.Label(map, "Chapter_Desc"));
            Assert.Equal(Enumerable.Range(1, 12).Select(i => i.ToString()), GameRun.Labels(map, "lvlNum"));
            string first = Before(output, "tap btn_Close");
            Assert.Equal("Chapter 1: Meadow", GameRun.Label(first, "Chapter_Desc"));
            Assert.Equal("Level 11", GameRun.Label(first, "Container_LimitGift_Text"));
            // a second level's prop view in the same session shows its own level
            Assert.Contains("CustomspassViewModule", GameRun.Views(output));
            Assert.Equal("Level 12", GameRun.Label(output, "Container_LimitGift_Text"));
        }
    }

    [Fact]
    public void PropTutorialBeforeLevel2HandsOutTheNewCannonAndReadyUsesIt()
    {
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Cleared(1));
            string output = run.Play("wait 4", "tap lvl_1_2/UIPool_lvlItem/lvlBtn", "wait 3.5", "show", "tap GroupItem1", "wait 0.5", "show",
                "tap btn_BuyB", "wait 1.5", "show");

            string tutorial = Before(output, "tap GroupItem1");
            Assert.Contains("TutorialViewModule", GameRun.Views(tutorial));
            Assert.Equal("Adds a safe cannon ahead", GameRun.Label(tutorial, "TutorialUI_lblText"));
            string chosen = Before(output, "tap btn_BuyB");
            Assert.DoesNotContain("TutorialViewModule", GameRun.Views(chosen));
            Assert.Equal("x1", GameRun.Label(chosen, "GroupItem1_Count"));
            Assert.Equal("0", GameRun.Label(chosen, "starNum"));
            // the run's HUD shows the count left once it is taken: none, so the price
            Assert.Null(GameRun.Label(output, "Prop_NewCannon_Count"));
            Assert.Equal("100", GameRun.Label(output, "Prop_NewCannon_CNumber"));

            // the chosen new cannon is used up when the level starts; the tutorial does not come back
            output = run.Play("wait 4", "tap lvl_1_2/UIPool_lvlItem/lvlBtn", "wait 3.5", "show");
            Assert.DoesNotContain("TutorialViewModule", GameRun.Views(output));
            Assert.Null(GameRun.Label(output, "GroupItem1_Count"));
            Assert.Equal("200", GameRun.Label(output, "GroupItem1_CNumber"));
        }
    }

    [Fact]
    public void ChoosingAPropCostsStarsAndRefusesWhatCannotBePaid()
    {
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Cleared(2, ("StarCount", 300)));
            // buying three new cannons (600 stars) with 300 is refused
            string output = run.Play("wait 4", "tap lvl_1_3/UIPool_lvlItem/lvlBtn", "wait 1", "tap GroupItem1_Add", "wait 0.5", "show",
                "tap btn_BuyB", "wait 0.5", "show");
            Assert.Contains("Customspass_2ViewModule", GameRun.Views(output));
            Assert.Equal("x3", GameRun.Label(output, "jiesuo1"));
            Assert.Equal("600", GameRun.Label(output, "lbl_NumLabel"));
            Assert.Contains("PromptViewModule", GameRun.Views(output));
            Assert.Equal("Not enough stars", GameRun.Label(output, "lbl_Prompt"));
            Assert.Equal("300", GameRun.Label(output, "starNum"));

            // the aim line costs 200 when chosen; the new cannon is then refused with 100 left, the shield is locked
            output = run.Play("wait 4", "tap lvl_1_3/UIPool_lvlItem/lvlBtn", "wait 1", "tap GroupItem2", "wait 0.5",
                "tap GroupItem1", "wait 0.5", "tap GroupItem3", "wait 0.5", "show");
            Assert.Equal("100", GameRun.Label(output, "starNum"));
            Assert.Equal("x1", GameRun.Label(output, "GroupItem2_Count"));
            Assert.Null(GameRun.Label(output, "GroupItem1_Count"));
            Assert.Null(GameRun.Label(output, "GroupItem3_Count"));
            Assert.Equal("Not enough stars", GameRun.Label(output, "lbl_Prompt"));

            // closing the view drops the choice: the bought aim line is kept, not used by the next start
            run.Play("wait 4", "tap lvl_1_3/UIPool_lvlItem/lvlBtn", "wait 1", "tap btn_Close", "wait 0.5",
                "tap lvl_1_3/UIPool_lvlItem/lvlBtn", "wait 1", "tap btn_BuyB", "wait 1.5");
            output = run.Play("wait 4", "tap lvl_1_3/UIPool_lvlItem/lvlBtn", "wait 1", "show");
            Assert.Equal("x1", GameRun.Label(output, "GroupItem2_Count"));
            Assert.Equal("100", GameRun.Label(output, "starNum"));
        }
    }

    [Fact]
    public void ClearedLevelKeepsAsManyCrownsAsItHasStars()
    {
        // level 1's clean run scores 17: one star on the map, one crown in its prop view
        using (GameRun run = new GameRun())
        {
            string output = run.PlayFromMainMenu("tap lvl_1_1/UIPool_lvlItem/lvlStar1", "tap lvl_1_1/UIPool_lvlItem/lvlStar2",
                "tap lvl_1_1/UIPool_lvlItem/lvlBtn", "wait 1", "tap CrownItem1_On", "tap CrownItem2_On", "tap CrownItem3_On");

            Assert.DoesNotContain("no active object named lvl_1_1/UIPool_lvlItem/lvlStar1", output);
            Assert.Contains("no active object named lvl_1_1/UIPool_lvlItem/lvlStar2", output);
            Assert.DoesNotContain("no active object named CrownItem1_On", output);
            Assert.Contains("no active object named CrownItem2_On", output);
            Assert.Contains("no active object named CrownItem3_On", output);
        }
    }

    [Fact]
    public void ClearedLevelBoxOpensOnceAndItsDotShowsTheRewards()
    {
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Cleared(3, ("Key_PathLight1", 1), ("Key_PathLight2", 1)));
            string output = run.Play("wait 5", "show");
            Assert.Contains("OpenBoxViewModule", GameRun.Views(output));
            Assert.Equal("50", GameRun.Label(output, "starNum"));
            Assert.Equal("5", GameRun.Label(output, "DiamondNum"));

            output = run.Play("wait 5", "tap bg_lu_an_3_2", "wait 0.5", "show");
            Assert.DoesNotContain("OpenBoxViewModule", GameRun.Views(output));
            Assert.Contains("LevelBoxViewModule", GameRun.Views(output));
            Assert.Equal("50", GameRun.Label(output, "starNum"));
            Assert.Equal("x50", GameRun.Label(output, "Label_Count1"));
            Assert.Equal("x5", GameRun.Label(output, "Label_Count2"));
        }
    }

    [Fact]
    public void PropTutorialInLevel3StopsTheRunUntilThePropIsUsed()
    {
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Cleared(2));
            string output = run.Play("wait 4", "tap lvl_1_3/UIPool_lvlItem/lvlBtn", "wait 1", "tap btn_BuyB", "wait 1.5",
                "touch", "wait 1.2", "touch", "wait 1.2", "show", "wait 2", "show", "tap Prop_BuffLine", "wait 0.5", "touch", "wait 1.2", "show");

            string stopped = Before(output, "wait 2");
            Assert.Contains("TutorialViewModule", GameRun.Views(stopped));
            Assert.Equal("Tap the prop to use it", GameRun.Label(stopped, "TutorialUI_lblText"));
            Assert.Equal("x1", GameRun.Label(stopped, "Prop_BuffLine_Count"));
            string score = GameRun.Label(stopped, "lbl_Play_Score");
            Assert.Equal(score, GameRun.Label(Before(output, "tap Prop_BuffLine"), "lbl_Play_Score"));

            Assert.DoesNotContain("TutorialViewModule", GameRun.Views(output));
            Assert.Null(GameRun.Label(output, "Prop_BuffLine_Count"));
            Assert.True(int.Parse(GameRun.Label(output, "lbl_Play_Score")) > int.Parse(score));
        }
    }
}
