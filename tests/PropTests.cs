using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Props and buffs during a run. The profile has cleared levels 2-7, so every prop
/// button is unlocked (GameDefine.KVP_Props), and level 1 is still open, so the game starts it by
/// itself: the role sits in the bottom cannon after 4 s. A prop's price by use count in a run is
/// 100 stars, 200 stars, then 10 diamonds (Props_Details).
/// </summary>
public class PropTests
{
    static Dictionary<string, int> Profile(params (string key, int value)[] extra)
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();
        for (int id = 2; id <= 7; id++)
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

    static int Stars(string output)
    {
        return int.Parse(GameRun.Label(output, "lbl_Play_Star"));
    }

    [Fact]
    public void PropWithACountStartsItsBuffShownOnTheHud()
    {
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Profile(("KeyPropHave_SlowTime", 1)));
            string output = run.Play("wait 4", "touch", "wait 1.2", "show", "tap Prop_SlowTime", "wait 1", "show");

            Assert.Equal("x1", GameRun.Label(Before(output, "tap"), "Prop_SlowTime_Count"));
            Assert.Null(GameRun.Label(Before(output, "tap"), "lbl_Buff_1_Time"));
            // Slow time lasts 10 s: 9 left after 1 s. The count is used up, the price shows instead.
            Assert.Equal("9", GameRun.Label(output, "lbl_Buff_1_Time"));
            Assert.Null(GameRun.Label(output, "Prop_SlowTime_Count"));
            Assert.Equal("100", GameRun.Label(output, "Prop_SlowTime_CNumber"));
        }
    }

    [Fact]
    public void ShieldLetsTheRoleSurviveOneWall()
    {
        // The same launch into the wall as RunTests.WallInTheFlightPathKillsTheRole, shield on:
        // the role bounces back into its cannon and goes on.
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Profile(("KeyPropHave_Shield", 1)));
            string output = run.Play("wait 4", "touch", "wait 1.2", "touch", "wait 1.2", "touch", "wait 1.2", "touch",
                "wait 0.3", "tap Prop_Shield", "wait 0.25", "touch", "wait 1.5", "show", "touch", "wait 1", "show");

            string afterWall = Before(output, "touch");
            Assert.Contains("Item_Use label=3", output);
            Assert.DoesNotContain("RespawnViewModule", GameRun.Views(afterWall));
            Assert.DoesNotContain("RespawnViewModule", GameRun.Views(output));
            Assert.True(int.Parse(GameRun.Label(output, "lbl_Play_Score")) > int.Parse(GameRun.Label(afterWall, "lbl_Play_Score")));
        }
    }

    [Fact]
    public void AnAimLineTakenBeforeTheFirstLaunchEndsCleanlyWhenTheCannonExplodes()
    {
        // An endless run from the main menu (level 1 cleared): the aim line has drawn nothing yet
        // when the cannon left too long explodes, and the death ends it.
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Profile(("Chapter_ID_1", 1), ("KeyPropHave_BuffLine", 1)));
            string output = run.Play("wait 5", "tap HAND", "wait 1", "tap Prop_BuffLine", "wait 9", "show");

            Assert.Contains("Item_Use label=2", output);
            Assert.DoesNotContain("[Exception]", output);
            Assert.Contains("RespawnViewModule", GameRun.Views(output));
        }
    }

    [Fact]
    public void JumpOneLandsInACannonFromWhichTheRunGoesOn()
    {
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Profile(("KeyPropHave_JumpCannon1", 1)));
            string output = run.Play("wait 4", "touch", "wait 1.2", "show", "tap Prop_JumpCannon1", "wait 2", "show", "touch", "wait 1.2", "show");

            string before = Before(output, "tap");
            string landed = Before(output, "touch");
            Assert.Contains("Item_Use label=4", output);
            Assert.True(int.Parse(GameRun.Label(landed, "lbl_Play_Score")) > int.Parse(GameRun.Label(before, "lbl_Play_Score")));
            // landed in a cannon: the next touch launches on
            Assert.True(int.Parse(GameRun.Label(output, "lbl_Play_Score")) > int.Parse(GameRun.Label(landed, "lbl_Play_Score")));
            Assert.DoesNotContain("RespawnViewModule", GameRun.Views(output));
        }
    }

    [Fact]
    public void PropWithoutACountIsBoughtWithStarsAndTheNextCostsMore()
    {
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Profile(("StarCount", 250)));
            string output = run.Play("wait 4", "touch", "wait 1.2", "show", "tap Prop_SlowTime", "wait 1", "show");

            string before = Before(output, "tap");
            Assert.Equal("100", GameRun.Label(before, "Prop_SlowTime_CNumber"));
            Assert.Equal(Stars(before) - 100, Stars(output));
            Assert.Equal("9", GameRun.Label(output, "lbl_Buff_1_Time"));
            Assert.Equal("200", GameRun.Label(output, "Prop_SlowTime_CNumber"));
        }
    }

    [Fact]
    public void TooFewStarsOpenTheVideoOfferWhoseVideoGivesTheProp()
    {
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Profile());
            string output = run.Play("wait 4", "touch", "wait 1.2", "show", "tap Prop_SlowTime", "wait 0.3", "show",
                "tap btn_BuyB", "wait 0.3", "tap btn_Full", "wait 1", "show");

            string before = Before(output, "tap Prop_SlowTime");
            string offer = Before(output, "tap btn_BuyB");
            Assert.True(Stars(before) < 100);
            Assert.Contains("CustomspassUI_Video", GameRun.Views(offer));
            Assert.Equal("x2", GameRun.Label(offer, "lbl_tool_num"));
            // The video gives two; taking them uses one at once, the other stays.
            Assert.DoesNotContain("CustomspassUI_Video", GameRun.Views(output));
            Assert.Equal(Stars(before), Stars(output));
            Assert.Equal("9", GameRun.Label(output, "lbl_Buff_1_Time"));
            Assert.Equal("x1", GameRun.Label(output, "Prop_SlowTime_Count"));
        }
    }

    [Fact]
    public void ClosingTheVideoOfferGivesNothingAndChargesNothing()
    {
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Profile());
            string output = run.Play("wait 4", "touch", "wait 1.2", "show", "tap Prop_SlowTime", "wait 0.3", "tap btn_Close", "wait 0.3", "show");

            string before = Before(output, "tap Prop_SlowTime");
            Assert.DoesNotContain("CustomspassUI_Video", GameRun.Views(output));
            Assert.Equal(Stars(before), Stars(output));
            Assert.Null(GameRun.Label(output, "lbl_Buff_1_Time"));
            Assert.Null(GameRun.Label(output, "Prop_SlowTime_Count"));
            Assert.Equal("100", GameRun.Label(output, "Prop_SlowTime_CNumber"));
        }
    }

    [Fact]
    public void WithEveryLevelClearedAnEndlessRunsPropButtonsShowTheirPrices()
    {
        // no level is left (GetNextLevelID gives -1): the run's props are set up as in any other run
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Enumerable.Range(1, 12).ToDictionary(id => "Chapter_ID_" + id, id => 1));
            string output = run.Play("wait 4", "tap Btn_InfiniteStart", "wait 3", "show");

            Assert.Contains("PlayViewModule", GameRun.Views(output));
            foreach (string prop in new[] { "NewCannon", "BuffLine", "SlowTime", "JumpCannon1", "JumpCannon3", "Shield" })
            {
                Assert.Equal("100", GameRun.Label(output, "Prop_" + prop + "_CNumber"));
            }
        }
    }

    [Fact]
    public void UseCountPricesStartAgainInANewRun()
    {
        // Bought once (next 200), the run ends, the next run (Retry) starts at 100 again.
        using (GameRun run = new GameRun())
        {
            run.SeedPrefs(Profile(("StarCount", 250)));
            string output = run.Play("wait 4", "touch", "wait 1.2", "tap Prop_SlowTime", "wait 0.5", "show",
                "wait 30", "tap btn_Restart", "wait 1", "show");

            Assert.Equal("200", GameRun.Label(Before(output, "wait 30"), "Prop_SlowTime_CNumber"));
            Assert.Contains("PlayViewModule", GameRun.Views(output));
            Assert.Equal("100", GameRun.Label(output, "Prop_SlowTime_CNumber"));
        }
    }
}
