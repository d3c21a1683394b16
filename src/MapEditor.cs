/*
 * Builds the ground strip when the scene starts and runs the day clock during play. MapBuild lays
 * 2 × mapCount tiles and, for a new game, scatters random objects; for a loaded game it restores
 * the saved ones. Update advances SharData.dayTime, spawns a treasure box every 120 seconds and
 * calls the ad video every 300. It also shows hour warnings before night, blends the sky and
 * ambient colour, and starts a new day once the clock passes hour 24.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapEditor : MonoBehaviour
{
    public GameObject objLand;
    int maxHeight = 10;

    public int mapCount = 100;
    public Camera camera;
    public Color dayColor;
    public Color nightColor;
    void Start()
    {
        MapBuild();

        // The gathering prompt shows only when the scene starts with the clock at zero.
        if (SharData.instance.dayTime == 0)
        {
            MessageText.text = "LET'S GATHER THE RESOURCES UNTIL THE NIGHT";
            MessageText.gameObject.SetActive(true);
            Invoke("DisableText", 4f);
        }
    }
    float trasureBoxTime;
    void DisableText()
    {
        MessageText.gameObject.SetActive(false);
    }
    void MapBuild()
    {
        // Tiles are 0.3 apart and centred on 0: with mapCount 100, the 200 tiles run from -29.85
        // to 29.85.
        float mh = (mapCount * 0.3f) - 0.15f;
        for (int i = 0; i < (mapCount ) * 2; i++)
        {

            GameObject land = Instantiate(objLand, new Vector3(-mh + i * 0.3f, 0, 0), Quaternion.identity) as GameObject;
            land.transform.parent = this.transform;
            if (SharData.instance.isgameLoad == 0)
            {
                // Objects skip the ten tiles at each end and the five middle tiles, 98 to 102 when
                // mapCount is 100. Every other tile has a one-in-three chance of an object of type
                // 0 or 1.
                if (i > 9 && i < mapCount * 2 - 10 && Mathf.Abs(mapCount - i) > 2)
                    if (Random.Range(0, 3) == 0)
                    {
                        ObjectInstance.instance.CreateObject(Random.Range(0, 2), new Vector3(-mh + i * 0.3f, 0, 0));
                    }
            }
        }

        if (SharData.instance.isgameLoad == 1)
        {
            SharData.instance.LoadGameItemObject();
        }
    }
    void SetTrasureBox()
    {
        // Limited to five boxes; each new one lands within 5 units of the player at height 0.7.
        if (ObjectInstance.instance.GetTrasureCount() < 5)
        {
            float x = ObjectInstance.instance.playerObject.transform.position.x;
            x += Random.Range(-5f, 5f);
            ObjectInstance.instance.CreateTrasueBox(new Vector3(x, 0.7f, 0));
        }
    }
    float adtime;
    public AdGemMove adGem;
    public Text MessageText;
    void Update()
    {
        if (!SharData.instance.isGamePlaying)
        {
            return;
        }
        adtime += Time.deltaTime;
        if (adtime > 300)
        {
            adtime = 0;
            adGem.watchVideo();
        }
        trasureBoxTime += Time.deltaTime;
        if (trasureBoxTime > 120)
        {
            trasureBoxTime = 0;
            SetTrasureBox();
        }
        SharData.instance.dayTime += Time.deltaTime;
        // The clock advances 0.15 hours per second, so an hour lasts about 6.7 seconds. Night
        // begins at hour 12, after 80 seconds, and the day rolls over after hour 24, at 160
        // seconds.
        float time = SharData.instance.dayTime * 0.15f;
        // Each warning fires once, on the frame the whole hour changes to 7, 9, 10 or 11; the text
        // counts down to hour 12.
        if (backTime != (int)time)
        {
            if ((int)time == 7)
            {
                MessageText.text = "5 HOURS REMAIN!!";
                MessageText.gameObject.SetActive(true);
                Invoke("DisableText", 2f);
            }
            else if ((int)time == 9)
            {
                MessageText.text = "3 HOURS REMAIN!!";
                MessageText.gameObject.SetActive(true);
                Invoke("DisableText", 2f);
            }
            else if ((int)time == 10)
            {
                MessageText.text = "2 HOURS REMAIN!!";
                MessageText.gameObject.SetActive(true);
                Invoke("DisableText", 2f);
            }
            else if ((int)time == 11)
            {
                MessageText.text = "1 HOURS REMAIN!!";
                MessageText.gameObject.SetActive(true);
                Invoke("DisableText", 2f);
            }
        }
        if (time < 12)
        {
            camera.backgroundColor = Color.Lerp(camera.backgroundColor, dayColor, Time.deltaTime * 0.25f);
            RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, Color.white, Time.deltaTime * 0.25f);
        }
        else if (time > 24)
        {
            // On the rollover frame the colours are not blended.
            SharData.instance.day++;
            SharData.instance.dayTime = 0;
        }
        else
        {
            camera.backgroundColor = Color.Lerp(camera.backgroundColor, nightColor, Time.deltaTime * 0.5f);
            RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, new Color(0.7f, 0.7f, 0.7f), Time.deltaTime * 0.25f);
        }

        backTime = (int)time;
    }
    /// <summary>
    /// Whole hour seen on the previous frame. It starts at 0, which matches the first frame's hour,
    /// so no warning fires then.
    /// </summary>
    int backTime;
}
