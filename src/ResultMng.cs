/*
 * Runs the end-of-run results screen. Start wires the four buttons, scores each collected resource
 * and the day count, shows the current and best score, submits the total and starts Unity Ads.
 * Restart, MainMenu and Continue change scenes through SharData. Continue costs 5 bejeweled, and
 * one finished rewarded video per screen grants one. FixedUpdate greys out the buttons whose
 * condition is not met.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ResultMng : MonoBehaviour {

	public Button[] buttons;
	public Image adsImg;
	public Image continueImg;

	public Text[] countText;
	public Text[] pointText;
	public Text nowText;
	public Text bestText;
	public Text bejewerdText;

	public string gameID;
	public string zoneId;

	/// <summary>
	/// Allows only one ad per results screen; once set, the ad image stays grey.
	/// </summary>
	bool isShowEnd = false;

	void ShowAdvertisement()
	{
		if(isShowEnd)
		{
			return;
		}

		isShowEnd = true;
		// The reward is given only when the result is Finished; skipped or failed ads give
		// nothing.
		Advertisement.Show(zoneId, new ShowOptions { pause = true, resultCallback = result =>
		{
			switch (result)
			{
			case ShowResult.Finished:
				{
					SharData.instance.bejewrdCount++;
					SharData.instance.SaveBejewered();
					bejewerdText.text = SharData.instance.bejewrdCount.ToString();
				}
				break;
			case ShowResult.Skipped:
				break;
			case ShowResult.Failed:
				break;
			}
		}
		});
	}

	void Restart()
	{
		SharData.instance.InitGameData();

		SharData.instance.isgameLoad = 0;

		SharData.instance.SaveBejewered();

		Application.LoadLevel(2);
	}

	void MainMenu()
	{
		SharData.instance.isgameLoad = 0;

		Application.LoadLevel(0);

		SharData.instance.SaveBejewered();
	}

	/// <summary>
	/// Does nothing below 5 bejeweled. Otherwise it restores full HP of 100 + hpLevel * 20, so
	/// hpLevel 2 gives 140, resets dayTime and reloads scene 2 with isgameLoad 1.
	/// </summary>
	void Continue()
	{
		if(SharData.instance.bejewrdCount >= 5)
		{
			SharData.instance.isgameLoad = 1;

			SharData.instance.bejewrdCount -= 5;
			SharData.instance.SaveBejewered();

			int maxHP = 100 + (SharData.instance.hpLevel * 20);
			SharData.instance.playerHp = maxHP;
			SharData.instance.dayTime = 0;

			SharData.instance.SaveContinueData();
			Application.LoadLevel(2);
		}
	}

	void watchVideo()
	{
		if (Advertisement.isReady(zoneId))
		{
			ShowAdvertisement();
		}
	}

	public void ConfigureAndInitializeUnityAds()
	{
		if (Advertisement.isInitialized)
		{
			return;
		}

		Advertisement.Initialize(gameID, false);
	}

	void Start () {

		buttons[0].onClick.AddListener(() => {Restart();});
		buttons[1].onClick.AddListener(() => {MainMenu();});
		buttons[2].onClick.AddListener(() => {Continue();});
		buttons[3].onClick.AddListener(() => {watchVideo();});

		SharData.instance.isgameLoad = 0;

		// One score per row, weighted per row. Example: day 2, dayTime 200, meat 4, tree 10, iron
		// 5, coal 2, lcoal 1 gives 300 + 30 + 12 + 10 + 5 + 6 + 1 = 364.
		int[] points = new int[7];

		countText[0].text = (SharData.instance.day + 1).ToString();
		points[0] = (SharData.instance.day + 1) * 100;
		pointText[0].text = points[0].ToString();

		countText[1].text = ((int)(SharData.instance.dayTime * 0.15f)).ToString();
		points[1] = ((int)(SharData.instance.dayTime * 0.15f));
		pointText[1].text = points[1].ToString();

		countText[2].text = SharData.instance.meatCount.ToString();
		points[2] = SharData.instance.meatCount * 3;
		pointText[2].text = points[2].ToString();

		countText[3].text = SharData.instance.treeCount.ToString();
		points[3] = SharData.instance.treeCount;
		pointText[3].text = points[3].ToString();

		countText[4].text = SharData.instance.ironCount.ToString();
		points[4] = SharData.instance.ironCount;
		pointText[4].text = points[4].ToString();

		countText[5].text = SharData.instance.coalCount.ToString();
		points[5] = SharData.instance.coalCount * 3;
		pointText[5].text = points[5].ToString();

		countText[6].text = SharData.instance.lcoalCount.ToString();
		points[6] = SharData.instance.lcoalCount;
		pointText[6].text = points[6].ToString();

		int total = points[0] + points[1] + points[2] + points[3]+ points[4] + points[5] + points[6];

		// maxScore is read before SubmitScore, so the best shown is the value before this run was
		// submitted.
		bestText.text = SharData.instance.maxScore.ToString();
		nowText.text = total.ToString();

		SharData.instance.SubmitScore(total);

		ConfigureAndInitializeUnityAds();

		SharData.instance.SaveBejewered();
	}

	void FixedUpdate()
	{
		if (Advertisement.isReady(zoneId) && !isShowEnd)
		{
			adsImg.color = Color.white;
		}
		else
		{
			adsImg.color = Color.gray;
		}

		if(SharData.instance.bejewrdCount >= 5)
		{
			continueImg.color = Color.white;
		}
		else
		{
			continueImg.color = Color.gray;
		}
	}
}
