using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Steps the shop, turntable and theme tests share.
/// </summary>
static class OfferPlay
{
    /// <summary>
    /// Level 1 played through, then the Store and Theme tabs open. The game opens them on the way
    /// home from levels 2 and 3 (ReportViewModule.OnClick_Home), and level 2 can't be passed from the
    /// host yet, so the two tab flags are set in the profile, as are the currencies a test needs.
    /// </summary>
    public static GameRun MainMenuWithTabs()
    {
        GameRun run = new GameRun();
        run.Play(GameRun.ToMainMenu);
        string file = Path.Combine(run.PrefsDir, "playerprefs.json");
        JsonNode prefs = JsonNode.Parse(File.ReadAllText(file));
        prefs["ints"]["btn_StoreView"] = 1;
        prefs["ints"]["btn_ThemeView"] = 1;
        File.WriteAllText(file, prefs.ToJsonString());
        return run;
    }

    public static int Number(string output, string label)
    {
        return int.Parse(GameRun.Label(output, label));
    }
}

public class ShopTests
{
    [Fact]
    public void StoreListsThePacksWithTheirPrices()
    {
        using (GameRun run = OfferPlay.MainMenuWithTabs())
        {
            string output = run.Play("wait 6", "tap btn_Store", "wait 1", "show");

            Assert.Contains("ShopUI", GameRun.Views(output));
            Assert.Equal(new[] { "Starter Pack", "Star Pack" }, GameRun.Labels(output, "Gift_item_name"));
            Assert.Equal(new[] { "$0.99", "50" }, GameRun.Labels(output, "Gift_item_price"));
            Assert.Equal(new[] { "$1.99", "$4.99", "$9.99" }, GameRun.Labels(output, "Diamond_item_price"));
            Assert.Equal(new[] { "120", "330", "700" }, GameRun.Labels(output, "Diamond_item_num"));
            Assert.Equal("$2.99", GameRun.Label(output, "ADS_item_price"));
            Assert.Equal("30", GameRun.Label(output, "Surprise_item_price"));
        }
    }

    [Fact]
    public void DiamondPackAndSurprisePackAreBoughtWithDiamonds()
    {
        using (GameRun run = OfferPlay.MainMenuWithTabs())
        {
            ChestTests.SetPrefs(run, "Diamond=80");
            int diamonds = 80;
            int stars = 0;

            // the last gift pack is the Star Pack: 50 diamonds for 500 stars
            string output = run.Play("wait 6", "tap btn_Store", "wait 1", "tap Gift_item_btn", "wait 1", "show");
            Assert.Equal(diamonds - 50, OfferPlay.Number(output, "DiamondNum"));
            Assert.Equal(stars + 500, OfferPlay.Number(output, "starNum"));

            output = run.Play("wait 6", "tap btn_Store", "wait 1", "tap Surprise_item_btn", "wait 1", "tap btn_Buy", "wait 1", "show");
            Assert.Contains("SurprisViewModule", GameRun.Views(output));
            Assert.Equal("30", GameRun.Label(output, "lbl_NumLabel"));
            string shown = GameRun.Label(output, "lbl_num");
            int diamondsNow = OfferPlay.Number(output, "DiamondNum");
            int starsNow = OfferPlay.Number(output, "starNum");
            // the pack gives the one reward its detail shows: 300 stars, 50 diamonds or 10 pieces
            int gotDiamonds = diamondsNow - (diamonds - 80);
            int gotStars = starsNow - (stars + 500);
            Assert.Contains((shown, gotStars, gotDiamonds), new[] { ("300", 300, 0), ("50", 0, 50), ("10", 0, 0) });
        }
    }

    [Fact]
    public void PurchasesThatCannotBePaidGrantNothing()
    {
        using (GameRun run = OfferPlay.MainMenuWithTabs())
        {
            // a real-money pack: the billing stand-in answers unpaid
            string output = run.Play("wait 6", "tap btn_Store", "wait 1", "tap Diamond_item_btn", "wait 1", "show");
            Assert.Contains("Billing: purchase shop_13 not paid (cancelled)", output);
            Assert.Equal("Purchase not completed", GameRun.Label(output, "lbl_Prompt"));
            Assert.Equal("0", GameRun.Label(output, "DiamondNum"));

            // a diamond-priced pack without the diamonds
            output = run.Play("wait 6", "tap btn_Store", "wait 1", "tap Surprise_item_btn", "wait 1", "tap btn_Buy", "wait 1", "show");
            Assert.Equal("Not enough diamonds", GameRun.Label(output, "lbl_Prompt"));
            Assert.Equal("0", GameRun.Label(output, "DiamondNum"));
            Assert.Equal("0", GameRun.Label(output, "starNum"));
        }
    }

    [Fact]
    public void SaleButtonCountsDownTheServerConfiguredOffer()
    {
        using (GameRun run = OfferPlay.MainMenuWithTabs())
        {
            // the server's Homepage_Gift_Con wants 3 games before the offer; level 1 was the first
            string output = run.Play("wait 6", "show");
            Assert.Null(GameRun.Label(output, "group_Main_Sale_Time_Countdown"));
            List<string> games = new List<string>();
            for (int g = 0; g < 2; g++)
            {
                games.AddRange(new[] { "wait 6", "tap lvl_1_1/UIPool_lvlItem/lvlBtn", "wait 1", "tap btn_BuyB", "wait 4" });
                games.AddRange(Enumerable.Repeat(new[] { "touch", "wait 1.2" }, 8).SelectMany(x => x));
                games.AddRange(new[] { "wait 2", "tap btn_Home", "wait 3" });
            }
            run.Play(games.ToArray());

            // Homepage_Gift_LimitTime is 3600 s in the server file
            output = run.Play("wait 6", "show", "tap group_Main_Sale", "wait 1", "show");
            Assert.Matches(@"^00:5\d:\d\d$", GameRun.Label(output, "group_Main_Sale_Time_Countdown"));
            Assert.Contains("SaleViewModule", GameRun.Views(output));
            Assert.Equal(GameRun.Label(output, "group_Main_Sale_Time_Countdown"), GameRun.Label(output, "lbl_Sale_Time"));
            Assert.Equal("$1.99", GameRun.Label(output, "lbl_Sale_Price"));

            // its price is real money: unpaid, nothing given
            output = run.Play("wait 6", "tap group_Main_Sale", "wait 1", "tap btn_Sale_Buy", "wait 1", "show");
            Assert.Equal("Purchase not completed", GameRun.Label(output, "lbl_Prompt"));
            Assert.Equal("0", GameRun.Label(output, "DiamondNum"));
        }
    }
}
