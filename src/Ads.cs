/*
 * Keeps one ad object alive across scenes. It loads an AdMob interstitial and a hidden bottom
 * banner and configures AdColony, unless the stored remove_ad value is nonzero. The public show
 * methods do nothing while remove_ad is set. The AdColony video path falls back to the
 * interstitial when no video is ready.
 */
using UnityEngine;
using GoogleMobileAds.Api;
public class Ads : MonoBehaviour {
	
	private static bool singleton;
	private InterstitialAd interstitial;
	private BannerView bannerView;
	private bool is_duplicate;
	/// <summary>
	/// Static and shared by every instance. It is read again from EncryptedPlayerPrefs on each
	/// scene load, so a value stored during the session takes effect on the next load.
	/// </summary>
	private static int remove_ad;
	public static string adcolony_zoneID="YOUR_ADCOLONY_ZONE_ID";
	void Awake()
	{
		// Read before the flag is set, so only a later copy is a duplicate.
		is_duplicate = singleton;
		if (!singleton) {
			DontDestroyOnLoad (this.gameObject);
			singleton = true;
		} else {
			Destroy (this.gameObject);
		}
	}
	void Start ()
	{
		remove_ad = EncryptedPlayerPrefs.GetInt ("remove_ad", 0);
		if (remove_ad == 0) {
			RequestInterstitial ();
			RequestBanner ();
			init_adcolony ();
		}
	}
	private  void RequestInterstitial()
	{
		
		string adUnitID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd (adUnitID);
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}
	private  void RequestBanner()
	{
		string adUnitID = "YOUR_BANNER_AD_UNIT_ID";
		bannerView = new BannerView (adUnitID, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
		// The banner is loaded hidden and appears only when show_hide_banner(true) is called.
		bannerView.Hide ();
	}

	public  void show_interstitialad ()
	{
		if (remove_ad == 0 && interstitial.IsLoaded ()) {
			Debug.Log ("Show intetstitial ad");
			interstitial.Show ();
			// An interstitial shows once, so the next one is loaded now.
			RequestInterstitial ();
		}
	}
	public  void show_hide_banner (bool show)
	{
		if (remove_ad == 0) {
			if (show) {
				bannerView.Show ();
				Debug.Log ("Show Banner Ad");
			} else {
				bannerView.Hide ();
				Debug.Log ("Hide Banner Ad");
			}
		}
	}
	void OnLevelWasLoaded(int level)
	{
		remove_ad = EncryptedPlayerPrefs.GetInt ("remove_ad", 0);
		// Scenes with an index below 3 get the banner hidden, and a duplicate copy skips this
		// step.
		if (remove_ad == 0 && level < 3&&!is_duplicate) {
			bannerView.Hide ();
			Debug.Log ("Hide Banner Ad");
		}
	}
	void init_adcolony()
	{
		AdColony.Configure(Application.version,"YOUR_ADCOLONY_APP_ID",new string[]{ adcolony_zoneID});
	}

	public  void play_adcolony_video()
	{
		if (remove_ad == 0) {
			if (AdColony.IsVideoAvailable (adcolony_zoneID)) {
				Debug.Log ("play_adcolony");
				AdColony.ShowVideoAd (adcolony_zoneID);
			} else {
				Debug.Log ("Adcolony not available...showing admob");
				show_interstitialad ();
			}
		}
	}
}
