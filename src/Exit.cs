/*
 * Menu script: on start it shows an interstitial and a banner and preloads a rewarded ad; buttons
 * quit the app or show an ad, then load the character scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Exit : MonoBehaviour {

    private void Start()
    {
        ConsoliAds.Instance.ShowInterstitial(0);
        ConsoliAds.Instance.LoadRewarded(0);
        ConsoliAds.Instance.ShowBanner(0);
    }
    public void OnExit()
    {
        Application.Quit();
    }

    public void OnLoadChCustomization()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(0))
        {
            // Show an rewarded video ad to the user
           ConsoliAds.Instance.ShowRewardedVideo(0);
          
        }else
            ConsoliAds.Instance.ShowInterstitial(0);
        
            // Not part of the else branch: the scene loads whether the rewarded video or the
            // interstitial was shown.
            SceneManager.LoadScene("character");
    }

}
