/*
 * Homing projectile: once given a target and damage, it turns to face the target and moves toward
 * the target's current position every frame. Within 0.1 units it explodes. An area bullet damages
 * every EnemyMng within 0.5 units on the chosen layers and asks the player object to shake the
 * camera. A plain bullet sends HitAction to the target and its parents. Either way it spawns the
 * particle, plays the sound and destroys itself, and it also destroys itself once the target is
 * gone.
 */
using UnityEngine;

public class BulletMng : MonoBehaviour
{
    Transform targetTr;
    public GameObject destroyParticle;
    public AudioClip destroySound;
    public LayerMask layer;
    public bool isAround;
    /// <summary>
    /// Damage dealt on impact; SetTarget overwrites this default of 1.
    /// </summary>
    int dam=1;
    /// <summary>
    /// Call this right after spawning: a bullet with no target, or whose target has been destroyed,
    /// destroys itself in Update.
    /// Aiming here means the first frame is already drawn rotated.
    /// </summary>
    public void SetTarget(Transform tr,int d)
    {
        dam = d;
        targetTr = tr;

        //회전
        if (targetTr.position.x > this.transform.position.x)
        {
            // For a target on the right the sprite is left unmirrored and is rotated by the angle
            // of the direction toward the target.
            this.transform.localScale = new Vector3(1, 1, 1);
        Vector3 offset = Vector3.Normalize(targetTr.position - this.transform.position);
        float angle = Mathf.Atan2(offset.y, offset.x)*Mathf.Rad2Deg;
              this.transform.rotation = Quaternion.Euler(0, 0, angle  );
        }
        else
        {
            // For a target on the left the sprite is mirrored, and the angle comes from the
            // reversed direction with y negated, so the mirrored sprite still tilts toward the
            // target. For a target straight to the left, the reversed direction is (1,0) and the
            // angle is 0.
            this.transform.localScale = new Vector3(-1, 1, 1);
            Vector3 offset = Vector3.Normalize(this.transform.position-targetTr.position );
            float angle = Mathf.Atan2(-offset.y, offset.x) * Mathf.Rad2Deg;
            this.transform.rotation = Quaternion.Euler(0, 0, angle);
        }
    }
    void Update()
    {
        if (targetTr==null)
        {
            Destroy(this.gameObject);
            return;
        }
        // Destroy takes effect only after this frame's updates, so the turning and moving below
        // still run once after Boom.
        if (Vector3.Distance(targetTr.position, this.transform.position)<0.1f)
        {
            Boom();
        }
        //회전
        Vector3 bpos = this.transform.position;
        // Same facing rule as SetTarget, repeated every frame because the target can move.
        if (targetTr.position.x > this.transform.position.x)
        {
            this.transform.localScale = new Vector3(1, 1, 1);
            Vector3 offset = Vector3.Normalize(targetTr.position - this.transform.position);
            float angle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
            this.transform.rotation = Quaternion.Euler(0, 0, angle);
        }
        else
        {
            this.transform.localScale = new Vector3(-1, 1, 1);
            Vector3 offset = Vector3.Normalize(this.transform.position - targetTr.position);
            float angle = Mathf.Atan2(-offset.y, offset.x) * Mathf.Rad2Deg;
            this.transform.rotation = Quaternion.Euler(0, 0, angle);
        }
        //이동
        Vector3 dir = (targetTr.position - this.transform.position);

        // Moves 5 units per second along the current direction to the target, so the path bends
        // whenever the target moves.
        bpos += (dir.normalized) * Time.deltaTime * 5f;
        this.transform.position = bpos;
    }
    void Boom()
    {
        if (isAround)
        {
            // Every collider on the given layers within 0.5 units is checked; colliders without an
            // EnemyMng are skipped.
            Collider2D[] cols = Physics2D.OverlapCircleAll(this.transform.position, 0.5f, layer);
            for (int i = 0; i < cols.Length; i++)
            {
                EnemyMng enemy = cols[i].GetComponent<EnemyMng>();
                if (enemy != null)
                {
                    enemy.HitAction(dam);
                }
            }
            Instantiate(destroyParticle, this.transform.position, Quaternion.identity);

            // With DontRequireReceiver, a player object that has no BoomCam method raises no
            // error.
            ObjectInstance.instance.playerObject.SendMessage("BoomCam", this.transform.position,SendMessageOptions.DontRequireReceiver);
            SharData.instance.PlayEffect(destroySound, 0.5f);
        }
        else
        {
            SharData.instance.PlayEffect(destroySound, 0.5f);
            Instantiate(destroyParticle, this.transform.position, Quaternion.identity);
            if (targetTr != null)
            {
                // SendMessageUpwards reaches HitAction on the hit transform or on any of its
                // parents, so the target may be a child object of the enemy.
                targetTr.SendMessageUpwards("HitAction", dam,SendMessageOptions.DontRequireReceiver);
            }
        }
        Destroy(this.gameObject);
    }
}
