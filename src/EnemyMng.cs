/*
 * Enemy that walks toward the player along x at y 0 and starts an attack when within
 * distanceAttack. It takes damage from hits and from tools it touches, and on death it deactivates
 * itself, with a chance to drop an item. OnEnable scales hp by the day and caches the player.
 * FixedUpdate runs the chase and attack states and feeds aniState to the animator. AttackAction
 * deals the actual damage to the player and counts down _attackCount. Because it is deactivated
 * rather than destroyed, OnEnable sets it up again on each reuse.
 */
using UnityEngine;

public class EnemyMng : MonoBehaviour
{
    Rigidbody2D rb2b;
    public Transform bodyTrans;
    public GameObject hitEffect;
    public Animator playerAvatar;
    public LayerMask toolLayer;
    public int aniState;
    int _dir;
    Transform myTrans;
    Transform playerTrans;

    //타격시 칼라 변경
    public SpriteRenderer[] childSpriteRenderer;
    public GameObject dieParticle;
    public Transform hpBar;
    public AudioClip grung, hitSound;
    public bool isNoMeat;
    public UI_Number numObj;
    public float runSpeed = 1;
    public int attack = 1;
    public float maxHp = 10;
    /// <summary>
    /// Current hp: set by OnEnable, lowered by HitAction, zeroed by FireDie.
    /// </summary>
    float enemyHp = 10;
    public float distanceAttack = 0.28f;
    public float frontDist = 0.15f;
    public int attackCount = 1;
    public float attackDelayTime = 1;
    /// <summary>
    /// Attack hits still to land; FixedUpdate starts a new attack only when this is 0.
    /// </summary>
    int _attackCount = 0;
    /// <summary>
    /// Cooldown that must run out before the enemy attacks or chases again.
    /// </summary>
    float _attackDelayTime = 0;
    void Start()
    {
        // Start runs after the first OnEnable, so OnEnable must not rely on myTrans or rb2b.
        myTrans = this.transform;
        rb2b = this.gameObject.GetComponent<Rigidbody2D>();
    }
    void OnEnable()
    {
        SharData.instance.PlayEffect(grung, 1);

        // Hp grows by 2.5% of maxHp per day: maxHp 10 on day 20 gives 15. The bar scale then
        // starts at 1.5, because it divides by the unscaled maxHp.
        enemyHp = maxHp + maxHp * SharData.instance.day * 0.025f;
        float s = enemyHp / maxHp;
        if (s < 0)
        {
            s = 0;
        }
        hpBar.localScale = new Vector3(s, 1, 1);
        playerTrans = ObjectInstance.instance.playerObject.transform;
    }
    void HitColor()
    {
        for (int i = 0; i < childSpriteRenderer.Length; i++)
        {
            childSpriteRenderer[i].color = Color.red;
        }
    }
    void SetColor()
    {
        for (int i = 0; i < childSpriteRenderer.Length; i++)
        {
            childSpriteRenderer[i].color = Color.white;
        }
    }
    void AttackAction()
    {
        // Each call spends one of the hits granted in FixedUpdate; the count never drops below 0.
        _attackCount--;
        if (_attackCount < 0)
        {
            _attackCount = 0;
        }

        float mypos = myTrans.position.x;
        float pos = playerTrans.position.x;

        float dis = (Mathf.Abs(mypos - pos));


        // Damage lands only if the player is still within range when this runs, measured on x
        // alone.
        if (dis <= distanceAttack)
        {
            // Damage grows 1% per day and is truncated: attack 3 on day 50 gives 4.5, sent as 4.
            float dam = (attack + attack * SharData.instance.day * 0.01f);
            ObjectInstance.instance.playerObject.SendMessage("HitAction", (int)dam, SendMessageOptions.DontRequireReceiver);
        }
    }
    public void HitAction(int dam)
    {
        SharData.instance.PlayEffect(hitSound, 0.2f);
        // Spawns a popup at the body showing the damage number.
        UI_Number num = Instantiate(numObj, bodyTrans.position, Quaternion.identity) as UI_Number;
        num.number = dam;

        Instantiate(hitEffect, bodyTrans.position, Quaternion.identity);
        enemyHp -= dam;


        float s = enemyHp / maxHp;
        if (s < 0)
        {
            s = 0;
        }
        hpBar.localScale = new Vector3(s, 1, 1);
        HitColor();
        Invoke("SetColor", 0.1f);
        if (enemyHp <= 0)
        {
            Instantiate(dieParticle, bodyTrans.position, Quaternion.identity);
            if (!isNoMeat)
            {
                // Integer Random.Range excludes 3, so the item drops on one roll in three.
                if (Random.Range(0, 3) == 0)
                {
                    ObjectInstance.instance.CreatSurviveItem(myTrans.position, 0);
                }
            }
            SharData.instance.PlayEffect(grung, 0.5f);

            // Deactivating rather than destroying keeps the object for reuse; OnEnable restores
            // its hp.
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Reached by message from CampFire. It kills regardless of hp.
    /// </summary>
    void FireDie()
    {
        // Same death path as HitAction but without the number popup or hit sound. With hp set to
        // 0, the bar shows empty and the death branch always runs.
        Debug.Log("fire");
        Instantiate(hitEffect, bodyTrans.position, Quaternion.identity);
        enemyHp = 0;
        float s = enemyHp / maxHp;
        if (s < 0)
        {
            s = 0;
        }
        hpBar.localScale = new Vector3(s, 1, 1);
        HitColor();
        Invoke("SetColor", 0.1f);
        if (enemyHp <= 0)
        {
            Instantiate(dieParticle, bodyTrans.position, Quaternion.identity);
            if (!isNoMeat && Random.Range(0, 3) == 0)
            {
                ObjectInstance.instance.CreatSurviveItem(myTrans.position, 0);
            }
            SharData.instance.PlayEffect(grung, 0.5f);

            this.gameObject.SetActive(false);
        }
    }
    void FixedUpdate()
    {
        //bullet layer검사
        Vector2 pos = new Vector2(myTrans.position.x, myTrans.position.y);
        // The probe sits frontDist ahead in the facing direction. _dir is 0 until the first chase,
        // or until a far enemy is moved near, so the probe starts at the centre.
        pos.x += frontDist * _dir;

        // A tool overlapping this small probe deals damage computed by ToolMng from this enemy's
        // attack; results of 0 or less are ignored.
        Collider2D col = Physics2D.OverlapCircle(pos, 0.025f, toolLayer);
        if (col != null)
        {
            //뷸릿 공격
            ToolMng toolMng = col.GetComponent<ToolMng>();
            if (toolMng != null)
            {
                int dam = toolMng.GetDamage(attack);
                if (dam > 0)
                {
                    HitAction(dam);
                }
            }
        }

        //y축 평형 보정
        Vector3 wp = myTrans.position;
        // Pins the enemy to y 0 on every physics step.
        if (wp.y != 0)
        {
            wp.y = 0;
        }
        myTrans.position = wp;

        float mypos = myTrans.position.x;
        float pos2 = playerTrans.position.x;
        float dis2 = (Mathf.Abs(mypos - pos2));

        // Enemies more than 10 away are moved to 5 units from the player, on their own side when
        // they have not chased yet.
        if (dis2 > 10)
        {
            // Example: an enemy 12 units right of the player with _dir 0 gets _dir -1 and is
            // placed at player x + 5.
            if (_dir == 0)
                _dir = mypos > pos2 ? -1 : 1;
            wp.x = playerTrans.position.x + (5 * -_dir);
            myTrans.position = wp;
        }
        else if (dis2 <= distanceAttack)
        {
            // A new attack starts only when the previous one has used all its hits and the
            // cooldown is over. It halts the enemy and sets the attack animation state.
            if (_attackCount == 0 && _attackDelayTime <= 0)
            {
                _attackDelayTime = attackDelayTime;
                _attackCount = attackCount;
                aniState = 1;
                rb2b.velocity = new Vector2(0, 0);
            }
        }
        else
        {
            if (_attackCount == 0)
            {
                // The cooldown counts down only here, while the player is out of range and no hits
                // are pending; the enemy stands still meanwhile.
                if (_attackDelayTime > 0)
                {
                    aniState = 0;
                    rb2b.velocity = new Vector2(0, 0);

                    _attackDelayTime -= Time.deltaTime;
                }
                else
                {

                    // Faces and runs toward the player. Scale x is 1 when moving left and -1 when
                    // moving right.
                    if (myTrans.position.x - playerTrans.position.x > 0)
                    {
                        _dir = -1;
                        myTrans.localScale = new Vector3(1, 1, 1);
                    }
                    else
                    {
                        _dir = 1;
                        myTrans.localScale = new Vector3(-1, 1, 1);
                    }

                    rb2b.velocity = new Vector2(runSpeed * _dir, 0);

                    //애니메이션
                    aniState = 0;
                }
            }

        }
        // State receives 1 during an attack and 0 while standing or running.
        playerAvatar.SetInteger("State", aniState);
    }
}
