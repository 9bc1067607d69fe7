using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Contains service methods for managing ads.
/// </summary>
public class AdsController : MonoBehaviour 
{
	private BannerView banner;
	private InterstitialAd interstitial;
    private bool isBannerAdOpened;
    private int interstitialLimit;

	private string[] adBannerId = { "YOUR_BANNER_AD_UNIT_ID_1",
                                    "YOUR_BANNER_AD_UNIT_ID_2",
                                    "YOUR_BANNER_AD_UNIT_ID_3",
                                    "YOUR_BANNER_AD_UNIT_ID_4",
                                    "YOUR_BANNER_AD_UNIT_ID_5",
                                    "YOUR_BANNER_AD_UNIT_ID_6",
                                    "YOUR_BANNER_AD_UNIT_ID_7",
                                    "YOUR_BANNER_AD_UNIT_ID_8" };

    private string[] adInterstitialId = { "YOUR_INTERSTITIAL_AD_UNIT_ID_1",
                                          "YOUR_INTERSTITIAL_AD_UNIT_ID_2",
                                          "YOUR_INTERSTITIAL_AD_UNIT_ID_3",
                                          "YOUR_INTERSTITIAL_AD_UNIT_ID_4" };

    /// <summary>
    /// Gets or sets the instance of ads controller.
    /// </summary>
    /// <value>Instance of ads controller.</value>
    public static AdsController Instance { get; set; }
	
	private void Awake()
	{
		Instance = this;
        RequestBanner();
        RequestInterstitial();
	}
	
	private void Start()
	{		
		// Start runs after Awake, so the banner created there already exists.
		banner.OnAdOpening += HandleBannerOnAdOpened;
        interstitialLimit = 5;
	}
	
	private void Update()
	{
		if (isBannerAdOpened)
        {
            // Opening a banner triggers a new banner request on the main thread, since the event
            // handler only sets a flag. The new BannerView does not get the OnAdOpening handler,
            // so this happens only for the first banner. The opened banner is destroyed first.
            banner.Destroy();
            RequestBanner();
			isBannerAdOpened = false;
		}
	}
		
	private void RequestBanner()
	{
		// The ad unit is picked at random on every request.
		banner = new BannerView(adBannerId[Random.Range(0, adBannerId.Length)], AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		banner.LoadAd(request);
        isBannerAdOpened = false;
	}

	private void RequestInterstitial()
	{
		interstitial = new InterstitialAd(adInterstitialId[Random.Range(0, adInterstitialId.Length)]);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
		
	/// <summary>
	/// May be called off the main thread; it only sets a flag for Update to act on.
	/// </summary>
	public void HandleBannerOnAdOpened(object sender, System.EventArgs args)
	{
		isBannerAdOpened = true;
    }

    /// <summary>
    /// Shows the banner ad.
    /// </summary>
    /// <param name="show">Whether to show the ad.</param>
    public void ShowBanner(bool show)
    {
        // A nonzero NoAds hides the banner regardless of the show argument.
        if (GamePreferences.Instance.NoAds == 0)
        {
            if (show)
                banner.Show();
            else
                banner.Hide();
        }
        else
            banner.Hide();
    }
	
    /// <summary>
    /// Shows the interstitial ad.
    /// </summary>
	public void ShowInterstitial()
    {
		if (GamePreferences.Instance.NoAds == 0 && interstitial.IsLoaded())
        {
            // The first five calls after a reset only count down; the sixth shows the ad, so an
            // interstitial appears once per six calls that pass the check above.
            if (interstitialLimit > 0)
                interstitialLimit--;
            else
            {
                interstitial.Show();
                // An interstitial object is single-use here, so it is destroyed and a fresh one
                // is requested right after showing.
                interstitial.Destroy();
                RequestInterstitial();
                interstitialLimit = 5;
            }
        }
	}
}
