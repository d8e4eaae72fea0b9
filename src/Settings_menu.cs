/*
 * Backs the settings drawer. At Start it sets the music and sound toggles from PlayerPrefs, and
 * hides the remove-ads button if that purchase is stored. Its handlers save toggle changes, open
 * and close the drawer and the credits panel, start the no-ads purchase and launch an Android
 * share sheet. The purchase result comes back through a store event that this component listens to
 * only while enabled; a matching item stores the flag and hides the button. Sharing and credits
 * views are logged through the analytics component.
 */
using UnityEngine;
using System.Collections;
using MaterialUI;
using UnityEngine.UI;
using Soomla.Store;

public class Settings_menu : MonoBehaviour 
{
	/*****************************************************************/
	#region VARIABLES
	public GoogleAnalyticsV3 analytics ;

	public NavDrawerConfig settings_drawer ;
	public Toggle music_toggle ;
	public Toggle audiofx_toggle ;
	public GameObject credits_panel ;
	public GameObject remove_ads_button ;
	/// <summary>
	/// Whether the drawer is open; open_credits closes the drawer and clears it too.
	/// </summary>
	private bool setting_open ;
	private Background_Music background_music ;
	#endregion
	/*****************************************************************/
	#region FUNCTION DEFINITIONS
	private void Awake()
	{
		background_music = GameObject.Find ("Background music").GetComponent<Background_Music> () ;
	}
	private void Start()
	{
		credits_panel.SetActive (false) ;
		if (PlayerPrefs.GetInt ("play_music", 1) == 1) 
		{
			music_toggle.isOn = true ;
		}
		else
		{
			music_toggle.isOn = false ;
		}
		if (PlayerPrefs.GetInt ("play_audiofx", 1) == 1) 
		{
			audiofx_toggle.isOn = true ;
		}
		else
		{
			audiofx_toggle.isOn = false ;
		}
		// This flag lives in encrypted prefs, separate from the plain PlayerPrefs used for the
		// audio settings.
		if (EncryptedPlayerPrefs.GetInt ("remove_ad", 0) == 1) 
		{
			remove_ads_button.SetActive(false);
		}
		else
		{
			remove_ads_button.SetActive(true);
		}

	}
	private void OnEnable()
	{
		// Paired with the unsubscribe in OnDisable so the handler does not stay registered on the
		// static event after this object is disabled or destroyed.
		StoreEvents.OnMarketPurchase += on_market_purchase ;
	}
	private void OnDisable()
	{
		StoreEvents.OnMarketPurchase -= on_market_purchase ;
	}
	//------------------------------------------------
	// UNIQUE FUNCTIONS
	//------------------------------------------------
	public void remove_ads_button_action ()
	{
		// Only starts the purchase; the result arrives later in on_market_purchase.
		StoreInventory.BuyItem (IAP_Store.NO_ADS_LTVG.ItemId) ;
	}
	private void on_market_purchase (PurchasableVirtualItem item)
	{
		// Any market purchase raises this event, so only the no-ads item is acted on.
		if (item.ItemId == IAP_Store.NO_ADS_LTVG.ItemId)
		{
			EncryptedPlayerPrefs.SetInt ("remove_ad", 1) ;
			remove_ads_button.SetActive (false) ;
		}
	}
	public void menu_button_action ()
	{
		// Toggles by setting_open: the first press opens the drawer, the next closes it.
		if (!setting_open) 
		{
			settings_drawer.Open() ;
			setting_open = true ;
		}
		else
		{
			settings_drawer.Close() ;
			setting_open = false ;
		}
	}
	public void start_stop_music()
	{
		// Turning music on only sets the pref and the static flag; this method does not start
		// playback itself. Turning it off also silences and stops the current source at once.
		if (music_toggle.isOn)
		{
			PlayerPrefs.SetInt("play_music", 1) ;
			Background_Music.isplay = true ;
		}
		else
		{
			PlayerPrefs.SetInt("play_music", 0) ;
			Background_Music.isplay = false ;
			background_music.audiosource.volume = 0f ;
			background_music.audiosource.Stop() ;
		}
	}
	public void start_stop_audiofx()
	{
		if (audiofx_toggle.isOn)
		{
			PlayerPrefs.SetInt("play_audiofx", 1);
			Audio_Manager.is_play = true ;
		}
		else
		{
			PlayerPrefs.SetInt("play_audiofx", 0) ;
			Audio_Manager.is_play = false ;
		}
	}
	public void share_app()
	{
		analytics.LogScreen ("Share app");
		StartCoroutine (share_app_action());
	}
	public void open_url(string url)
	{
		Application.OpenURL(url);
	}
	public void open_credits()
	{
		analytics.LogScreen ("Credits");
		settings_drawer.Close();
		setting_open = false ;
		credits_panel.SetActive (true) ;
		credits_panel.GetComponent<Animation> ()["credits panel"].normalizedTime = 0f ;
		credits_panel.GetComponent<Animation> ()["credits panel"].speed = 1f ;
		credits_panel.GetComponent<Animation> ().Play ("credits panel") ;
	}
	public void close_credit()
	{
		// Plays the credits animation backwards and hides the panel after the clip's length.
		StartCoroutine (close_credit_action()) ;
	}
	//------------------------------------------------
	// COROUTINES
	//------------------------------------------------
	private IEnumerator close_credit_action()
	{
		credits_panel.GetComponent<Animation> ()["credits panel"].normalizedTime = 1f ;
		credits_panel.GetComponent<Animation> ()["credits panel"].speed = -1f ;
		credits_panel.GetComponent<Animation> ().Play ("credits panel") ;
		yield return new WaitForSeconds (credits_panel.GetComponent<Animation> ()["credits panel"].length) ;
		credits_panel.SetActive (false) ;
	}
	//
	// METHOD TO START THE NATIVE ANDROID SHARING ACTION
	// REFERENCE : http://answers.unity3d.com/questions/1109914/how-to-use-the-native-sharing-popus-to-share-an-im.html
	//
	private IEnumerator share_app_action()
	{
		// Skipped in the editor, where the Android Java classes used below are not available.
		if (!Application.isEditor)
		{
			yield return new WaitForSeconds(.5f) ;
			string appurl = "http://play.google.com/store/apps/details?id=com.obvabex.Tactile";
			string share = "Hey! Try TACTILE - This new puzzle game will make you addicted. DOWNLOAD HERE : " + appurl;
			AndroidJavaClass intentClass = new AndroidJavaClass  ("android.content.Intent");
			AndroidJavaObject intentObject =  new  AndroidJavaObject ("android.content.Intent");
			// Builds an ACTION_SEND intent carrying the message in EXTRA_TEXT with type
			// text/plain.
			intentObject.Call< AndroidJavaObject>("setAction", intentClass.GetStatic<string>( "ACTION_SEND"));
			intentObject.Call< AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), share );
			intentObject.Call< AndroidJavaObject>("setType", "text/plain" );
			AndroidJavaClass  unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			// Get Activity then Call the Object
			AndroidJavaObject  currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity") ;
			// createChooser wraps the intent so the system shows its app picker, which is started
			// from Unity's current activity.
			AndroidJavaObject  jChooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser",  intentObject, "Share Tactile with." );
			currentActivity.Call( "startActivity", jChooser );
		}
	}
	#endregion
	/*****************************************************************/

}
