using System.Linq;
using Xunit;

/// <summary>
/// The level map, the props before a level, level boxes and the tutorials (issue 8).
/// </summary>
public class LevelMapTests
{
    // From the main menu after level 1: level 2 with its prop tutorial (the tutorial hands out a
    // new cannon, choosing it ends the tutorial), ready, play it through and go home, where the
    // level-2 box point opens its box (300 stars, 5 diamonds).
    static readonly string[] ClearLevel2 = new[] { "wait 3", "tap lvl_1_2/UIPool_lvlItem/lvlBtn", "wait 3.5", "tap GroupItem1", "wait 0.5", "tap btn_BuyB", "wait 2" }
        .Concat(Enumerable.Repeat(new[] { "touch", "wait 1.2" }, 8).SelectMany(x => x))
        .Concat(new[] { "wait 2", "tap btn_Home", "wait 3" }).ToArray();

    [Fact]
    public void FirstLaunchTutorialAsksForTheTouchThatLaunches()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play("wait 5", "show");
            Assert.Contains("TutorialViewModule", GameRun.Views(output));
            Assert.Equal("Tap the screen to launch to the next cannon", GameRun.Label(output, "TutorialUI_lblText"));
            Assert.Equal("0", GameRun.Label(output, "lbl_Play_Score"));

            output = run.Play("wait 5", "touch", "wait 1.2", "show");
            Assert.Equal("1", GameRun.Label(output, "lbl_Play_Score"));
        }
    }

    [Fact]
    public void MapShowsTheChapterChangesChapterAndOpensThePropScreen()
    {
        using (GameRun run = new GameRun())
        {
            run.Play(GameRun.ToMainMenu);
            string output = run.Play("wait 4", "tap Chapter_Button_Right", "wait 2", "show");
            Assert.Equal("Chapter 2: Snow Peak", GameRun.Label(output, "Chapter_Desc"));

            output = run.Play("wait 4", "tap lvl_1_2/UIPool_lvlItem/lvlBtn", "wait 1", "show");
            Assert.Equal(Enumerable.Range(1, 12).Select(i => i.ToString()), GameRun.Labels(output, "lvlNum"));
            Assert.Contains("CustomspassViewModule", GameRun.Views(output));
            Assert.Equal("Level 2", GameRun.Label(output, "Container_LimitGift_Text"));
        }
    }

    [Fact]
    public void PropTutorialBeforeLevel2AndLevelBoxOpensOnce()
    {
        using (GameRun run = new GameRun())
        {
            run.Play(GameRun.ToMainMenu);
            string output = run.Play(ClearLevel2.Concat(new[] { "show" }).ToArray());
            Assert.Contains("OpenBoxViewModule", GameRun.Views(output));
            Assert.Equal("300", GameRun.Label(output, "starNum"));
            Assert.Equal("5", GameRun.Label(output, "DiamondNum"));

            // once: back on the map the box stays opened; its dot shows what it held
            output = run.Play("wait 4", "tap bg_lu_an_2_2", "wait 0.5", "show");
            Assert.DoesNotContain("OpenBoxViewModule", GameRun.Views(output));
            Assert.Contains("LevelBoxViewModule", GameRun.Views(output));
            Assert.Equal("300", GameRun.Label(output, "starNum"));
            Assert.Equal(new[] { "x300" }, GameRun.Labels(output, "Label_Count1"));
            Assert.Equal(new[] { "x5" }, GameRun.Labels(output, "Label_Count2"));
        }
    }

    [Fact]
    public void ChoosingAPropCostsStarsAndReadyStartsWithIt()
    {
        using (GameRun run = new GameRun())
        {
            run.Play(GameRun.ToMainMenu);
            run.Play(ClearLevel2);
            // buying three new cannons (600 stars) with 300 is refused
            string output = run.Play("wait 4", "tap lvl_1_3/UIPool_lvlItem/lvlBtn", "wait 1", "tap GroupItem1_Add", "wait 0.5", "tap btn_BuyB", "wait 0.5", "show");
            Assert.Contains("Customspass_2ViewModule", GameRun.Views(output));
            Assert.Equal("600", GameRun.Label(output, "lbl_NumLabel"));
            Assert.Contains("PromptViewModule", GameRun.Views(output));
            Assert.Equal("300", GameRun.Label(output, "starNum"));

            // the aim line costs 200 stars when chosen, and is used up when the level starts
            // then the new cannon (200) is refused with 100 left, and the shield is still locked
            output = run.Play("wait 4", "tap lvl_1_3/UIPool_lvlItem/lvlBtn", "wait 1", "tap GroupItem2", "wait 0.5",
                "tap GroupItem1", "wait 0.5", "tap GroupItem3", "wait 0.5", "show", "tap btn_BuyB", "wait 1.5");
            string chosen = output.Substring(0, output.IndexOf("> tap btn_BuyB"));
            Assert.Equal("100", GameRun.Label(chosen, "starNum"));
            Assert.Equal("x1", GameRun.Label(chosen, "GroupItem2_Count"));
            Assert.Null(GameRun.Label(chosen, "GroupItem1_Count"));
            Assert.Null(GameRun.Label(chosen, "GroupItem3_Count"));
            Assert.Equal("Not enough stars", GameRun.Label(chosen, "lbl_Prompt"));
            output = run.Play("wait 4", "tap lvl_1_3/UIPool_lvlItem/lvlBtn", "wait 1", "show");
            Assert.Null(GameRun.Label(output, "GroupItem2_Count"));
            Assert.Equal("200", GameRun.Label(output, "GroupItem2_CNumber"));
        }
    }

    [Fact]
    public void PropTutorialInLevel3StopsTheRunUntilThePropIsUsed()
    {
        using (GameRun run = new GameRun())
        {
            run.Play(GameRun.ToMainMenu);
            run.Play(ClearLevel2);
            string output = run.Play("wait 4", "tap lvl_1_3/UIPool_lvlItem/lvlBtn", "wait 1", "tap btn_BuyB", "wait 1.5",
                "touch", "wait 1.2", "touch", "wait 1.2", "show");
            Assert.Contains("TutorialViewModule", GameRun.Views(output));
            Assert.Equal("Tap the prop to use it", GameRun.Label(output, "TutorialUI_lblText"));
            Assert.Equal("x1", GameRun.Label(output, "Prop_BuffLine_Count"));
        }
    }
}
