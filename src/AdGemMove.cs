using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Offers a rewarded video during play; a video watched to the end gives one gem, which is saved.
/// </summary>
public class AdGemMove : MonoBehaviour
{
    public string zoneId;

    public void watchVideo()
    {
        if (Advertisement.isReady(zoneId))
        {
            Advertisement.Show(zoneId, new ShowOptions { resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                {
                    SharData.instance.bejewrdCount++;
                    SharData.instance.SaveBejewered();
                }
            }
            });
        }
    }
}
