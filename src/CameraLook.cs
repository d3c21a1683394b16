/*
 * Moves the camera to follow the player's x position under a zoom value. It fades daytime clouds
 * and night stars by the shared clock, and scrolls and wraps the background layers for parallax.
 * LateUpdate derives size, height and the x limit from zoom and moves the camera. It then shifts
 * each layer by how far the camera moved since the previous frame, which is tracked through backX.
 */
using UnityEngine;

public class CameraLook : MonoBehaviour
{
    public Transform player;
    public Transform myTrans;
    public float backGroundMoveSpeed = 0.5f;
    public ChildLerpColor[] dayClouds;
    public ChildLerpColor[] nightStars;
    
    float dayAlpha = 1;
    float backX;
    float nightAlpha;
    public Transform[] backImages;
    public AudioClip bgm;
    //줌 0.1600
    public float zoom = 0.159999f;
    public Camera cam;
    void Start () {
        SharData.instance.PlayeBgm(bgm);
    }
    public void SetZoom(float z)
    {
        // Scales by 0.1, so inputs 0 to 10 cover the 0 to 1 range the lerps in LateUpdate use; an
        // input of 10 gives orthographic size 5.
        zoom = z*0.1f;
    }
	void LateUpdate ()
    {
        cam.orthographicSize = Mathf.Lerp(1, 5, zoom);
        float lens = Mathf.Lerp(0.55f, 2.42f, zoom);

        // Same clock conversion as the other scripts: hours below 12 count as day.
        float time = SharData.instance.dayTime * 0.15f;
        float ml = Mathf.Lerp(147, 144.8f, zoom);
        if (time < 12)
        {
            dayAlpha = Mathf.Lerp(dayAlpha, 1, Time.deltaTime);
            nightAlpha = Mathf.Lerp(nightAlpha, 0, Time.deltaTime);
         
        }else
        {
            dayAlpha = Mathf.Lerp(dayAlpha, 0, Time.deltaTime);
            nightAlpha = Mathf.Lerp(nightAlpha, 1, Time.deltaTime);

        }
        // Exactly three entries of dayClouds, nightStars and backImages are used.
        for (int i = 0; i < 3; i++)
        {
            dayClouds[i].SetAlpha(dayAlpha);
            nightStars[i].SetAlpha(nightAlpha);

        }
        Vector3 pos = myTrans.position;
        pos.x = player.position.x;
        pos.y =- lens;
        
        // Clamps x to ±ml. ml falls from 147 to 144.8 as zoom rises, so a more zoomed-out camera
        // stops earlier.
        if (pos.x > ml)
        {
            pos.x = ml;
        }else if (pos.x < -ml)
        {
            pos.x = -ml;
        }
        myTrans.position = pos;
        float dis = pos.x - backX;
        // A camera move of 2 units or more in one frame does not scroll the layers. backX still
        // updates, so scrolling carries on from the new place.
        if (Mathf.Abs(dis) < 2)
        {
            for (int i = 0; i < 3; i++)
            {
                Vector3 bp = backImages[i].localPosition;
                bp.x -= dis * backGroundMoveSpeed;
                bp.y = lens;
                // A layer that passes ±6 wraps to the far side: x 6.2 becomes -2.8, and x -6.1
                // becomes 2.9.
                if (bp.x >= 6)
                {
                    bp.x = -3 + (bp.x - 6);
                }
                else if(bp.x <= -6)
                {
                    bp.x = 3+(bp.x + 6);
                }
                backImages[i].localPosition = bp;
            }
            for (int i = 0; i < 3; i++)
            {
                Vector3 bp = dayClouds[i].myTrans.localPosition;
                bp.x -= dis * backGroundMoveSpeed;
                bp.y = lens;
                if (bp.x >= 6)
                {
                    bp.x = -3 + (bp.x - 6);
                }
                else if (bp.x <= -6)
                {
                    bp.x = 3 + (bp.x +6);
                }
                dayClouds[i].myTrans.localPosition = bp;
            }
            for (int i = 0; i < 3; i++)
            {
                Vector3 bp = nightStars[i].myTrans.localPosition;
                bp.x -= dis * backGroundMoveSpeed;
                bp.y = lens;
                if (bp.x >= 6)
                {
                    bp.x = -3 + (bp.x - 6);
                }
                else if (bp.x <= -6)
                {
                    bp.x = 3 + (bp.x +6);
                }
                nightStars[i].myTrans.localPosition = bp;
            }
        }
        myTrans.position = pos;
        backX = pos.x;
    }
}
