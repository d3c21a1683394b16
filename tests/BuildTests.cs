/*
 * Drives the game through the shell commands of GameTest and checks building, upgrading, and what
 * placed traps, mines, turrets and camp fires do. Each test starts a new game, then writes
 * SharData fields directly so that counts and levels are exact before an action. Waits let frame
 * updates run before the asserts. Each cost is checked by comparing counts before and after,
 * including that being one resource short spends nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildTests : GameTest
{
    [Fact]
    public void BuildingChecksEveryCostFirstThenPlacesItemsAndMakesCoal()
    {
        StartGame();
        // A new game starts with Build4 off, and clicking it answers with text whose part after
        // the first seven characters is "is off".
        Assert.Contains("[Build4] off", Run("show"));
        Assert.Equal("is off", Run("click Build4").Substring(7));

        // Turret: 10 iron and 5 wood; one wood short spends nothing.
        Data.ironCount = 10;
        Data.treeCount = 4;
        // The handler is called directly, because the shell only answers "is off" to an off
        // button, so this tests the cost check itself.
        Get<UIConstructBox>("Build3").OnButtonClick();
        Assert.Equal(10, Data.ironCount);
        Assert.Equal(4, Data.treeCount);
        Assert.Empty(All("Turret"));

        Data.ironCount = 100;
        Data.treeCount = 100;
        Data.coalCount = 100;
        // Every item built after this is expected at x 3, where StandAt put the player.
        StandAt(3);
        Run("wait 0.1");
        // Build5 is left out here because it adds coal instead of placing an item.
        foreach (int n in new[] { 1, 2, 3, 4, 6, 7 }) Run("click Build" + n);
        Run("wait 0.1");
        foreach (string item in new[] { "Trap", "Mine", "Wall", "Turret", "SplashTurret", "CampFire" })
            Assert.Equal(3, Assert.Single(All(item)).transform.position.x, 3);
        // Across the six builds, iron falls by 28 (3 + 10 + 15) and wood falls by 25 (10 + 5 + 5 +
        // 5).
        Assert.Equal(100 - 3 - 10 - 15, Data.ironCount);
        Assert.Equal(100 - 10 - 5 - 5 - 5, Data.treeCount);
        int coal = Data.coalCount;
        Run("click Build5");
        Assert.Equal(coal + 1, Data.coalCount);
    }

    [Fact]
    public void UpgradeCostGrowsWithLevelAndHealsStopAtTheMaximum()
    {
        StartGame();
        // The upgrade tab replaces the build buttons, so Build1 is no longer found.
        Run("click UpgradeTab", "wait 0.1");
        Assert.Null(GameObject.Find("Build1"));
        Data.ironCount = 15;
        Run("wait 0.1");
        // The sword costs 5 iron at level 0 and 10 at level 1. The 15 iron set above covers both
        // buys exactly, which leaves 0 and turns the button off.
        Assert.Equal("5", Text("Upgrade1Price0"));
        Run("click Upgrade1", "wait 0.1");
        Assert.Equal(1, Data.swordLevel);
        Assert.Equal("10", Text("Upgrade1Price0"));
        Assert.Equal("140% Sword Power", Text("Upgrade1Info"));
        Run("click Upgrade1", "wait 0.1");
        Assert.Equal(2, Data.swordLevel);
        Assert.Equal(0, Data.ironCount);
        Assert.Contains("[Upgrade1] off", Run("show"));

        // Axe: 5 wood and 2 iron, scaled by the axe level 1 of character 0; one iron short spends nothing.
        Data.treeCount = 10;
        Data.ironCount = 3;
        // With 3 iron, neither the wood nor the axe level changes.
        Get<UIUpgradeBox>("Upgrade2").OnButtonClick();
        Assert.Equal(10, Data.treeCount);
        Assert.Equal(1, Data.axeLevel);

        Data.meatCount = 10;
        Data.hpLevel = 1;
        Data.playerHp = 115;
        Run("wait 0.05", "click Upgrade8");
        // A heal from 115 stops at 120 at hpLevel 1, and a heal from 30 reaches 110. The two heals
        // cost 6 meat between them.
        Assert.Equal(120, Data.playerHp);
        Data.playerHp = 30;
        Run("click Upgrade9");
        Assert.Equal(110, Data.playerHp);
        Assert.Equal(4, Data.meatCount);

        // Camp fire: 3 coal, shown scaled by fireLevle as it is charged.
        Data.coalCount = 8;
        Run("wait 0.05", "click Upgrade7", "wait 0.05");
        // After the charge, 5 coal is left, which is less than the 6 now shown, so the button is
        // off.
        Assert.Equal("6", Text("Upgrade7Price0"));
        Assert.Contains("[Upgrade7] off", Run("show"));
    }

    [Fact]
    public void TrapsAndWallsHurtEnemiesAndWearOutAndMinesBlowUp()
    {
        StartGame();
        Data.trapDura = 2;
        GameObject trap = Build(0);
        Run("wait 0.05");
        // A fresh trap shows a full hp bar and has realHp 7.
        Assert.Equal(1f, trap.GetComponent<ToolMng>().hpBar.localScale.x, 3);
        Assert.Equal(7, trap.GetComponent<ToolMng>().realHp);

        trap.transform.position = new Vector3(10, 0, 0);
        PlayerTrans.position = new Vector3(9, 0, 0);
        EnemyMng wolf = Spawn(0, 11);
        // The wolf walks from x 11 toward the player at x 9 and crosses the trap at x 10, so the
        // wolf and the trap both lose hp.
        Run("wait 2.5");
        Assert.True(HpShown(wolf) < 30);
        Assert.True(trap.GetComponent<ToolMng>().realHp < 7);

        GameObject mine = Build(1);
        mine.transform.position = new Vector3(20, 0, 0);
        PlayerTrans.position = new Vector3(19, 0, 0);
        EnemyMng first = Spawn(0, 21);
        EnemyMng second = Spawn(1, 21.3f);
        Run("wait 2.5");
        Assert.False(mine.activeSelf);
        // The mine is used up. The nearer wolf loses exactly 15 of its 30 hp, and the ghost 0.3
        // further on is also hurt.
        Assert.Equal(15, 30 - HpShown(first), 3);
        Assert.True(HpShown(second) < 20);
    }

    [Fact]
    public void GetDamageDisablesTurretsBlowsMinesAndWaitsOutTheDelay()
    {
        StartGame();
        Data.trapLevel = 2;
        ToolMng trap = Build(0).GetComponent<ToolMng>();
        // At trapLevel 2 a hit returns 3 × 2 = 6. An immediate second call returns 0, and after
        // 0.6 s the trap hurts again. The two hits leave realHp at 3.
        Assert.Equal(3 * 2, trap.GetDamage(1));
        Assert.Equal(0, trap.GetDamage(1));
        Run("wait 0.6");
        Assert.Equal(6, trap.GetDamage(1));
        Assert.Equal(3, trap.realHp);

        ToolMng turret = Build(3).GetComponent<ToolMng>();
        // A turret returns no damage and is switched off.
        Assert.Equal(0, turret.GetDamage(1));
        Assert.False(turret.gameObject.activeSelf);

        Data.mineLevel = 2;
        EnemyMng wolf = Spawn(0, PlayerTrans.position.x + 0.4f);
        ToolMng mine = Build(1).GetComponent<ToolMng>();
        // The mine returns 0 but takes the whole 30 hp from the wolf 0.4 away at once, and it is
        // inactive one short wait later.
        Assert.Equal(0, mine.GetDamage(1));
        Assert.Equal(30, 30 - HpShown(wolf), 3);
        Run("wait 0.05");
        Assert.False(mine.gameObject.activeSelf);
    }

    [Fact]
    public void TurretsShootTheNearestEnemyAndReloadThroughTheActionButton()
    {
        StartGame();
        ToolMng turret = Build(3).GetComponent<ToolMng>();
        Run("wait 0.05");
        EnemyMng far = Spawn(0, -2.5f);
        EnemyMng near = Spawn(1, 2);
        Run("wait 0.1");
        // The turret faces the near enemy on its right (scale x 1) and starts firing, and its
        // realHp reads 39. The far enemy on the left stays untouched.
        Assert.Equal(1, turret.transform.localScale.x);
        Assert.NotEmpty(All("Bullet"));
        Assert.Equal(39, turret.realHp);
        Run("wait 1");
        Assert.True(HpShown(near) < 20);
        Assert.Equal(30, HpShown(far), 3);

        turret.SetHp(0);
        near.gameObject.SetActive(false);
        far.gameObject.SetActive(false);
        StandAt(turret.transform.position.x);
        Run("wait 0.1");
        // With realHp 0 and no enemies left, standing at the turret offers a reload.
        Assert.Equal("RELOAD BULLET", Text("ActionText"));
        Data.ironCount = 10;
        Data.coalCount = 4;
        Run("click ActionButton");
        // With 4 coal the reload does nothing.
        Assert.Equal(0, turret.realHp);
        Data.coalCount = 5;
        Data.gunBullet = 1;
        Run("click ActionButton", "wait 0.05");
        Assert.Equal(60, turret.realHp);
        // The reload sets realHp to 60, uses all 10 iron and 5 coal, and hides the action button.
        Assert.Equal(0, Data.ironCount + Data.coalCount);
        Assert.Null(GameObject.Find("ActionButton"));
    }

    [Fact]
    public void CampFireHealsBurnsGhostsWithoutMeatLightsAtNightAndBurnsOut()
    {
        StartGame();
        GameObject fire = Build(5);
        Run("wait 0.1");
        // The light is off by day. Standing near the fire raises hp from 50 to 52 in 3.1 s.
        Assert.False(fire.GetComponent<CampFire>().pointLight.activeSelf);
        Data.playerHp = 50;
        Run("wait 3.1");
        Assert.Equal(52, Data.playerHp);

        fire.transform.position = new Vector3(10, 0, 0);
        // dayTime 80 is night, so the light comes on. The twelve ghosts burn away and drop no type
        // 0 item.
        Data.dayTime = 80;
        for (int i = 0; i < 12; i++) Spawn(1, 10);
        Run("wait 0.5");
        Assert.Empty(All("Ghost"));
        Assert.Equal(0, Drops(0));
        Assert.True(fire.GetComponent<CampFire>().pointLight.activeSelf);

        // After 180 s the fire goes out and is deactivated.
        Run("wait 180");
        Assert.False(fire.activeSelf);
    }
}
