/*
 * Campfire that kills a ghost touching its inner light and heals the player standing in its light
 * every 3 seconds while hp is below the maximum. It lights up only at night and switches itself
 * off after remainTime seconds unless isForever is set.
 */
using UnityEngine;

public class CampFire : MonoBehaviour
{
    public GameObject pointLight;
    public float lightSize=0.5f;
    public float remainTime = 180;
    
    public LayerMask playerLayer;
    public LayerMask ghostLayer;
    public bool isForever;
    bool isUp;
    public Transform myTrans;
    float lifeUpTime;
    /// <summary>
    /// Resetting the age lets a fire that was switched off be reused with a full lifetime.
    /// </summary>
    private void OnEnable()
    {
        startTime = 0;
    }
    float startTime = 0;
    void Update()
    {
        float maxHp = 100 + SharData.instance.hpLevel * 20;
        float time = SharData.instance.dayTime * 0.15f;
        // OverlapCircle returns a single collider, so at most one ghost is told to die per frame.
        Collider2D ghost =Physics2D.OverlapCircle(myTrans.position, lightSize*0.4f, ghostLayer);
        if (ghost != null)
        {
            ghost.SendMessage("FireDie", SendMessageOptions.DontRequireReceiver);
        }
        if (SharData.instance.playerHp < maxHp)
        {
            // The heal timer only runs while hp is below the maximum.
            lifeUpTime += Time.deltaTime;
            if (lifeUpTime > 3f)
            {
                lifeUpTime = 0;
                // The player must be within lightSize. Each tick heals 2 × (1 + fireLevle × 0.5),
                // for example 4 at level 2, capped at 100 + hpLevel × 20.
                Collider2D col = Physics2D.OverlapCircle(myTrans.position, lightSize, playerLayer);
                if (col != null)
                {
                    //체력증가
                    SharData.instance.playerHp+= (2* (1 + SharData.instance.fireLevle*0.5f));
                    if (SharData.instance.playerHp > maxHp)
                        SharData.instance.playerHp = maxHp;
                }
            }
        }

        //조명끄기
        if (time < 12)
        {
            pointLight.SetActive(false);
            isUp = true;
        }
        else
        {
            pointLight.SetActive(true);
        }

        if (isForever) return;
        startTime += Time.deltaTime;
        if (startTime > remainTime)
        {
            this.gameObject.SetActive(false);
        }
    }
}
