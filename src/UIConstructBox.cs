/*
 * Drives one build button in a construction menu. Each frame, Update shows the cost icons and
 * amounts from typePrice and enables the button only when the shared stock in SharData covers
 * every cost. A click re-checks the stock, deducts every cost, then spawns the building chosen by
 * index through ObjectInstance. Resource types 0 to 4 map to the five resource counters; any other
 * type is neither checked nor charged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIConstructBox : MonoBehaviour {
	public Button myButton = null;			// 作成ボタン
	public Text[] texts = null;
	public Image[] images = null;
	public Sprite[] imageIcons;
	public int index = 0;                   // どの建物か判定用
	public Text effectText;					// 説明文

	/// <summary>
	/// Each entry is one cost: x is the resource type, also used as the index into imageIcons, and
	/// y is the amount, truncated to int. texts and images need one entry per cost, and images
	/// needs at least three for the hiding loop in Update.
	/// </summary>
	public Vector2[] typePrice = null;

	/// <summary>
	/// このItemをクリックした際のサウンド
	/// </summary>
	public AudioClip buttonSound = null;

	// Use this for initialization
	void Start() {
		myButton.onClick.AddListener(() => OnButtonClick());
	}

	/// <summary>
	/// ボタンがクリックされたら
	/// </summary>
	public void OnButtonClick() {
		// ボタンがクリックされたならSEを鳴らす。
		if (buttonSound != null) {
			SharData.instance.PlayEffect(buttonSound, 1.0f);
		}

		// All costs are checked before any is deducted, so a click with any resource short returns
		// without spending anything.
		for (int i = 0; i < typePrice.Length; i++) {
			int type = (int)typePrice[i].x;
			int price = (int)typePrice[i].y;

			switch (type) {
				case 0:     //Meat
					if (price > SharData.instance.meatCount)
						return;
					break;

				case 1:     //Iron
					if (price > SharData.instance.ironCount)
						return;
					break;

				case 2:     //Tree
					if (price > SharData.instance.treeCount)
						return;
					break;

				case 3:     //Coal
					if (price > SharData.instance.coalCount)
						return;
					break;

				case 4:     //lcoal
					if (price > SharData.instance.lcoalCount)
						return;
					break;
			}
		}

		for (int i = 0; i < typePrice.Length; i++) {
			int type = (int)typePrice[i].x;
			int price = (int)typePrice[i].y;

			//足りていれば
			switch (type) {
				case 0:     //Meat
					SharData.instance.meatCount -= price;
					break;

				case 1:     //Iron
					SharData.instance.ironCount -= price;
					break;

				case 2:     //Tree
					SharData.instance.treeCount -= price;
					break;

				case 3:     //Coal
					SharData.instance.coalCount -= price;
					break;

				case 4:     //lcoal
					SharData.instance.lcoalCount -= price;
					break;
			}
		}

		//アイテムを出現させる
		switch (index) {
			case 1:
				ObjectInstance.instance.CreateItem(1);
				break;
			case 2:
				ObjectInstance.instance.CreateItem(2);
				break;
			case 3:
				ObjectInstance.instance.CreateItem(3);
				break;
			case 4:
				ObjectInstance.instance.CreateItem(0);
				break;
			case 5:
				SharData.instance.coalCount++;
				break;
			case 6:
				ObjectInstance.instance.CreateItem(4);
				break;
			case 7:
				ObjectInstance.instance.CreateItem(5);
				break;
			case 8:
				ObjectInstance.instance.CreateItem(6);
				break;
			case 9:
				ObjectInstance.instance.CreateItem(7);
				break;
			case 10:
				ObjectInstance.instance.CreateItem(8);
				break;
		}
	}

	void Update() {
		for (int i = 0; i < typePrice.Length; i++) {
			images[i].gameObject.SetActive(true);
			int type = (int)typePrice[i].x;
			images[i].sprite = imageIcons[type];

			int price = (int)typePrice[i].y;

			texts[i].text = price + "";
		}

		// すべて足りているなら。
		int typeCount = 0;
		bool isCraft = true;
		for (int i = 0; i < typePrice.Length; i++) {
			++typeCount;
			int type = (int)typePrice[i].x;
			int price = (int)typePrice[i].y;

			//足りていれば
			switch (type) {
				case 0:     //Meat
					if (price > SharData.instance.meatCount) {
						isCraft = false;
					}
					break;

				case 1:     //Iron
					if (price > SharData.instance.ironCount) {
						isCraft = false;
					}
					break;

				case 2:     //Tree
					if (price > SharData.instance.treeCount) {
						isCraft = false;
					}
					break;

				case 3:     //Coal
					if (price > SharData.instance.coalCount) {
						isCraft = false;
					}
					break;

				case 4:     //lcoal
					if (price > SharData.instance.lcoalCount) {
						isCraft = false;
					}
					break;
			}
		}
		if (isCraft) {
			myButton.interactable = true;
		}
		else {
			myButton.interactable = false;
		}

		// typeCount equals the number of costs here, so the remaining slots up to three are
		// hidden; with two costs, only images[2] is turned off.
		for (; typeCount < 3; ++typeCount) {
			images[typeCount].gameObject.SetActive(false);
		}
	}
}// おわり
