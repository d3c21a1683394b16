/*
 * Title screen. On start it sets the frame rate and sleep timeout, makes sure an object named
 * bannerAd exists, loads saved values, plays music, and shows the continue button only when a
 * saved game is flagged. Each frame it refreshes the best rank and score texts and lets Escape
 * toggle the exit prompt, which ExitYesNo answers.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroMng : MonoBehaviour
{
    public GameObject continueButton;
    public Text rankText;
    public Text scoreText;
    public Text wrankText;
    public Text bjText;

    public AudioClip buttonSound;
    public void RankingUI()
    {
        SharData.instance.OpenUI();

    }
    public GameObject banner;
    /// <summary>
    /// 0 starts a new game in scene 1; 1 loads the saved game data before opening scene 2.
    /// </summary>
    public void ButtonClick(int n)
    {
        SharData.instance.PlayEffect(buttonSound, 1);
        switch (n)
        {
            case 0:
                Application.LoadLevel(1);
                break;
            case 1:
                SharData.instance.LoadGameData();
                Application.LoadLevel(2);
                break;
        }
    }
    public AudioClip bgm;

    void Start()
    {
        Application.targetFrameRate = 60;
        // -1 is SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;
        // Looked up by name, so no new banner is made while one named bannerAd exists; the clone
        // is renamed to match this lookup.
        GameObject ban = GameObject.Find("bannerAd");
        if (ban == null)
        {
            ban = Instantiate(banner) as GameObject;
            ban.name = "bannerAd";
        }
        // Loaded here, before Update first shows bejewrdCount.
        SharData.instance.LoadBejererd();
        SharData.instance.PlayeBgm(bgm);
        if (SharData.instance.isgameLoad == 1)
        {
            continueButton.SetActive(true);
        }
        else
        {
            continueButton.SetActive(false);
        }

    }
    public GameObject pauseOBject;
    void Update()
    {
        rankText.text = "RANK " + SharData.instance.maxRank.ToString();
        scoreText.text = "Best " + SharData.instance.maxScore.ToString();
        bjText.text = SharData.instance.bejewrdCount.ToString();

        wrankText.text = "RANK " + SharData.instance.wmaxRank.ToString() + " BEST " + SharData.instance.wmaxScore.ToString();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pauseOBject.SetActive(!pauseOBject.activeSelf);
        }
    }
    public void ExitYesNo(bool b)
    {
        if (b)
        {
            //yes
            Application.Quit();
        }
        else
        {
            //no
            pauseOBject.SetActive(false);
        }
    }
}
