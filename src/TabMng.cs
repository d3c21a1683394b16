/*
 * Drives the in-game menu. Two tab buttons choose which of two panels is active and swap their
 * sprites, with buttonSprites[0] on the selected tab and buttonSprites[1] on the other. Escape or
 * Exit totals a score from SharData, submits it, shows it beside the weekly and all-time bests,
 * and freezes time behind the pause panel. PauseKeyInput then either saves and reloads scene 0 or
 * resumes play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class TabMng : MonoBehaviour {
	public GameObject[] tabGameObjects;

	public Button[] tabButtons;
	public Image[] tabImages;
	public Sprite[] buttonSprites;

   public GameObject pauseObject;
   public Text[] stopTexts;
	// Use this for initialization
	void Start () {

		tabButtons[0].onClick.AddListener(() => {
			OnButtonClick1();
		});
		tabButtons[1].onClick.AddListener(() => {
			OnButtonClick2();
		});

		tabGameObjects[0].SetActive(true);
		tabGameObjects[1].SetActive(false);

		tabImages[0].sprite = buttonSprites[0];
		tabImages[1].sprite = buttonSprites[1];
		

	}

	void OnButtonClick1() {
		tabGameObjects[0].SetActive(true);
		tabGameObjects[1].SetActive(false);

		tabImages[0].sprite = buttonSprites[0];
		tabImages[1].sprite = buttonSprites[1];
	}
	void OnButtonClick2() {
		tabGameObjects[0].SetActive(false);
		tabGameObjects[1].SetActive(true);

		tabImages[0].sprite = buttonSprites[1];
		tabImages[1].sprite = buttonSprites[0];
	}

	public void PauseKeyInput(bool b) {
		if(b) {
			// Both branches restore timeScale because Exit set it to 0, and timeScale carries over
			// into the reloaded scene.
			Time.timeScale = 1;
         // Set before SaveGameData so the saved isgameLoad is 1.
         SharData.instance.isgameLoad = 1;

         SharData.instance.SaveGameData();
			Application.LoadLevel(0);
			
		}
		else {
			Time.timeScale = 1;
         pauseObject.SetActive(false);
		}
		
	}

   public void Exit() {
      // Example: day 2, dayTime 40, meat 4, tree 10, iron 5, coal 3, key 1 gives 300+6+12+10+5+6+6
      // = 345.
      int[] points = new int[7];
      points[0] =(SharData.instance.day+1)*100;
      points[1] = (int)(SharData.instance.dayTime*0.15f);
      points[2] = SharData.instance.meatCount*3;
      points[3] = SharData.instance.treeCount;
      points[4] = SharData.instance.ironCount;
      points[5] = SharData.instance.coalCount*2;
      points[6] = SharData.instance.keyCount*6;

      int scroe = points[0]+points[1]+points[2]+points[3]+points[4]+points[5]+points[6];
      SharData.instance.SubmitScore(scroe);

     stopTexts[0].text = scroe.ToString()+" POINT";
     // The bests come from the last leaderboard response, so they may not include the score just
     // submitted.
     stopTexts[1].text = "WEEK BEST "+SharData.instance.wmaxScore.ToString()+"P";
     stopTexts[2].text = "BEST "+SharData.instance.maxScore.ToString()+"P";

      Time.timeScale = 0f;
      pauseObject.SetActive(true);
   }
	void Update () 
	{
		// ESCキー
		if(Input.GetKeyDown(KeyCode.Escape))
		{
         Exit();
		}
	}
}
