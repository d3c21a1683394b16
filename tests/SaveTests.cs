/*
 * Checks pause, saving, results and rewards. Tests set SharData fields directly, act through the
 * shell, then compare the screen texts and restored fields, or the map arrays that ObjectInstance
 * returns, with the values set. Save and quit is followed by Continue, so the whole save is
 * round-tripped within one process.
 */
using System.Linq;
using UnionAssets.FLE;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void PauseShowsTheScoreResumesAndSaveAndQuitThenContinueRestoresTheGame()
    {
        StartGame();
        Data.treeCount = 7; Data.ironCount = 3; Data.meatCount = 2; Data.coalCount = 4; Data.keyCount = 2; Data.lcoalCount = 1;
        Data.trapLevel = 2; Data.mineLevel = 1; Data.wallLevel = 3; Data.fireLevle = 1; Data.swordLevel = 2;
        StandAt(5);
        // A trap at x 5 with realHp 3 and a wolf spawned at x 9 give the save a map item and an
        // animal.
        Build(0).GetComponent<ToolMng>().SetHp(3);
        Spawn(0, 9);
        Objects.GetMapObject(out Vector4[] before);

        Run("press Escape", "wait 0.1", "release Escape");
        // day 100, meat 2*3, wood 7, iron 3, coal 4*2, keys 2*6.
        Assert.Equal("136 POINT", Text("PausePoint"));
        // Pausing stops time, and Resume restores timeScale 1.
        Assert.Equal(0, Time.timeScale);
        Run("click Resume", "wait 0.1");
        Assert.Null(GameObject.Find("PausePanel"));
        Assert.Equal(1, Time.timeScale);

        Run("click PauseButton", "click SaveQuit", "wait 0.1", "click Continue", "wait 0.1");
        // After the reload, the 2 keys are gone and lcoal went from 1 to 1 + 2 × 3 = 7. The other
        // counts and levels are kept.
        Assert.Equal(new[] { 7, 3, 2, 4, 0, 1 + 2 * 3 }, new[] { Data.treeCount, Data.ironCount, Data.meatCount, Data.coalCount, Data.keyCount, Data.lcoalCount });
        Assert.Equal(new[] { 2, 1, 3, 1, 2 }, new[] { Data.trapLevel, Data.mineLevel, Data.wallLevel, Data.fireLevle, Data.swordLevel });
        Assert.Equal(5, PlayerTrans.position.x, 2);
        Objects.GetMapObject(out Vector4[] after);
        Assert.Equal(before, after);
        Objects.GetMapItem(out Vector4[] items);
        // The single saved item keeps x 5 and the 3 set with SetHp.
        Assert.Equal(new Vector4(5, 0, 3, 0), Assert.Single(items));
        Objects.GetMapAnimal(out Vector4[] animals);
        // The saved animal keeps kind 0, the wolf.
        Assert.Equal(0, Assert.Single(animals).y);
    }

    [Fact]
    public void ResultsScoreTheRunAndOfferRestartMenuPaidContinueAndOneVideo()
    {
        StartGame();
        Data.day = 1; Data.meatCount = 2; Data.treeCount = 3; Data.ironCount = 4; Data.coalCount = 5; Data.lcoalCount = 6;
        Data.trapLevel = 1;
        Data.playerHp = 0;
        Run("wait 1.2");
        Assert.Equal(new[] { "2", "200", "6", "3", "4", "15", "6" },
            new[] { "DayCount", "DayPoint", "MeatPoint", "WoodPoint", "IronPoint", "CoalPoint", "LCoalPoint" }.Select(Text));
        // day 1 is shown as day 2, worth 200. Meat 2 scores 6 and coal 5 scores 15, so the total
        // is 200 + 6 + 3 + 4 + 15 + 6 = 234, which becomes maxScore.
        Assert.Equal("234", Text("Total"));
        Assert.Equal(234, Data.maxScore);

        Data.bejewrdCount = 4;
        Run("click ContinueGame", "wait 0.1");
        // With 4 gems, ContinueGame leaves the results up.
        Assert.NotNull(GameObject.Find("Result"));
        Run("click WatchVideo", "click WatchVideo", "wait 0.1");
        // Two WatchVideo clicks add only one gem.
        Assert.Equal(5, Data.bejewrdCount);
        Assert.Equal("5", Text("Gems"));
        Assert.Contains("image WatchVideo", Run("show"));

        Run("click ContinueGame", "wait 0.1");
        Assert.Null(GameObject.Find("Result"));
        Assert.Equal(0, Data.bejewrdCount);
        // Continuing spends all 5 gems, restores hp to 100, keeps the resources, and saves
        // trapLevel.
        Assert.Equal(100, Data.playerHp);
        Assert.Equal("3", Text("Wood"));
        Assert.Equal(1, PlayerPrefs.GetInt("trapLevel", 0));

        Data.playerHp = 0;
        Run("wait 1.2", "click Restart", "wait 0.1");
        // Restart starts over at 0 wood, and MainMenu returns to the intro.
        Assert.Equal("0", Text("Wood"));
        Assert.NotNull(GameObject.Find("Player"));
        Data.playerHp = 0;
        Run("wait 1.2", "click MainMenu", "wait 0.1");
        Assert.NotNull(GameObject.Find("Intro"));
    }

    [Fact]
    public void LeaderboardSignsInAndReloadsAllTimeThenWeeklyAfterEachSubmit()
    {
        Run("wait 0.1");
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
        Data.SubmitScore(300);
        Data.SubmitScore(200);
        // A lower later score leaves 300 and rank 1 in both the all-time and the weekly boards.
        Assert.Equal(new long[] { 300, 1, 300, 1 }, new[] { Data.maxScore, Data.maxRank, Data.wmaxScore, Data.wmaxRank });
    }

    [Fact]
    public void AnAdGemIsPaidEvery300SecondsOfPlay()
    {
        StartGame();
        // 299 s by day pay nothing. The 300th second pays one gem, which is also written to prefs.
        PlayByDay(299);
        Assert.Equal(0, Data.bejewrdCount);
        Run("wait 1.1");
        Assert.Equal(1, Data.bejewrdCount);
        Assert.Equal(1, PlayerPrefs.GetInt("bejewrdCount", 0));
    }
}
