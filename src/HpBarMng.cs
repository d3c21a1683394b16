/*
 * Shows the player's hp as text and as a fill bar each frame while playing. When hp reaches 0 it
 * ends the game once: it clears isGamePlaying, replaces the player with a particle and shows the
 * result panel a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpBarMng : MonoBehaviour
{
    public Image hpBarImg;
    public GameObject resultObject;
    public GameObject playerObject;
    public GameObject particel;

    public Text hpText;
    void GameEnd()
    {
        resultObject.SetActive(true);
    }
    void Update()
    {
        if (!SharData.instance.isGamePlaying)
        {
            return;
        }
        float amount = 0;

        // Max hp is 100 + hpLevel × 20, as in CampFire.
        amount = SharData.instance.playerHp / (100 + SharData.instance.hpLevel * 20);


        hpText.text =""+ (int)SharData.instance.playerHp;

        if (amount <= 0)
        {
            amount = 0;
            SharData.instance.isGamePlaying = false;
            Instantiate(particel, playerObject.transform.position, Quaternion.identity);
            playerObject.SetActive(false);
            Invoke("GameEnd", 1);
        }

        //19% ~ 100%
        amount *= 0.82f;
        // Half hp gives a fill of 0.6, and full hp gives 1.01.
        amount += 0.19f;
        hpBarImg.fillAmount = amount;
    }
}
