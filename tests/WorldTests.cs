/*
 * Checks timed world events, the day and night cycle, and map generation. PlayByDay keeps dayTime
 * at 0 to count seconds with no enemies. Other tests set dayTime directly to jump to a time of
 * day. The map test replaces the shell once for each seed to generate several maps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void ATreasureBoxComesEvery120SecondsAndOpensForFiveIron()
    {
        StartGame();
        PlayByDay(119);
        Assert.Equal(0, Objects.GetTrasureCount());
        Run("wait 2");
        // No box comes in 119 s. One appears within 2 more seconds, on the ground and within 5
        // units of the player.
        Assert.Equal(1, Objects.GetTrasureCount());
        GameObject box = All("TreasureBox").Single();
        Assert.True(Mathf.Abs(box.transform.position.x - PlayerTrans.position.x) <= 5);
        Assert.Equal(0, box.transform.position.y, 3);

        StandAt(box.transform.position.x);
        Run("wait 0.05");
        Assert.Equal("OPEN BOX", Text("ActionText"));
        Data.ironCount = 4;
        Run("click ActionButton");
        // With 4 iron the box stays shut.
        Assert.True(box.activeSelf);
        Data.ironCount = 5;
        Run("click ActionButton", "wait 0.05");
        Assert.False(box.activeSelf);
        Assert.Equal(0, Data.ironCount);
        int items = Enumerable.Range(0, 5).Sum(t => Drops(t));
        // Opening it spends all 5 iron and drops 2 to 14 items across types 0 to 4.
        Assert.InRange(items, 2, 14);
    }

    [Fact]
    public void DayAndNightShowMessagesHoursDaysColoursAndTheCameraFollows()
    {
        StartGame();
        Assert.Equal("LET'S GATHER THE RESOURCES UNTIL THE NIGHT", Text("Message"));
        Assert.Equal("12H until NIGHT", Text("Hours"));
        Assert.Equal("1 DAY ", Text("Day"));
        Run("wait 4.1");
        // The opening message is gone after 4.1 s.
        Assert.Null(GameObject.Find("Message"));

        Data.dayTime = 46.5f;
        Run("wait 0.5");
        // At dayTime 47 the message and the clock show 5 hours left.
        Assert.Equal("5 HOURS REMAIN!!", Text("Message"));
        Assert.Equal("05H until NIGHT", Text("Hours"));

        Data.dayTime = 80;
        Run("wait 5");
        // dayTime 80 is night: the clock counts to morning, the sky turns less blue, and the
        // clouds fade out.
        Assert.Equal("12H until MORNING", Text("Hours"));
        var cam = Get<Camera>("MainCamera");
        Assert.True(cam.backgroundColor.b < 0.5f);
        Assert.True(Get<ChildLerpColor>("Cloud0").GetComponentsInChildren<SpriteRenderer>()[0].color.a < 0.1f);

        Data.dayTime = 160.1f;
        Run("wait 0.1");
        // Passing dayTime 160 starts day 2.
        Assert.Equal("2 DAY ", Text("Day"));

        Vector3 back = GameObject.Find("Back0").transform.localPosition;
        Run("press RightArrow", "wait 1", "release RightArrow", "send MainCamera SetZoom 5", "wait 0.05");
        Assert.Equal(PlayerTrans.position.x, cam.transform.position.x, 3);
        Assert.Equal(3, cam.orthographicSize, 3);
        // The camera follows the player's x after SetZoom 5 leaves orthographicSize at 3. Back0
        // moves opposite the player by half the player's x.
        Assert.Equal(back.x - 0.5f * PlayerTrans.position.x, GameObject.Find("Back0").transform.localPosition.x, 2);
    }

    [Fact]
    public void TheMapLeavesTenTilesFreeAtEachEndAndTheMiddle()
    {
        // Each seed makes a new shell, and therefore a new map.
        for (int seed = 1; seed <= 8; seed++)
        {
            shell = new Host.Shell(seed);
            StartGame();
            Objects.GetMapObject(out Vector4[] objs);
            Assert.NotEmpty(objs);
            // mapCount 105: tiles 0.3 apart from x -31.35; tiles 10 to 199 may hold an object.
            Assert.All(objs, o => Assert.InRange(o.x, -31.35f + 10 * 0.3f - 0.01f, -31.35f + 199 * 0.3f + 0.01f));
            // No object lies within 0.4 of the map's middle at x 0.
            Assert.All(objs, o => Assert.True(Mathf.Abs(o.x) > 0.4f));
        }
    }
}
