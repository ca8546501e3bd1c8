/*
 * Sets up Unity Ads in Awake when the platform is supported and the game id is not empty. It
 * checks and shows the "video" placement, and the singleton Instance is set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Unity3dAds : MonoBehaviour
{
    public static Unity3dAds Instance;

    public Button[] adsButtonArr;

    void Awake()
    {

        Instance = this;

        string gameId ="YOUR_UNITY_ADS_GAME_ID";

        // Initialize is skipped on unsupported platforms, so there IsReady stays false and nothing
        // is shown.
        if (Advertisement.isSupported && !string.IsNullOrEmpty(gameId))
        {
            Advertisement.Initialize(gameId);
        }
    }

    public bool isReady()
    {
        return Advertisement.IsReady("video");
    }

    public void ShowRewardedVideoAds()
    {

        // Calling before the placement is ready does nothing, with no retry or callback.
        if (Advertisement.IsReady("video"))
        {

            ShowOptions options = new ShowOptions();
            // The handler receives the outcome as Finished, Skipped or Failed.
            options.resultCallback = AdCallbackhandler;

            Advertisement.Show("video", options);
        }
    }
    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
