/*
 * Drives one upgrade button whose cost in typePrice grows with the current level of the upgrade
 * chosen by index. Update shows that scaled cost, the effect text and the next-level icon, and
 * enables the button when the shared stock covers it. A click re-scales, re-checks and deducts,
 * then raises the matching level in SharData. Update and OnButtonClick repeat the same scaling
 * rule, so both must change together or the shown price will differ from the charged one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUpgradeBox : MonoBehaviour {
    public Button   myButton;          // 作成ボタン
    public Text[]   texts = null;
    public Image[]  images = null;
    public Sprite[] imageIcons;

    /// <summary>
    /// Selects both the level that scales prices and what a purchase changes: 0 to 7 and 10 to 15
    /// raise a level, while 8 and 9 restore health.
    /// </summary>
    public int      index;			// どの強化か判定用
    /// <summary>
    /// Sprites per level; Update shows the one for the next level of sword, axe or pick axe,
    /// falling back to the last sprite.
    /// </summary>
    public Sprite[] iconImages = null;
    public Image    icon;
    public Text     effectText;		// 説明文

    /// <summary>
    /// x is the resource type and the index into imageIcons, y the base price before level scaling;
    /// only types 0 to 3 are checked or charged.
    /// </summary>
    public Vector2[] typePrice = null;
    
    public AudioClip effectSound = null;
    public AudioClip buttonSound = null;

    // Use this for initialization
    void Start () {
        myButton.onClick.AddListener(() => OnButtonClick());
    }

    /// <summary>
    /// ボタンがクリックされたら
    /// </summary>
    public void OnButtonClick() {
        // Holds the scaled price per cost so the charge pass uses the same amounts that were
        // checked; with three slots, typePrice may hold at most three entries.
        int[] tempPrice = new int[3] { 0, 0, 0 };

        for (int i = 0; i < typePrice.Length; i++) {
            int type = (int)typePrice[i].x;
            tempPrice[i] = (int)typePrice[i].y;

            //レベルを反映させる
            switch (index) {
            case 0:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.hpLevel;
                break;

            case 1:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.swordLevel;
				break;

            case 2:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.axeLevel;
				break;

            case 3:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.pickAxeLevel;
				break;

            case 4:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.trapLevel;
				break;

            case 5:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.mineLevel;
				break;

            case 6:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.wallLevel;
				break;

            case 7:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.fireLevle;
				break;

            case 10:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.gunLevel;
                break;

            case 11:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.gunLevel2;
                break;

            case 12:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.trapDura;
                break;

            case 13:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.wallDura;
                break;

            case 14:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.gunBullet;
                break;

            case 15:
                tempPrice[i] = tempPrice[i] + tempPrice[i] * SharData.instance.gunBullet2;
				break;
            }

            // Any short resource returns before the charge loop runs, so a failed click spends
            // nothing and plays no sound.
            switch (type) {
            case 0:     //Meat
                if (tempPrice[i] > SharData.instance.meatCount)
                    return;
                break;

            case 1:     //Iron
                if (tempPrice[i] > SharData.instance.ironCount)
                    return;
                break;

            case 2:     //Tree
                if (tempPrice[i] > SharData.instance.treeCount)
                    return;
                break;

            case 3:     //Coal
                if (tempPrice[i] > SharData.instance.coalCount)
                    return;
                break;
            }
        }

        // Deducts the scaled prices stored in tempPrice, the same amounts the check pass compared.
        for (int i = 0; i < typePrice.Length; i++) {
            int type = (int)typePrice[i].x;

            //足りていれば
            switch (type) {
            case 0:     //Meat
                SharData.instance.meatCount -= tempPrice[i];
                break;

            case 1:     //Iron
                SharData.instance.ironCount -= tempPrice[i];
                break;

            case 2:     //Tree
                SharData.instance.treeCount -= tempPrice[i];
                break;

            case 3:     //Coal
                SharData.instance.coalCount -= tempPrice[i];
                break;
            }
        }


        //ここでSEをならして音を犯すすかを決める
        if (effectSound != null) {
            SharData.instance.PlayEffect(effectSound, 1.0f);
        }

        //ここでSEをならして音を犯すすかを決める
        if (buttonSound != null) {
            SharData.instance.PlayEffect(buttonSound, 1.0f);
        }

        //アイテムを反映する
        if (index == 0) {
            //体力強化
            SharData.instance.hpLevel++;
        }
        // This chain is separate from the index 0 test above; since index has a single value, at
        // most one branch of the two runs.
        if (index == 1) {
            //剣の強化
            SharData.instance.swordLevel++;
        } else if (index == 2) {
            //斧強化
            SharData.instance.axeLevel++;
        } else if (index == 3) {
            //ピック強化
            SharData.instance.pickAxeLevel++;
        } else if (index == 4) {
            //罠の強化
            SharData.instance.trapLevel++;
        } else if (index == 5) {
            //地雷強化
            SharData.instance.mineLevel++;
        } else if (index == 6) {
            //壁の強化
            SharData.instance.wallLevel++;
        } else if (index == 7) {
            //死体に火をつける
            SharData.instance.fireLevle++;
        } else if (index == 8) {
            //体力が回復する
            int maxHp = 100 + SharData.instance.hpLevel * 20;
            // Health is capped at 100 + 20 per hpLevel; at hpLevel 2 the cap is 140, so 135 + 10
            // becomes 140.
            SharData.instance.playerHp += 10;

            if (SharData.instance.playerHp > maxHp) {
                SharData.instance.playerHp = maxHp;
            }

        } else if (index == 9) {
            //体力が回復する
            int maxHp = 100 + SharData.instance.hpLevel * 20;
            // Same cap as index 8 with a larger heal: at hpLevel 0 the cap is 100, so 50 + 80
            // becomes 100.
            SharData.instance.playerHp += 80;

            if (SharData.instance.playerHp > maxHp) {
                SharData.instance.playerHp = maxHp;
            }

        } else if (index == 10) {
            SharData.instance.gunLevel++;

        } else if (index == 11) {
            SharData.instance.gunLevel2++;

        } else if (index == 12) {
            SharData.instance.trapDura++;

        } else if (index == 13) {
            SharData.instance.wallDura++;

        } else if (index == 14) {
            SharData.instance.gunBullet++;

        } else if (index == 15) {
            //2のほうね
            SharData.instance.gunBullet2++;
            
        }
    }

    /// <summary>
    /// Runs every frame to refresh labels, prices and the button, so changes made to SharData
    /// elsewhere show up without any call into this component.
    /// </summary>
    void Update() {
        // i is declared outside the loop so the hiding loop below continues from the first unused
        // slot.
        int i = 0;

        // すべて足りているなら。
        bool isUp = true;
        for (; i < typePrice.Length; i++) {
            images[i].gameObject.SetActive(true);
            int type = (int)typePrice[i].x;
            images[i].sprite = imageIcons[type];

            int price = (int)typePrice[i].y;

            switch (index) {
            case 0:
                // The text describes the level after purchase: at hpLevel 1 it reads 100 + 2 × 20
                // = 140% Energy, the same value as the health cap that hpLevel 2 gives the healing
                // branches.
                effectText.text = (100 + (SharData.instance.hpLevel + 1) * 20) + "% Energy";
                price = price + price * SharData.instance.hpLevel;
                break;

            case 1:
                // The sword text uses the current level without adding 1: level 0 shows 120% and
                // level 1 shows 140%.
                effectText.text = (120 + SharData.instance.swordLevel * 20) + "% Sword Power";
                price = price + price * SharData.instance.swordLevel;
                // Shows the icon for the next level, clamped to the last sprite once the level
                // runs past the array; with four sprites, both level 2 and level 5 show sprite 3.
                if (iconImages.Length > SharData.instance.swordLevel + 1) {
                    icon.sprite = iconImages[SharData.instance.swordLevel + 1];
                } else {
                    icon.sprite = iconImages[iconImages.Length - 1];
                }

                break;
            case 2:
                effectText.text = (110 + SharData.instance.axeLevel * 10) + "% Axe Speed";
                price = price + price * SharData.instance.axeLevel;
                if (iconImages.Length > SharData.instance.axeLevel + 1) {
                    icon.sprite = iconImages[SharData.instance.axeLevel + 1];
                } else {
                    icon.sprite = iconImages[iconImages.Length - 1];
                }

                break;
            case 3:
                effectText.text = (110 + SharData.instance.pickAxeLevel * 10) + "% PickAxe Speed";
                price = price + price * SharData.instance.pickAxeLevel;
                if (iconImages.Length > SharData.instance.pickAxeLevel + 1) {
                    icon.sprite = iconImages[SharData.instance.pickAxeLevel + 1];
                } else {
                    icon.sprite = iconImages[iconImages.Length - 1];
                }

                break;
            case 4:
                effectText.text = (100 + (SharData.instance.trapLevel + 1) * 50) + "% Damage";
                price = price + price * SharData.instance.trapLevel;
                break;

            case 5:
                effectText.text = (100 + (SharData.instance.mineLevel + 1) * 50) + "% Damage";
                price = price + price * SharData.instance.mineLevel;
                break;

            case 6:
                effectText.text = (100 + (SharData.instance.wallLevel + 1) * 50) + "% Damage";
                price = price + price * SharData.instance.wallLevel;
                break;

            // Index 7 scales the price but leaves effectText unchanged.
            case 7:
                price = price + price * SharData.instance.fireLevle;
                break;

            case 10:
                effectText.text = (100 + (SharData.instance.gunLevel + 1) * 25) + "% Damage";
                price = price + price * SharData.instance.gunLevel;
                break;

            case 11:
                effectText.text = (100 + (SharData.instance.gunLevel2 + 1) * 25) + "% Damage";
                price = price + price * SharData.instance.gunLevel2;
                break;

            case 12:
                // Durability upgrades show a level step; at trapDura 0 this reads LV1 -> LV2.
                effectText.text = "LV" + (SharData.instance.trapDura + 1) + " -> LV" + (SharData.instance.trapDura + 2);
                price = price + price * SharData.instance.trapDura;
                break;


            case 13:
                effectText.text = "LV" + (SharData.instance.wallDura + 1) + " -> LV" + (SharData.instance.wallDura + 2);
                price = price + price * SharData.instance.wallDura;
                break;


            case 14:
                // At gunBullet 0 this reads 60 Bullet, and each level adds 20.
                effectText.text = (40 + (SharData.instance.gunBullet + 1) * 20) + " Bullet";
                price = price + price * SharData.instance.gunBullet;
                break;


            case 15:
                effectText.text = (20 + (SharData.instance.gunBullet2 + 1) * 10) + " Bullet";
                price = price + price * SharData.instance.gunBullet2;
                break;
            }

            // The label shows the scaled price, the same value the click handler will charge for
            // this entry.
            texts[i].text = price + "";

            //足りていれば
            switch (type) {
            case 0:     //Meat
                if (price > SharData.instance.meatCount) {
                    isUp = false;
                }
                break;

            case 1:     //Iron
                if (price > SharData.instance.ironCount) {
                    isUp = false;
                }
                break;

            case 2:     //Tree
                if (price > SharData.instance.treeCount) {
                    isUp = false;
                }
                break;

            case 3:     //Coal
                if (price > SharData.instance.coalCount) {
                    isUp = false;
                }
                break;
            }
        }
        
        if(isUp) {
            myButton.interactable = true;
        }
        else {
            myButton.interactable = false;
        }

        // Hides the unused cost slots up to three, so images needs at least three entries.
        for(; i < 3; i++) {
            images[i].gameObject.SetActive(false);
        }


    }
}// おわり
