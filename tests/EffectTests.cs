/*
 * Checks the visual effects by timing. Each check triggers or creates an effect, waits part of its
 * life, asserts its state mid-animation (position, rotation, sprite, alpha, colour), then waits
 * longer and asserts the object is gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
    /// <summary>
    /// Creates a prefab at x on the ground with no rotation.
    /// </summary>
    static GameObject Make(GameObject prefab, float x) => (GameObject)Object.Instantiate(prefab, new Vector3(x, 0, 0), Quaternion.identity);

    [Fact]
    public void EffectsShowNumbersFramesMovesTurnsScalesFadesAndGo()
    {
        Run("wait 0.5");
        // The title grows above scale 1 while the intro plays.
        Assert.True(GameObject.Find("Title").transform.localScale.x > 1);

        StartGame();
        StandAt(0);
        Spawn(0, 0.25f);
        Run("send Player OnAttackDown", "wait 0.1", "send Player OnAttackUp", "wait 0.22");
        UI_Number number = Get<UI_Number>("EnemyDamage");
        Assert.Equal(10, number.number);
        // The damage 10 is drawn as one sprite for each digit, most significant first.
        Assert.Equal(new[] { "digit1", "digit0" }, number.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name));
        Assert.True(number.transform.position.y > 0);
        Assert.Contains(Get<SpriteRenderer>("HitEffect").sprite.name, new[] { "hit1", "hit2" });
        Run("wait 0.3");
        Assert.Null(GameObject.Find("HitEffect"));
        // The number is partway through its fade.
        Assert.InRange(number.GetComponentsInChildren<SpriteRenderer>()[0].color.a, 0.2f, 0.8f);
        Run("wait 0.8");
        Assert.Null(GameObject.Find("EnemyDamage"));

        PlayerScript player = Objects.playerScr;
        GameObject rise = Make(player.itemEffects[1], 5);
        GameObject chips = Make(player.getEffects[0], 6);
        Run("wait 0.2");
        // After 0.2 s the rise effect has moved up, and the chips have turned away from 0°.
        Assert.InRange(rise.transform.position.y, 0.01f, 0.29f);
        Assert.InRange(chips.transform.rotation.eulerAngles.z, 1, 359);
        Run("wait 0.4");
        Assert.Null(GameObject.Find(rise.name));
        Assert.Null(GameObject.Find(chips.name));

        EnemyMng ghost = Spawn(1, 10);
        ghost.HitAction(100);
        Run("wait 0.5");
        Assert.InRange(Get<SpriteRenderer>("DieSmoke").color.a, 0.1f, 0.9f);
        Run("wait 0.6");
        Assert.Null(GameObject.Find("DieSmoke"));

        GameObject fire = Build(5);
        // The mine's destroyEffect is created on its own, and its light has dropped to intensity 0
        // within 0.3 s.
        GameObject blast = Make(Objects.buildPrefabs[1].GetComponent<ToolMng>().destroyEffect, 20);
        Run("wait 0.3");
        Assert.NotEqual(Color.white, fire.transform.GetChild(1).GetComponent<Renderer>().material.color);
        Assert.Equal(180, GameObject.Find("Flame").transform.rotation.eulerAngles.y, 1);
        Assert.Equal(0, blast.GetComponent<Light>().intensity);
    }
}
