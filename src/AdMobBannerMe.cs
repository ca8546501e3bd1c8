/*
 * Shows an ad banner at the chosen anchor and size, starting the ad SDK in Awake if needed and
 * creating the banner on first use.
 */
using UnityEngine;

public class AdMobBannerMe : MonoBehaviour {

	public static AdMobBannerMe Instance;
    GoogleMobileAdBanner banner;

    public GADBannerSize size = GADBannerSize.SMART_BANNER;
    public TextAnchor anchor = TextAnchor.LowerCenter;

	void Awake()
	{
        Instance = this;
        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
        }
	}

	// Use this for initialization
	void Start () {

        ShowBanner();

       
	}



    public void ShowBanner()
    {
        // The banner is made once and reused; HideBanner reads it without a null check, so
        // ShowBanner, run from Start, must come first.
        if (banner == null)
        {
            banner = GoogleMobileAd.CreateAdBanner(anchor, size);
        }

        if (banner.IsLoaded && !banner.IsOnScreen)
        {
            banner.Show();
        }
    }


    public void HideBanner()
    {
        if (banner.IsLoaded)
        {
            if (banner.IsOnScreen)
            {
                banner.Hide();
            }
        }
        else
        {
            // When the banner has not loaded yet, ShowOnLoad is cleared instead of hiding it.
            banner.ShowOnLoad = false;
        }
    }
}
