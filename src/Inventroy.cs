/*
 * Copies five shared resource counts into texts 0 to 4 every frame, so the array needs at least
 * five entries.
 */
using UnityEngine;
using UnityEngine.UI;
public class Inventroy : MonoBehaviour {
    public Text[] texts;
	// Update is called once per frame
	void Update () {
        texts[0].text = SharData.instance.meatCount.ToString();
        texts[1].text = SharData.instance.treeCount.ToString();
        texts[2].text = SharData.instance.ironCount.ToString();
        texts[3].text = SharData.instance.lcoalCount.ToString();
        texts[4].text = SharData.instance.coalCount.ToString();

    }
}
