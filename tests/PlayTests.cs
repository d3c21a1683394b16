/*
 * Plays with simulated keys, buttons and object messages, then checks walking, wrapping at the map
 * edges, gathering from trees and rocks, sword hits, and enemies coming at night until death opens
 * the results. Positions come from the seeded map or from objects placed directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void WalksWithKeysAndButtonsAndWrapsAtBothEdges()
    {
        StartGame();
        Run("press RightArrow", "wait 1", "release RightArrow", "wait 0.1");
        // One second of RightArrow moves the player 1 unit.
        Assert.Equal(1f, PlayerTrans.position.x, 2);
        Run("send Player ButtonDown 0", "wait 0.5", "send Player ButtonUp 0", "wait 0.1");
        // Half a second on button 0 moves the player 0.5 to the left and sets _dir to -1.
        Assert.Equal(0.5f, PlayerTrans.position.x, 2);
        Assert.Equal(-1, Objects.playerScr._dir);

        // mapCount 105 gives endX 30.
        PlayerTrans.position = new Vector3(-30.2f, 0, 0);
        Runtime.Frame();
        // One frame past an edge moves the player to the other edge and keeps the overshoot: -30.2
        // becomes 29.8.
        Assert.Equal(29.8f, PlayerTrans.position.x, 3);
        PlayerTrans.position = new Vector3(30.2f, 0, 0);
        Runtime.Frame();
        Assert.Equal(-29.8f, PlayerTrans.position.x, 3);
    }

    [Fact]
    public void ChoppingATreeDropsWoodThatIsPickedUp()
    {
        StartGame();
        // Seed 1 puts a tree at x 1.95.
        Run("press RightArrow", "wait 1.8", "release RightArrow", "wait 3");
        // The walk stops at the tree, and the 3 s wait chops it with the axe.
        Assert.Equal("axe1", Objects.playerScr.handRenderer.sprite.name);
        // The mask from ObjectLayer finds only the tree's collider at x 1.95.
        var tree = Physics2D.OverlapCircle(new Vector2(1.95f, 0), 0.01f, 1 << Host.Make.ObjectLayer).GetComponent<ObjectMng>();
        Assert.Equal(0, tree.value);
        // Stepping back and walking over the spot picks up the drops. The 5 items are split
        // between wood and lcoal.
        Run("press LeftArrow", "wait 0.4", "release LeftArrow", "press RightArrow", "wait 1", "release RightArrow", "wait 0.1");
        Assert.Equal(5, Data.treeCount + Data.lcoalCount);
        Assert.Equal(Data.treeCount.ToString(), Text("Wood"));
    }

    [Fact]
    public void RocksGiveIronOrCoalAndAWornOutObjectNothing()
    {
        StartGame();
        Objects.SetMapObject(new[] { new Vector4(10.15f, 0, 1, 0), new Vector4(20.15f, 0, 1, 1), new Vector4(30.15f, 1, 0, 0) });
        StandAt(10);
        Run("wait 1");
        Assert.Equal("pickaxe0", Objects.playerScr.handRenderer.sprite.name);
        // The rock at 10.15 drops one item of type 1 or 4, and the one at 20.15 drops one of type
        // 3 or 4. The worn-out object at 30.15 drops nothing.
        Assert.Equal(1, Drops(1, 10.15f, 0.5f) + Drops(4, 10.15f, 0.5f));
        StandAt(20);
        Run("wait 1");
        Assert.Equal(1, Drops(3, 20.15f, 0.5f) + Drops(4, 20.15f, 0.5f));
        StandAt(30);
        Run("wait 1");
        Assert.Equal(0, Runtime.Objects.Count(g => g.activeInHierarchy && g.GetComponent<GroundItem>() != null && g.transform.position.x > 29));
    }

    [Fact]
    public void SwordHitsTheEnemyInFrontForTenPlusTwoALevel()
    {
        StartGame();
        Data.swordLevel = 2;
        StandAt(0);
        EnemyMng wolf = Spawn(0, 0.25f);
        Run("send Player OnAttackDown", "wait 0.1", "send Player OnAttackUp", "wait 0.2");
        // At swordLevel 2 the hit does 10 + 2 × 2 = 14, which leaves 16 of 30. The hp is unchanged
        // 0.5 s later, so one attack hits once.
        Assert.Equal(30 - 14, HpShown(wolf), 3);
        Run("wait 0.5");
        Assert.Equal(30 - 14, HpShown(wolf), 3);
        EnemyMng behind = Spawn(0, -0.25f);
        Run("send Player OnAttackDown", "wait 0.1", "send Player OnAttackUp", "wait 0.2");
        // The player faces right, so an enemy behind at -0.25 takes nothing.
        Assert.Equal(30, HpShown(behind), 3);
    }

    [Fact]
    public void EnemiesComeAtNightChaseAndBiteUntilTheResultsOpen()
    {
        StartGame();
        EnemyMng stray = Spawn(0, 15);
        Run("wait 0.05");
        // The enemy asked for at x 15 is placed 4.9 to 5 units right of the player.
        Assert.InRange(stray.transform.position.x - PlayerTrans.position.x, 4.9f, 5);
        stray.gameObject.SetActive(false);
        Run("wait 5");
        // By day, no enemy comes in 5 s.
        Assert.Null(Objects.GetClosedEnemy(0));
        Data.dayTime = 80;
        Run("wait 5.1");
        Transform enemy = Objects.GetClosedEnemy(0);
        // At night an enemy appears 4.5 to 5 units away.
        Assert.InRange(Mathf.Abs(enemy.position.x), 4.5f, 5);
        Run("wait 12");
        Assert.True(Mathf.Abs(enemy.position.x) < 0.3f);
        // The enemy reaches the player and bites it. The Hp label shows the whole part of
        // playerHp, and the bar drops below full.
        Assert.True(Data.playerHp < 100);
        Assert.Equal(((int)Data.playerHp).ToString(), Text("Hp"));
        Assert.True(Get<UnityEngine.UI.Image>("HpFill").fillAmount < 1);
        Data.playerHp = 0;
        Run("wait 1.2");
        Assert.Null(GameObject.Find("Player"));
        // 1.2 s after hp hits 0, the player is removed and the results open.
        Assert.NotNull(GameObject.Find("Result"));
    }
}
