/*
 * Checks the intro, exit and character-select screens. StartOver restarts the host over a prefs
 * file that holds saved ints, and a score is submitted through GooglePlayManager, so the intro
 * labels can be checked against known values. Console output is captured to read what the ranking
 * screen prints.
 */
using System.IO;
using UnionAssets.FLE;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    const string Board = "YOUR_LEADERBOARD_ID";

    [Fact]
    public void IntroShowsBestsAndGemsAndOpensGameRankingAndExit()
    {
        StartOver(("bejewrdCount", 7));
        SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(Board, 420);
        Run("wait 0.1");
        // The intro shows the submitted score as best and weekly, and the 7 gems. There is no
        // saved game, so Continue is absent.
        Assert.Equal("Best 420", Text("Best"));
        Assert.Equal("RANK 1", Text("Rank"));
        Assert.Equal("RANK 1 BEST 420", Text("Weekly"));
        Assert.Equal("7", Text("Gems"));
        Assert.Null(GameObject.Find("Continue"));

        var console = new StringWriter();
        var old = System.Console.Out;
        // Standard output is redirected only around the Ranking click and restored before the
        // assert.
        System.Console.SetOut(console);
        Run("click Ranking");
        System.Console.SetOut(old);
        Assert.Contains("1. Player 420", console.ToString());

        Run("press Escape", "wait 0.1", "release Escape");
        Assert.NotNull(GameObject.Find("ExitPanel"));
        Run("click ExitNo", "wait 0.1");
        Assert.Null(GameObject.Find("ExitPanel"));
        Run("click NewGame", "wait 0.1");
        Assert.NotNull(GameObject.Find("Select"));
        Run("press Escape", "wait 0.1", "release Escape");
        Run("press Escape", "wait 0.1", "click ExitYes", "wait 0.1");
        // From character select, ExitYes follows a second Escape, and shell.Quit records the quit.
        Assert.True(shell.Quit);
    }

    [Fact]
    public void ContinueIsOfferedOnlyWithASavedGameAndLoadsIt()
    {
        // isgameLoad 1 makes Continue available, and the loaded game shows the 12 saved wood.
        StartOver(("isgameLoad", 1), ("treeCount", 12));
        Run("click Continue", "wait 0.1");
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Equal("12", Text("Wood"));
    }

    [Fact]
    public void SelectBrowsesBonusesAndBuysAndStartsOnlyUnlockedCharacters()
    {
        Run("wait 0.1", "click NewGame", "wait 0.1");
        Assert.Equal("*START AXE LEVEL 2", Text("Bonus"));
        Assert.Null(GameObject.Find("LockButton"));
        Run("click LeftButton", "click RightButton", "wait 0.1");
        Assert.Equal("*MOVE SPEED 1.25", Text("Bonus"));
        // After Left then Right, the bonus differs from the first character's, and the greyed
        // SelectButton leaves the select screen up.
        Assert.Contains("image SelectButton RGBA(0.50", Run("show"));
        Run("click SelectButton", "wait 0.1");
        Assert.NotNull(GameObject.Find("Select"));

        for (int i = 0; i < 8; i++) Run("click RightButton");
        Assert.Equal("*START SWORD LV2, MOVE SPEED 1.25", Text("Bonus"));
        // Eight more Right clicks reach characterNum 8.
        Assert.Equal(8, Data.characterNum);

        Data.bejewrdCount = 9;
        Run("click LockButton", "answer YES", "wait 0.1");
        Assert.NotNull(GameObject.Find("LockButton"));
        // 9 gems can't pay, so YES leaves both the lock and the gems as they were. NO with 10 gems
        // also spends nothing.
        Assert.Equal(9, Data.bejewrdCount);
        Data.bejewrdCount = 10;
        Run("click LockButton", "answer NO", "wait 0.1");
        Assert.Equal(10, Data.bejewrdCount);
        Run("click LockButton", "answer YES", "wait 0.1");
        Assert.Null(GameObject.Find("LockButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("bejewrdCount", -1));
        // Unlocking spends all 10 gems, saves 0, and sets bit 8 of characterLock.
        Assert.True(Data.GetBitData(PlayerPrefs.GetInt("characterLock", 0), 8));

        Run("click SelectButton", "wait 0.1");
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Equal(1, Data.swordLevel);
        // Starting with character 8 applies its bonus to swordLevel and moveSpeed.
        Assert.Equal(1.25f, Data.moveSpeed);
    }
}
