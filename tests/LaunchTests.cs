/*
 * Checks a cleared profile's main menu across two processes: the first Play finishes level 1 and
 * goes home, saving the profile, and the second relaunches on it and reads the menu's labels.
 */
using Xunit;

public class LaunchTests
{
    [Fact]
    public void ClearedProfileStartsAtTheMainMenuInEnglish()
    {
        using (GameRun run = new GameRun())
        {
            run.Play(GameRun.ToMainMenu);
            string output = run.Play("wait 5", "show");

            Assert.Contains("GameStartViewModule", GameRun.Views(output));
            Assert.Contains("LevelViewModule", GameRun.Views(output));
            Assert.Equal("Chapter 1: Meadow", GameRun.Label(output, "Chapter_Desc"));
            Assert.Equal("0", GameRun.Label(output, "starNum"));
            Assert.Contains("12", GameRun.Labels(output, "lvlNum"));
        }
    }

    [Fact]
    public void WithTheSystemLanguageChineseTheMainMenuIsInChinese()
    {
        // Language is passed to the host as --lang, so the same menu labels come out in Chinese.
        using (GameRun run = new GameRun { Language = "ChineseSimplified" })
        {
            run.Play(GameRun.ToMainMenu);
            string output = run.Play("wait 5", "show");

            Assert.Contains("GameStartViewModule", GameRun.Views(output));
            Assert.Equal("第一章：草原", GameRun.Label(output, "Chapter_Desc"));
            Assert.Equal("点击开始", GameRun.Label(output, "HANDLabel"));
        }
    }
}
