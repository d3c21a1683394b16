/*
 * Character selection screen with nine characters, numbered 0 to 8. Left and right move
 * characterNum within that range, slide the carousel and refresh the perk text and lock state from
 * the bits of characterLock. A locked character can be bought for 10 bejeweled through an Android
 * yes/no dialog that sets its bit. Select starts a new game in scene 2 only when the current
 * character is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectCharacter : MonoBehaviour {

	public Button selectButton;
	public Button leftButton;
	public Button rightButton;
	public Button LockButton;
	public GameObject characterObj;
	public Image selectImgae;

	public Text charactText;
	public Text bjText;

	bool isSelectable;

	public AudioClip[] soundClips;

	// Use this for initialization
	void Start () {
		selectButton.onClick.AddListener(() => {OnButtonClick(0);});
		leftButton.onClick.AddListener(() => {OnButtonClick(1);});
		rightButton.onClick.AddListener(() => {OnButtonClick(2);});
		LockButton.onClick.AddListener(() => {OnButtonClick(3);});

		// Each visit starts on character 0 with the carousel state matching it.
		SharData.instance.characterNum = 0;
		UpdateText();
	}

	public void OnButtonClick(int i)
	{
		switch(i)
		{
		case 0:
			if(isSelectable)
			{
				GetComponent<AudioSource>().PlayOneShot(soundClips[1]);
				SharData.instance.InitGameData();

				SharData.instance.isgameLoad = 0;
				Application.LoadLevel(2);
			}
			break;

		case 1:
			GetComponent<AudioSource>().PlayOneShot(soundClips[0]);
			SharData.instance.characterNum--;
			if(SharData.instance.characterNum < 0)
			{
				SharData.instance.characterNum = 0;
			}
			// The carousel x is characterNum * -0.5, so character 3 slides to -1.5.
			iTween.MoveTo(characterObj, iTween.Hash("position", new Vector3(SharData.instance.characterNum * -0.5f, 0, 0), "time", 0.5f));
			UpdateText();
			break;

		case 2:
			GetComponent<AudioSource>().PlayOneShot(soundClips[0]);
			SharData.instance.characterNum++;
			if(SharData.instance.characterNum > 8)
			{
				SharData.instance.characterNum = 8;
			}
			iTween.MoveTo(characterObj, iTween.Hash("position", new Vector3(SharData.instance.characterNum * -0.5f, 0, 0), "time", 0.5f));
			UpdateText();
			break;

		case 3:
			GetComponent<AudioSource>().PlayOneShot(soundClips[1]);
			AndroidDialog dialog = AndroidDialog.Create( "Buy", "Do you want to buy?" );
			dialog.OnComplete += OnDialogClose;
			break;
		}
	}

	/// <summary>
	/// Bit n of characterLock decides whether character n is owned; a set bit makes it selectable.
	/// </summary>
	void UpdateText()
	{
		switch(SharData.instance.characterNum)
		{
		case 0:
			charactText.text = "*START AXE LEVEL 2";
			CheckCharacter(SharData.instance.GetBitData(SharData.instance.characterLock, 0));
			break;
		case 1:
			charactText.text = "*MOVE SPEED 1.25";
			CheckCharacter(SharData.instance.GetBitData(SharData.instance.characterLock, 1));
			break;
		case 2:
			charactText.text = "*START PICKAXE LEVEL 2";
			CheckCharacter(SharData.instance.GetBitData(SharData.instance.characterLock, 2));
			break;
		case 3:
			charactText.text = "*START HP LEVEL 2";
			CheckCharacter(SharData.instance.GetBitData(SharData.instance.characterLock, 3));
			break;
		case 4:
			charactText.text = "*START AXE,PICKAXE LV2";
			CheckCharacter(SharData.instance.GetBitData(SharData.instance.characterLock, 4));
			break;
		case 5:
			charactText.text = "*START MEAT COUNT 5";
			CheckCharacter(SharData.instance.GetBitData(SharData.instance.characterLock, 5));
			break;
		case 6:
			charactText.text = "*START TRAP LEVEL 2";
			CheckCharacter(SharData.instance.GetBitData(SharData.instance.characterLock, 6));
			break;
		case 7:
			charactText.text = "*START COAL COUNT 5";
			CheckCharacter(SharData.instance.GetBitData(SharData.instance.characterLock, 7));
			break;
		case 8:
			charactText.text = "*START SWORD LV2, MOVE SPEED 1.25";
			CheckCharacter(SharData.instance.GetBitData(SharData.instance.characterLock, 8));
			break;
		}
	}

	/// <summary>
	/// Keeps the lock button, the select tint and isSelectable in step, because select clicks rely
	/// on isSelectable.
	/// </summary>
	void CheckCharacter(bool b)
	{
		if(!b)
		{
			LockButton.gameObject.SetActive(true);
			selectImgae.color = Color.gray;
			isSelectable = false;
		}
		else
		{
			LockButton.gameObject.SetActive(false);
			selectImgae.color = Color.white;
			isSelectable = true;
		}
	}

	void BuyCharacter()
	{
		SharData.instance.characterLock = SharData.instance.SetBitData(SharData.instance.characterLock, SharData.instance.characterNum, true);
	}

	// Update is called once per frame
	void Update () {
		bjText.text = SharData.instance.bejewrdCount.ToString();

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}

	/// <summary>
	/// Buying on YES needs at least 10 bejeweled. The lock bit is set before the balance is saved,
	/// and UpdateText then hides the lock button.
	/// </summary>
	private void OnDialogClose( AndroidDialogResult result )
	{
		switch( result )
		{
		case AndroidDialogResult.YES:
			
			if(SharData.instance.bejewrdCount >= 10)
			{
				BuyCharacter();
				SharData.instance.bejewrdCount -= 10;
				SharData.instance.SaveBejewered();
				UpdateText();
			}

			break;
		case AndroidDialogResult.NO:

			break;
		}		
	}
}
