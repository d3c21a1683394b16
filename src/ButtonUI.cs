/*
 * Context button that offers one crafting action, chosen by a type code, and pays for it from the
 * shared resource counts. SetType must run first: it shows or hides the button and fills in its
 * label, cost icons and cost numbers. ButtonClick then checks and deducts the matching cost, hands
 * the type to the player and hides the button. The costs shown in SetType and the costs checked in
 * ButtonClick are written separately and must be kept equal.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonUI : MonoBehaviour
{
    public Text mainText;
	public Sprite[] itemSprite;   
	public Image Icon;
	 
	public Sprite[] imageIcons;
	public Image[] images;
	public Text[] texts;

    public PlayerScript player;
    public AudioClip clickSound;
    /// <summary>
    /// Last type given to SetType. It is 0 until then, so a click before SetType acts as the
    /// open-box action.
    /// </summary>
    int type;
    public void SetType(int t)
    {
        type = t;
        // -1 hides the button. 0 shows a single cost of 5. Types 1 and 2 show the same label and
        // the same two costs, 10 and 5.
        switch (type)
        {
            case -1:
                this.gameObject.SetActive(false);
                break;
            case 0:
                this.gameObject.SetActive(true);
                mainText.text = "OPEN BOX";
                images[0].sprite = imageIcons[1];
                texts[0].text = "" + 5;
                images[0].gameObject.SetActive(true);
                images[1].gameObject.SetActive(false);
                images[2].gameObject.SetActive(false);
                break;
            case 1:
                this.gameObject.SetActive(true);
                mainText.text = "RELOAD BULLET";
                images[0].sprite = imageIcons[1];
                texts[0].text = "" + 10;
                images[0].gameObject.SetActive(true);
                images[1].sprite = imageIcons[3];
                texts[1].text = "" + 5;
                images[1].gameObject.SetActive(true);
                images[2].gameObject.SetActive(false);
                break;
            case 2:
                this.gameObject.SetActive(true);
                mainText.text = "RELOAD BULLET";
                images[0].sprite = imageIcons[1];
                texts[0].text = "" + 10;
                images[0].gameObject.SetActive(true);
                images[1].sprite = imageIcons[3];
                texts[1].text = "" + 5;
                images[1].gameObject.SetActive(true);
                images[2].gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Types 1 and 2 both take 10 iron and 5 coal; only the type passed to the player tells them
    /// apart. When the counts are too low nothing happens: no sound plays and the button stays
    /// shown. Type -1 matches no case.
    /// </summary>
    public void ButtonClick()
    {
        switch (type)
        {
            case 0:
                if (SharData.instance.ironCount >= 5)
                {
                    SharData.instance.PlayEffect(clickSound, 1f);
                    SharData.instance.ironCount -= 5;
                    player.ClickButtonUI(type);
                    this.gameObject.SetActive(false);
                }
                break;
            case 1:
                if (SharData.instance.ironCount >= 10&& SharData.instance.coalCount>=5)
                {
                    SharData.instance.PlayEffect(clickSound, 1f);
                    SharData.instance.ironCount -= 10;
                    SharData.instance.coalCount -= 5;
                    player.ClickButtonUI(type);
                    this.gameObject.SetActive(false);
                }
                break;
            case 2:
                if (SharData.instance.ironCount >= 10&&SharData.instance.coalCount>=5)
                {
                    SharData.instance.PlayEffect(clickSound, 1f);
                    SharData.instance.ironCount -= 10;
                    SharData.instance.coalCount -= 5;
                    player.ClickButtonUI(type);
                    this.gameObject.SetActive(false);
                }
                break;
        }
    }
}
