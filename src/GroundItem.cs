/*
 * Dropped item that hops in an arc to a spot up to 0.4 units sideways, then sinks to y 0, and
 * becomes collectable once the arc ends. The arc is computed on the first Update after each
 * enable, so it starts from the position set at spawn.
 */
using UnityEngine;

public class GroundItem : MonoBehaviour
{
    float MAX_Y = 0.3f;

    Vector3 destPos;
    Vector3 startPos;

    float vx, vy;
    float g;

    float time;
    float mht = 0.5f;
    float mh;
    float dh;
    float t = 0;

    bool isInit;
    public Collider2D coll;
    public int type;
    private void OnEnable()
    {
        coll.enabled = false;
        isInit = false;
        t = 0;
    }

    void IntiMove()
    {
        startPos = this.transform.position;
        destPos = startPos;
        destPos.x += Random.Range(-0.4f, 0.4f);

        dh = destPos.x - startPos.y;
        mh = (MAX_Y - startPos.y);

        // These values make the arc peak at MAX_Y after mht seconds and return to the start height
        // at time 1. For example, start y 0.1 gives mh 0.2, g 1.6 and vy 0.8, with the peak at 0.5
        // s.
        g = ((2 * mh) / (mht * mht));
        vy = Mathf.Sqrt(2 * g * mh);
        time = 1f;
        vx = -(startPos.x - destPos.x) / time;
    }
    void Update()
    {
        if (!isInit)
        {
            isInit = true;
            IntiMove();
        }

        t += Time.deltaTime;

        if (t > time)
        {
            coll.enabled = true;
            if (this.transform.position.y > 0)
            {
                Vector3 wp = this.transform.position;
                // After the arc, the item sinks at a steady 0.5 × g per second until y is no
                // longer above 0.
                wp.y -= Time.deltaTime * 0.5f * g;
                this.transform.position = wp;
            }
        }
        else
        {
            float curx = startPos.x + vx * t;
            float cury = startPos.y + vy * t - 0.5f * g * t * t;
            this.transform.position = new Vector3(curx, cury, 0);
        }
    }
}
