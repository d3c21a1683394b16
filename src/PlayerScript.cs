/*
 * Drives the side-scrolling player each physics step. FixedUpdate reads keyboard and on-screen
 * buttons, moves the body and pins it to y 0. It wraps the player around the map edges, collects
 * ground items and picks a hand tool and an animation state for whatever is just ahead. The attack
 * methods OnAttackDown/OnAttackUp and EventAction share the isAttackButton flags: a press starts
 * an attack animation, and a later EventAction(1) applies damage and ends the attack if the button
 * was already released. Resources, HP and settings live in the SharData singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour {

	public float runSpeed = 1.0f;
	public GameObject camObject;
	public AudioClip[] effectSound;
	public Button attackButton;

	public Rigidbody2D rb2b;
	public Animator playerAvatar;

	public MapEditor mapEditor;
	public LayerMask objectLayer;
	public LayerMask enemyLayer;
	public LayerMask meatLayer;

	/// <summary>
	/// Written to the Animator integer "State" at the end of FixedUpdate; the code sets 0, 1 or 2.
	/// </summary>
	int aniState;
	/// <summary>
	/// Written to the Animator integer "AttackState"; 1 or 2 while an attack plays, 0 once
	/// AttackCheck ends it.
	/// </summary>
	int attackState;

	public Transform myTrans;
	public int _dir;

	public Sprite[] axeSprites;
	public Sprite[] pickAxeSprites;
	public Sprite[] swordSprites;
	public SpriteRenderer handRenderer;

	public Sprite[] characterHeads;
	public Sprite[] characterBodys;
	public SpriteRenderer headRenderer;
	public SpriteRenderer bodyRenderer;

	public GameObject[] itemEffects;
	public GameObject[] getEffects;
	public UI_Number[] numObjects;

	public AudioClip swingSound;
	public AudioClip hitSound;
	public AudioClip getSound;
	public AudioSource footSound;

	public ButtonUI buttonUI;

	/// <summary>
	/// The object found just in front of the player by the last probe in FixedUpdate;
	/// EventAction(0) harvests from it.
	/// </summary>
	ObjectMng nowObject;

	float colorTime;

	/// <summary>
	/// Half-width of the wrap range, computed in Start; the player's x wraps when it leaves the
	/// range -endX..endX.
	/// </summary>
	float endX;

	bool isAttackClick;

	bool isLeftButton;
	bool isRightButton;

	/// <summary>
	/// Counts down to 0 in FixedUpdate; the hand sprite and animation state only change while it is
	/// 0.
	/// </summary>
	float actionTime;

	/// <summary>
	/// True from an attack press until AttackCheck runs after release; it blocks new presses and
	/// stops walking animation changes.
	/// </summary>
	bool isAttackButton;
	bool isAttackButtonFirst;
	/// <summary>
	/// Cleared by OnAttackUp, so AttackCheck knows the button is up and may end the attack.
	/// </summary>
	bool isAttackButtonRelease;

	public Text bejewerdText;

	void Start()
	{
		InitCharacter();

		SharData.instance.isGamePlaying = true;

		// Example: mapCount 15 gives endX (15 - 5) * 0.3 = 3.0.
		endX = ((float)mapEditor.mapCount - 5) * 0.3f;
	}

	void InitCharacter()
	{
		headRenderer.sprite = characterHeads[SharData.instance.characterNum];
		bodyRenderer.sprite = characterBodys[SharData.instance.characterNum];
	}

	/// <summary>
	/// Shakes the camera harder and longer than HitAction; the position argument is not used.
	/// </summary>
	void BoomCam(Vector3 po)
	{
		iTween.ShakePosition(camObject, iTween.Hash("amount", new Vector3(0.05f, 0.05f, 0.0f), "time", 0.5f));
	}

	/// <summary>
	/// Ends the attack only if the button was already released, then hits the first enemy within
	/// 0.1 of a point 0.1 ahead in the facing direction. Damage is 10 + swordLevel * 2, so
	/// swordLevel 3 deals 16.
	/// </summary>
	void AttackCheck()
	{
		if(!isAttackButton)
		{
			return;
		}

		if(!isAttackButtonRelease)
		{
			playerAvatar.SetLayerWeight(1, 0);
			attackState = 0;
			isAttackButton = false;
		}

		Vector2 v2 = new Vector2(myTrans.position.x, myTrans.position.y);

		v2.x += 0.1f * _dir;

		Collider2D c2d = Physics2D.OverlapCircle(v2, 0.1f, enemyLayer);
		if(c2d != null)
		{
			EnemyMng em = c2d.GetComponent<EnemyMng>();
			if(em != null)
			{
				em.HitAction(10 + (SharData.instance.swordLevel * 2));
			}
		}
	}

	/// <summary>
	/// Presses during a running attack are ignored. Otherwise the attack layer turns on and the
	/// animation alternates between "attack" (state 1) and "attack1" (state 2) on each press, by
	/// toggling isAttackButtonFirst.
	/// </summary>
	public void OnAttackDown()
	{
		if(isAttackButton)
		{
			return;
		}
		isAttackButtonRelease = true;
		isAttackButton = true;

		if(!isAttackButtonFirst)
		{
			attackState = 1;
			playerAvatar.Play("attack", 1);
		}
		else
		{
			attackState = 2;
			playerAvatar.Play("attack1", 1);
		}

		playerAvatar.SetLayerWeight(1, 1);

		isAttackButtonFirst = !isAttackButtonFirst;
	}

	public void OnAttackUp()
	{
		isAttackButtonRelease = false;
	}

	/// <summary>
	/// Pressing one direction clears the other, so only one on-screen direction is held at a time.
	/// </summary>
	public void ButtonDown(int i)
	{
		if(i == 0)
		{
			isLeftButton = true;
			isRightButton = false;
		}
		else
		{
			isRightButton = true;
			isLeftButton = false;
		}
	}

	public void ButtonUp(int i)
	{
		if(i == 0)
		{
			isLeftButton = false;
		}
		else
		{
			isRightButton = false;
		}
	}

	void HitColor()
	{
		headRenderer.color = Color.red;
		bodyRenderer.color = Color.red;
	}

	void SetColor()
	{
		headRenderer.color = Color.white;
		bodyRenderer.color = Color.white;
	}

	/// <summary>
	/// Shows the damage number from numObjects[1], lowers playerHp and flashes the sprites red. The
	/// name passed to Invoke must match SetColor, which restores white after 0.1 seconds.
	/// </summary>
	void HitAction(int dam)
	{
		SharData.instance.PlayEffect(hitSound, 0.2f);

		UI_Number un = Instantiate(numObjects[1], transform.position, Quaternion.identity) as UI_Number;
		un.number = dam;

		SharData.instance.playerHp -= dam;

		HitColor();
		Invoke("SetColor", 0.1f);

		iTween.ShakePosition(camObject, iTween.Hash("amount", new Vector3(0.025f, 0.025f, 0.0f), "time", 0.25f));
	}

	/// <summary>
	/// Dispatches on an action code. 0 harvests nowObject while its value is above 0, 1 runs
	/// AttackCheck, and 10 plays the swing sound only during an attack. Each harvest has a 1 in 25
	/// chance (Random.Range(0, 25) returns 0 to 24) of dropping item 4 instead of the usual item.
	/// Special type-0 objects drop item 3, plain type-0 objects drop item 1 and all other types
	/// drop item 2.
	/// </summary>
	void EventAction(int type)
	{
		if(type == 0)
		{
			if(nowObject != null && nowObject.value > 0)
			{
				if(nowObject.isSpecial && nowObject.type == 0)
				{
					SharData.instance.PlayEffect(effectSound[0], 0.5f);
					Instantiate(getEffects[2], nowObject.transform.position, Quaternion.identity);
					if(Random.Range(0, 25) == 0)
					{
						ObjectInstance.instance.CreatSurviveItem(nowObject.transform.position, 4);
					}
					else
					{
						ObjectInstance.instance.CreatSurviveItem(nowObject.transform.position, 3);
					}
				}
				else if(nowObject.type == 0)
				{
					SharData.instance.PlayEffect(effectSound[0], 0.5f);
					Instantiate(getEffects[0], nowObject.transform.position, Quaternion.identity);
					if(Random.Range(0, 25) == 0)
					{
						ObjectInstance.instance.CreatSurviveItem(nowObject.transform.position, 4);
					}
					else
					{
						ObjectInstance.instance.CreatSurviveItem(nowObject.transform.position, 1);
					}
				}
				else
				{
					SharData.instance.PlayEffect(effectSound[1], 0.5f);
					Instantiate(getEffects[1], nowObject.transform.position, Quaternion.identity);
					if(Random.Range(0, 25) == 0)
					{
						ObjectInstance.instance.CreatSurviveItem(nowObject.transform.position, 4);
					}
					else
					{
						ObjectInstance.instance.CreatSurviveItem(nowObject.transform.position, 2);
					}
				}

				// Each harvest uses one unit of the object's value, and the value never goes below
				// 0.
				nowObject.value--;
				if(nowObject.value < 0)
				{
					nowObject.value = 0;
				}
			}
		}
		else if(type == 1)
		{
			AttackCheck();
		}
		else if(type == 10)
		{
			if(isAttackButton)
			{
				SharData.instance.PlayEffect(swingSound, 0.3f);
			}
		}
	}

	/// <summary>
	/// The object whose button prompt is on screen; FixedUpdate clears it once the player moves
	/// away.
	/// </summary>
	Transform buttonUIObject;

	/// <summary>
	/// The first caller keeps the prompt until it is cleared, so later calls are ignored.
	/// </summary>
	public void SetButtonUI(int type, Transform tr)
	{
		if(buttonUIObject != null)
		{
			return;
		}
		buttonUIObject = tr;
		buttonUI.SetType(type);
	}

	/// <summary>
	/// Sends a message to the prompted object and then forgets it. Codes 1 and 2 both send ResetHP,
	/// and objects without a matching method are skipped silently.
	/// </summary>
	public void ClickButtonUI(int type)
	{
		if(buttonUIObject == null)
		{
			return;
		}

		switch(type)
		{
		case 0:
			buttonUIObject.SendMessage("OpenBox", SendMessageOptions.DontRequireReceiver);
			break;
		case 1:
			buttonUIObject.SendMessage("ResetHP", SendMessageOptions.DontRequireReceiver);
			break;
		case 2:
			buttonUIObject.SendMessage("ResetHP", SendMessageOptions.DontRequireReceiver);
			break;
		}
		buttonUIObject = null;
	}

	void FixedUpdate()
	{
		// The counter text is refreshed even when play has stopped, before the early return.
		bejewerdText.text = SharData.instance.bejewrdCount.ToString();
		if(!SharData.instance.isGamePlaying)
		{
			return;
		}

		if(buttonUIObject != null)
		{
			// The prompt is dropped once the horizontal distance exceeds 0.05, and SetType(-1)
			// tells the button UI about it.
			if(Mathf.Abs(buttonUIObject.position.x - transform.position.x) > 0.05f)
			{
				buttonUIObject = null;
				buttonUI.SetType(-1);
			}
		}

		Vector3 po = myTrans.position;
		if(po.y != 0)
		{
			po.y = 0;
		}

		myTrans.position = po;

		// Wraps to the other edge and keeps the overshoot. With endX 3.0 and x -3.1, the new x is
		// 3.0 + (-3.1 + 3.0) = 2.9.
		if(myTrans.position.x < -endX)
		{
			po.x = endX + (myTrans.position.x + endX);
		}
		else if(myTrans.position.x > endX)
		{
			po.x = -endX + (myTrans.position.x - endX);
		}

		myTrans.position = po;

		bool isWalk = false;

		// If both directions are held, left wins because it is checked first.
		if(Input.GetKey(KeyCode.LeftArrow) || isLeftButton)
		{
			playerAvatar.transform.localScale = new Vector3(-1, 1, 1);
			_dir = -1;
			isWalk = true;

			footSound.volume = 0.2f;
		}
		else if(Input.GetKey(KeyCode.RightArrow) || isRightButton)
		{
			playerAvatar.transform.localScale = new Vector3(1, 1, 1);
			_dir = 1;
			isWalk = true;

			footSound.volume = 0.2f;
		}
		else
		{
			aniState = 0;
			footSound.volume = 0;
		}

		if(actionTime > 0)
		{
			actionTime -= Time.deltaTime;
			if(actionTime < 0)
			{
				actionTime = 0;
			}
		}

		// Picks up at most one item per step that lies within 0.03 of the player. Disabling the
		// item stops it from being counted again. Types 0 to 4 add to meat, iron, tree, coal and
		// lcoal in that order, each with its own effect.
		Collider2D c2d = Physics2D.OverlapCircle(transform.position, 0.03f, meatLayer);

		if(c2d != null)
		{
			GroundItem gi = c2d.GetComponent<GroundItem>();
			if(gi != null)
			{
				SharData.instance.PlayEffect(getSound, 0.3f);
				if(gi.type == 0)
				{
					Instantiate(itemEffects[3], transform.position, Quaternion.identity);
					c2d.gameObject.SetActive(false);
					SharData.instance.meatCount++;
				}
				else if(gi.type == 1)
				{
					Instantiate(itemEffects[0], transform.position, Quaternion.identity);
					c2d.gameObject.SetActive(false);
					SharData.instance.ironCount++;
				}
				else if(gi.type == 2)
				{
					Instantiate(itemEffects[1], transform.position, Quaternion.identity);
					c2d.gameObject.SetActive(false);
					SharData.instance.treeCount++;
				}
				else if(gi.type == 3)
				{
					Instantiate(itemEffects[2], transform.position, Quaternion.identity);
					c2d.gameObject.SetActive(false);
					SharData.instance.coalCount++;
				}
				else if(gi.type == 4)
				{
					Instantiate(itemEffects[4], transform.position, Quaternion.identity);
					c2d.gameObject.SetActive(false);
					SharData.instance.lcoalCount++;
				}
			}
		}

		if(isWalk == true)
		{
			if(actionTime == 0)
			{
				aniState = 1;

				// The sprite index is capped at the last sword sprite: with 5 sprites, swordLevel
				// 7 uses index 4.
				int sIndex = SharData.instance.swordLevel;
				if(sIndex >= swordSprites.Length)
				{
					sIndex = swordSprites.Length - 1;
				}

				playerAvatar.speed = 1;
				handRenderer.sprite = swordSprites[sIndex];
			}

			Vector3 po2 = myTrans.position;
			// Speed is set to 0 only beyond ±147.5 in the direction of travel, so the player can
			// still walk back from the edge.
			float speed = runSpeed * SharData.instance.moveSpeed * _dir;
			if(_dir > 0)
			{
				if(po2.x > 147.5f)
				{
					speed = 0;
				}
			}
			else
			{
				if(po2.x < -147.5f)
				{
					speed = 0;
				}
			}

			rb2b.velocity = new Vector2(speed, 0.0f);
		}
		else
		{
			if(isAttackButton)
			{
				rb2b.velocity = new Vector2(0, 0.0f);

				int sIndex = SharData.instance.swordLevel;
				if(sIndex >= swordSprites.Length)
				{
					sIndex = swordSprites.Length - 1;
				}

				playerAvatar.speed = 1;
				handRenderer.sprite = swordSprites[sIndex];

				aniState = 0;
			}
			else
			{
				rb2b.velocity = new Vector2(0, 0.0f);

				// Looks for a harvestable object 0.15 ahead in the facing direction and stores it
				// in nowObject for EventAction(0).
				Vector2 v2 = new Vector2(myTrans.position.x, myTrans.position.y);
				v2.x += 0.15f * _dir;

				Collider2D c2d2 = Physics2D.OverlapCircle(v2, 0.03f, objectLayer);
				if(c2d2 != null)
				{
					nowObject = c2d2.GetComponent<ObjectMng>();

					if(nowObject.type == 1)
					{
						if(actionTime == 0)
						{
							int aIndex = SharData.instance.axeLevel;
							if(aIndex >= axeSprites.Length)
							{
								aIndex = axeSprites.Length - 1;
							}

							// Animation speed uses the uncapped level, so axeLevel 3 plays at 1.3
							// even if the sprite index is capped.
							playerAvatar.speed = 1 + (0.1f * SharData.instance.axeLevel);
							handRenderer.sprite = axeSprites[aIndex];

							aniState = 2;
						}
					}
					else
					{
						if(actionTime == 0)
						{
							int pIndex = SharData.instance.pickAxeLevel;
							if(pIndex >= pickAxeSprites.Length)
							{
								pIndex = pickAxeSprites.Length - 1;
							}

							playerAvatar.speed = 1 + (0.1f * SharData.instance.pickAxeLevel);
							handRenderer.sprite = pickAxeSprites[pIndex];

							aniState = 2;
						}
					}
				}
				else
				{
					nowObject = null;
					int sIndex = SharData.instance.swordLevel;
					if(sIndex >= swordSprites.Length)
					{
						sIndex = swordSprites.Length - 1;
					}

					playerAvatar.speed = 1;
					handRenderer.sprite = swordSprites[sIndex];
				}
			}
		}

		// The Animator is updated once per step after all branches have settled the states.
		playerAvatar.SetInteger("State", aniState);
		playerAvatar.SetInteger("AttackState", attackState);
	}
}
