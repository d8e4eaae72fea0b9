/*
 * Runs the splash sequence and then loads the first game level. On wake it activates the Google
 * Play Games platform and starts the Soomla store with an `IAP_Store` instance. Start logs the
 * launch to analytics, bumps the stored launch counter and runs `next_level`. `next_level` plays
 * the canvas animation and then the circle animation, with a sound at its midpoint. It may then
 * request sign-in and finally switches scenes.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Soomla.Store;
public class Splash_screen : MonoBehaviour {
	public GoogleAnalyticsV3 analytics;
	public GameObject canvas;
	public GameObject circle;
	void Awake(){
		PlayGamesPlatform.Activate();
		SoomlaStore.Initialize(new IAP_Store());
	}
	// Use this for initialization
	void Start () {
		analytics.LogScreen("Game launched");
		// Holds the count from before this launch, so the very first launch is 0 and the analytics
		// event reports 0.
		gamelaunch_counter=PlayerPrefs.GetInt("launch_counter",0);
		PlayerPrefs.SetInt("launch_counter",gamelaunch_counter+1);
		StartCoroutine(next_level());
		analytics.LogEvent("Game launch", "launch counter", "value",gamelaunch_counter);

	}
	int gamelaunch_counter;
	IEnumerator next_level(){
		canvas.GetComponent<Animation>().Play("splash in");
		yield return new WaitForSeconds(canvas.GetComponent<Animation>()["splash in"].length);
		circle.GetComponent<Animation>().Play("splash circle");
		yield return new WaitForSeconds(circle.GetComponent<Animation>()["splash circle"].length/2);
		circle.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(circle.GetComponent<Animation>()["splash circle"].length/2);
		// A player not yet signed in is asked only on launches where the old counter is a multiple
		// of ten (0, 10, 20 and so on). A signed-in player is asked every time. The level loads
		// straight after the request, without waiting for the callback.
		if(PlayerPrefs.GetInt("is_loggedin",0)==0 && gamelaunch_counter%10==0){
			authenticate();
		}else if(PlayerPrefs.GetInt("is_loggedin",0)==1){
			authenticate();
		}
		Application.LoadLevel(1);
	}
	void authenticate(){
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				PlayerPrefs.SetInt("is_loggedin",1);
				Debug.Log("Logged in");
				analytics.LogEvent("Play_games_services", "is_login", "true",1);
			} else {
				PlayerPrefs.SetInt("is_loggedin",0);
				Debug.LogError("Can't login");
				analytics.LogEvent("Play_games_services", "is_login", "false",0);
			}
			
		});
	}
}
