/*
 * Keeps an interstitial ad loaded: Awake starts the ad SDK if needed and loads one, each close
 * loads the next, and callers show it now or after a delay through Instance.
 */
using UnityEngine;

public class AdMobBannerInterstitialMe : MonoBehaviour {

	public static AdMobBannerInterstitialMe Instance;

	void Awake () {
        Instance = this;
        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
        }

        GoogleMobileAd.LoadInterstitialAd();
        GoogleMobileAd.OnInterstitialClosed += OnInterstisialsClosed;
	}

	void OnDestroy () {
		GoogleMobileAd.OnInterstitialClosed -= OnInterstisialsClosed;
	}


    void OnInterstisialsClosed()
	{
		GoogleMobileAd.LoadInterstitialAd();
	}

    public void ShowBannerInsterstitial(float waitTime){

		// Invoke finds the parameterless overload by name and calls it after waitTime seconds.
		Invoke("ShowBannerInsterstitial", waitTime);
    }

	public void ShowBannerInsterstitial()
	{
		GoogleMobileAd.ShowInterstitialAd();
	}
}
