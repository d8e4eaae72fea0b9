/*
 * Drives the main-menu scene: animated moves between the main menu, the game-selection screen, a
 * game-mode demo panel and a leaderboard selection screen, plus login, achievements, a settings
 * drawer and double-press Escape to quit. Each public button handler starts its coroutine only
 * while is_screen_loaded is true. Each transition clears that flag at its start and sets it again
 * at its end, so input is ignored while panels animate. The screen field records the current view
 * and decides what Escape and Back do. Exits replay the entry clips backwards by starting them at
 * normalizedTime 1 with speed -1.
 */
using UnityEngine;
using System.Collections;
using MaterialUI;

public class Mainmenu : MonoBehaviour {

	public GoogleAnalyticsV3 analytics;
	public GameObject main, play_button, achievement_button, leaderboard_button, menu_button, title;
	public GameObject selectgame,leaderboard, gamemode_panel, column_panel, difficulty_panel, start_button, back_button;
	public GameObject gamemode_info_panel;
	public NavDrawerConfig settings_drawer;
	public Howtoplay_Menu howtoplay_menu;

	/// <summary>
	/// This input lock is shared by every handler and transition, and it stays false until the
	/// first run of enter_mainmenu ends.
	/// </summary>
	private bool is_screen_loaded=false;
	/// <summary>
	/// Set by the first Escape on the main menu; while it is true, a second Escape can quit.
	/// </summary>
	private bool check_exit = false;
	/// <summary>
	/// Tracks whether menu_button_action last opened or closed the drawer; the drawer itself is
	/// never queried.
	/// </summary>
	private bool setting_open=false;

	/// <summary>
	/// Seconds since check_exit was set; it goes back to 0 when the window ends.
	/// </summary>
	private float exit_timer=0;

	enum Current_screen {mainmenu,selectgame_menu,leaderboard_menu , gamemode_info} ;
	private Current_screen screen=Current_screen.mainmenu;

	void Awake () {

		// Runs in Awake so the toast system exists before any toast from Update or login. It uses
		// the Canvas on main's parent.
		ToastControl.InitToastSystem(main.transform.parent.GetComponent<Canvas>());
	}

	// Use this for initialization
	void Start () {
		// Hides the other screens so that only the main menu appears when enter_mainmenu runs.
		gamemode_info_panel.SetActive(false);
		selectgame.SetActive(false);
		leaderboard.SetActive(false);
		
		StartCoroutine(enter_mainmenu());
		analytics.LogScreen("Main menu");

	}
	
	// Update is called once per frame
	void Update () {

		// Each branch tests screen on its own. The first two branches start coroutines that change
		// screen only after a yield, so at most one branch acts per key press.
		if(is_screen_loaded && Input.GetKeyDown(KeyCode.Escape) ) {
				
			if(screen == Current_screen.selectgame_menu || screen == Current_screen.leaderboard_menu)
				back_button_action();
			
			if( screen == Current_screen.mainmenu ) {
				ToastControl.MakeToast("Tap Back Button once again to Exit.", 2.0f, new Color32(250,250,250,255), Color.black ,20);
				check_exit = true;
			}

			if(screen == Current_screen.gamemode_info)
				gamemode_info_close();


		}

		// Example: an Escape in one frame sets check_exit and adds about one frame time (say
		// 0.016) here. That stays below 0.1, so the same key press cannot also quit. A second
		// Escape after 0.1 s and before 2 s quits; any touch, or passing 2 s, closes the window.
		if(check_exit) {

			exit_timer += Time.deltaTime;

			if(exit_timer>2 || Input.touchCount > 0) {
				exit_timer =0;
				check_exit = false;
			}

			if(Input.GetKeyDown(KeyCode.Escape) && exit_timer >0.1f ) {
				Application.Quit();

			}
		}
	}

	public void play_button_action() {
		if(is_screen_loaded) {
			StartCoroutine(play_button_response());}
	}

	public void start_button_action() {
		// The save runs even when the lock rejects the press, writing pending preference changes
		// to disk.
		PlayerPrefs.Save();
		if(is_screen_loaded) {
			StartCoroutine(start_button_response());}
	}

	public void back_button_action() {
		if(is_screen_loaded) {

			StartCoroutine(back_button_response());}
	}

	public void leaderboard_button_action() {
		if(is_screen_loaded) {

			analytics.LogScreen("Leaderboards");
			StartCoroutine(leaderboard_button_response());}
	}

	public void achievement_button_action() {
		if(is_screen_loaded) {

			analytics.LogScreen("Achievements");
			StartCoroutine(achievement_button_response());}
	}

	public void menu_button_action() {
		if(is_screen_loaded) {
			
		// Open and Close alternate on each accepted press, driven by setting_open.
		if( ! setting_open) {
			settings_drawer.Open();
			setting_open = true;	
		}
		else {
			settings_drawer.Close();
			setting_open = false;
		}
		}
	}

	public void info_button_action() {
		// The screen check stops a second press from restarting the demo while it is already
		// showing.
		if(is_screen_loaded && screen != Current_screen.gamemode_info) {
			analytics.LogScreen("gamemode info");
			StartCoroutine(open_info());
		}
	}

	public void gamemode_info_close() {

		if(is_screen_loaded) {
			StartCoroutine(close_info());
		}
	}

	IEnumerator play_button_response() {

		yield return StartCoroutine(exit_mainmenu());

		// A zero or missing flag means a first visit, which shows the game-mode demo.
		// enter_selectgame_first_time then stores 1, so later visits use the normal entry.
		if(PlayerPrefs.GetInt("enter_selectgame_first_time", 0) == 0) {
			StartCoroutine(enter_selectgame_first_time());
		}
		else {
			StartCoroutine(enter_selectgame());
		}
	}

	IEnumerator start_button_response() {

		yield return StartCoroutine(exit_selectgame());

		// With the flag at 0 or unset, the how-to-play menu opens instead of the game. Otherwise
		// the next scene by build index loads. Each branch writes back the value it just read.
		if(PlayerPrefs.GetInt("skip_tutorial", 0) == 0) {
			PlayerPrefs.SetInt("skip_tutorial", 0);
			howtoplay_menu.open_menu();
		}
		else  {
			PlayerPrefs.SetInt("skip_tutorial", 1);
			Application.LoadLevel(Application.loadedLevel + 1) ;
		}
	}

	IEnumerator back_button_response() {

		// Only the current screen is exited first; if screen is neither of these, enter_mainmenu
		// simply runs again.
		if(screen == Current_screen.selectgame_menu) {			
			yield return StartCoroutine(exit_selectgame());
		}
		if(screen == Current_screen.leaderboard_menu) {
			yield return StartCoroutine(exit_leaderboard());

		}

		yield return StartCoroutine(enter_mainmenu());
	}

	// leaderboard_button_response implementation and login function

	IEnumerator leaderboard_button_response() {

		// Input is locked before the 0.35 s pause, so the press cannot be repeated during it.
		is_screen_loaded = false;
		yield return new WaitForSeconds(0.35f);

		// login only starts authentication; this coroutine moves on to the leaderboard screen
		// without waiting for the result.
		if(! Social.localUser.authenticated) {
			login();
		}
		
		yield return StartCoroutine(exit_mainmenu());
		StartCoroutine(enter_leaderboard());

	}

	/// <summary>
	/// Unlike the leaderboard path, this does not set the lock. It also calls ShowAchievementsUI
	/// right after starting login, without waiting for the login callback.
	/// </summary>
	IEnumerator achievement_button_response() {
		yield return new WaitForSeconds(0.35f);

		if(! Social.localUser.authenticated) {
			login();
		}

		Social.ShowAchievementsUI();
	}

	void login() {

		// The result is stored in PlayerPrefs as is_loggedin 1 or 0, sent to analytics with value
		// 1 or 0, and shown as a toast: light for success, red for failure.
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				PlayerPrefs.SetInt("is_loggedin", 1);
				analytics.LogEvent("Play_games_services","is_login","true", 1);
				ToastControl.MakeToast("Login Successful", 2.0f,new Color32 (250,250,250,255), Color.black ,20);
			} else {
				PlayerPrefs.SetInt("is_loggedin", 0);
				analytics.LogEvent("Play_games_services","is_login","false", 0);
				ToastControl.MakeToast("Login Failed", 2.0f,new Color32 (250,0,0,255), Color.white ,20);
			}
		});
	}

	// Mainmenu animation code start


	IEnumerator enter_mainmenu() {

		// Runs at Start and at the end of every Back. screen changes at once, but the lock stays
		// off until the last wait.
		is_screen_loaded = false;
		screen = Current_screen.mainmenu;

		main.SetActive(true);
		achievement_button.SetActive(true);
		menu_button.SetActive(true);
		// The leaderboard and play buttons stay disabled until their own clips start, 0.25 s and
		// 0.5 s in; input unlocks at 0.75 s.
		leaderboard_button.SetActive(false);
		play_button.SetActive(false);

		// Speed is set back to 1 because exit_mainmenu leaves these animation states at -1.
		achievement_button.GetComponent<Animation>()["achievement button"].speed=1;
		achievement_button.GetComponent<Animation>().Play("achievement button");

		menu_button.GetComponent<Animation>()["menu button"].speed=1;
		menu_button.GetComponent<Animation>().Play("menu button");

		title.GetComponent<Animation>()["title"].speed = 1;
		title.GetComponent<Animation>().Play("title");

		yield return new WaitForSeconds(0.25f);
		
		leaderboard_button.SetActive(true);
		leaderboard_button.GetComponent<Animation>()["leaderboard button"].speed=1;
		leaderboard_button.GetComponent<Animation>().Play("leaderboard button");

		yield return new WaitForSeconds(0.25f);
		
		play_button.SetActive(true);
		play_button.GetComponent<Animation>()["play button"].speed=1;
		play_button.GetComponent<Animation>().Play("play button");

		yield return new WaitForSeconds(0.25f);

		is_screen_loaded = true;
	}

	IEnumerator exit_mainmenu() {

		is_screen_loaded = false;

		// Timeline: title reverses at 0 s, play and menu buttons at 0.15 s, leaderboard at 0.45 s,
		// achievement at 0.7 s. Objects are disabled at 0.7, 1.2 and 1.45 s, and then input
		// unlocks.
		title.GetComponent<Animation>()["title"].normalizedTime=1;
		title.GetComponent<Animation>()["title"].speed = -1;
		title.GetComponent<Animation>().Play("title");

		yield return new WaitForSeconds(0.15f);
		
		play_button.GetComponent<Animation>()["play button"].normalizedTime=1;
		play_button.GetComponent<Animation>()["play button"].speed=-1;
		play_button.GetComponent<Animation>().Play("play button");

		menu_button.GetComponent<Animation>()["menu button"].normalizedTime=1;
		menu_button.GetComponent<Animation>()["menu button"].speed=-1;
		menu_button.GetComponent<Animation>().Play("menu button");

		yield return new WaitForSeconds(0.3f);

		leaderboard_button.GetComponent<Animation>()["leaderboard button"].normalizedTime=1;
		leaderboard_button.GetComponent<Animation>()["leaderboard button"].speed=-1;
		leaderboard_button.GetComponent<Animation>().Play("leaderboard button");

		yield return new WaitForSeconds(0.25f);

		achievement_button.GetComponent<Animation>()["achievement button"].normalizedTime=1;
		achievement_button.GetComponent<Animation>()["achievement button"].speed=-1;
		achievement_button.GetComponent<Animation>().Play("achievement button");

		play_button.SetActive(false);
		menu_button.SetActive(false);

		yield return new WaitForSeconds(0.5f);

		leaderboard_button.SetActive(false);

		yield return new WaitForSeconds(0.25f);

		achievement_button.SetActive(false);
		main.SetActive(false);

		is_screen_loaded = true;

	}
	
	// Mainmenu animation code end

	// Select game animation code start

	IEnumerator enter_selectgame() {

		// Same staged reveal as the main menu: difficulty panel first, columns at 0.25 s, game
		// mode at 0.5 s, then start and back at 0.75 s. Input unlocks right away, without waiting
		// for those last clips.
		is_screen_loaded = false;
		screen = Current_screen.selectgame_menu;


		selectgame.SetActive(true);
		difficulty_panel.SetActive(true);
		column_panel.SetActive(false);
		gamemode_panel.SetActive(false);
		start_button.SetActive(false);
		back_button.SetActive(false);

		difficulty_panel.GetComponent<Animation>()["difficulty panel"].speed=1;
		difficulty_panel.GetComponent<Animation>().Play("difficulty panel");

		yield return new WaitForSeconds(0.25f);
		
		column_panel.SetActive(true);
		column_panel.GetComponent<Animation>()["column panel"].speed=1;
		column_panel.GetComponent<Animation>().Play("column panel");

		yield return new WaitForSeconds(0.25f);

		gamemode_panel.SetActive(true);
		gamemode_panel.GetComponent<Animation>()["game mode panel"].speed = 1;
		gamemode_panel.GetComponent<Animation>().Play("game mode panel");

		yield return new WaitForSeconds(0.25f);

		start_button.SetActive(true);
		start_button.GetComponent<Animation>()["start button"].speed=1;
		start_button.GetComponent<Animation>().Play("start button");

		back_button.SetActive(true);
		// The back button plays a clip named "start button", so its Animation must hold a clip by
		// that name, here and in every other transition.
		back_button.GetComponent<Animation>()["start button"].speed=1;
		back_button.GetComponent<Animation>().Play("start button");

		is_screen_loaded = true;
	}

	IEnumerator exit_selectgame() {

		is_screen_loaded = false;

		// Runs enter_selectgame in reverse: buttons at 0.1 s, game mode at 0.3 s, columns at 0.5
		// s, difficulty at 0.7 s. Panels are disabled at 1.0 s and 1.3 s, and the whole screen
		// goes with the last one.
		yield return new WaitForSeconds(0.1f);

		start_button.GetComponent<Animation>()["start button"].normalizedTime = 1;
		start_button.GetComponent<Animation>()["start button"].speed=-1;
		start_button.GetComponent<Animation>().Play("start button");

		back_button.GetComponent<Animation>()["start button"].normalizedTime = 1;
		back_button.GetComponent<Animation>()["start button"].speed=-1;
		back_button.GetComponent<Animation>().Play("start button");

		yield return new WaitForSeconds(0.2f);

		gamemode_panel.GetComponent<Animation>()["game mode panel"].normalizedTime=1;
		gamemode_panel.GetComponent<Animation>()["game mode panel"].speed=-1;
		gamemode_panel.GetComponent<Animation>().Play("game mode panel");

		yield return new WaitForSeconds(0.2f);

		start_button.SetActive(false);
		column_panel.GetComponent<Animation>()["column panel"].normalizedTime=1;
		column_panel.GetComponent<Animation>()["column panel"].speed=-1;
		column_panel.GetComponent<Animation>().Play("column panel");

		yield return new WaitForSeconds(0.2f);

		difficulty_panel.GetComponent<Animation>()["difficulty panel"].normalizedTime=1;
		difficulty_panel.GetComponent<Animation>()["difficulty panel"].speed=-1;
		difficulty_panel.GetComponent<Animation>().Play("difficulty panel");

		yield return new WaitForSeconds(0.3f);

		gamemode_panel.SetActive(false);
		column_panel.SetActive(false);

		yield return new WaitForSeconds(0.3f);
		difficulty_panel.SetActive(false);
		selectgame.SetActive(false);
		is_screen_loaded = true;
	}

	IEnumerator enter_leaderboard() {

		is_screen_loaded = false;
		screen = Current_screen.leaderboard_menu;


		leaderboard.SetActive(true);

		// These locals hide the fields of the same names, so the leaderboard screen drives its own
		// children, looked up by name under leaderboard. A child under any other name makes
		// .gameObject throw.
		GameObject difficulty_panel = leaderboard.transform.FindChild("difficulty").gameObject;
		GameObject column_panel = leaderboard.transform.FindChild("no_of_column").gameObject;
		GameObject gamemode_panel = leaderboard.transform.FindChild("game mode").gameObject;
		GameObject back_button = leaderboard.transform.FindChild("Back").gameObject;
		GameObject show_button = leaderboard.transform.FindChild("show leaderboard button").gameObject;

		difficulty_panel.SetActive(true);
		column_panel.SetActive(false);
		gamemode_panel.SetActive(false);
		back_button.SetActive(false);
		show_button.SetActive(false);

		difficulty_panel.GetComponent<Animation>()["difficulty panel"].speed=1;
		difficulty_panel.GetComponent<Animation>().Play("difficulty panel");

		yield return new WaitForSeconds(0.25f);
		
		column_panel.SetActive(true);
		column_panel.GetComponent<Animation>()["column panel"].speed=1;
		column_panel.GetComponent<Animation>().Play("column panel");

		yield return new WaitForSeconds(0.25f);

		gamemode_panel.SetActive(true);
		gamemode_panel.GetComponent<Animation>()["game mode panel"].speed = 1;
		gamemode_panel.GetComponent<Animation>().Play("game mode panel");

		yield return new WaitForSeconds(0.25f);

		show_button.SetActive(true);
		show_button.GetComponent<Animation>()["show leaderboard button"].speed=1;
		show_button.GetComponent<Animation>().Play("show leaderboard button");

		back_button.SetActive(true);
		back_button.GetComponent<Animation>()["start button"].speed=1;
		back_button.GetComponent<Animation>().Play("start button");

		is_screen_loaded = true;
	}

	IEnumerator exit_leaderboard() {

		is_screen_loaded = false;

		// Children are looked up again because the locals of enter_leaderboard end with that
		// coroutine.
		GameObject difficulty_panel = leaderboard.transform.FindChild("difficulty").gameObject;
		GameObject column_panel = leaderboard.transform.FindChild("no_of_column").gameObject;
		GameObject gamemode_panel = leaderboard.transform.FindChild("game mode").gameObject;
		GameObject back_button = leaderboard.transform.FindChild("Back").gameObject;
		GameObject show_button = leaderboard.transform.FindChild("show leaderboard button").gameObject;


		yield return new WaitForSeconds(0.1f);

		show_button.GetComponent<Animation>()["show leaderboard button"].normalizedTime = 1;
		show_button.GetComponent<Animation>()["show leaderboard button"].speed=-1;
		show_button.GetComponent<Animation>().Play("show leaderboard button");

		back_button.GetComponent<Animation>()["start button"].normalizedTime = 1;
		back_button.GetComponent<Animation>()["start button"].speed=-1;
		back_button.GetComponent<Animation>().Play("start button");

		yield return new WaitForSeconds(0.2f);

		gamemode_panel.GetComponent<Animation>()["game mode panel"].normalizedTime=1;
		gamemode_panel.GetComponent<Animation>()["game mode panel"].speed=-1;
		gamemode_panel.GetComponent<Animation>().Play("game mode panel");

		yield return new WaitForSeconds(0.2f);

		// No local start_button exists here, so this disables the select-game screen's start
		// button field.
		start_button.SetActive(false);
		column_panel.GetComponent<Animation>()["column panel"].normalizedTime=1;
		column_panel.GetComponent<Animation>()["column panel"].speed=-1;
		column_panel.GetComponent<Animation>().Play("column panel");

		yield return new WaitForSeconds(0.2f);

		difficulty_panel.GetComponent<Animation>()["difficulty panel"].normalizedTime=1;
		difficulty_panel.GetComponent<Animation>()["difficulty panel"].speed=-1;
		difficulty_panel.GetComponent<Animation>().Play("difficulty panel");

		yield return new WaitForSeconds(0.3f);

		gamemode_panel.SetActive(false);
		column_panel.SetActive(false);

		yield return new WaitForSeconds(0.3f);
		difficulty_panel.SetActive(false);
		leaderboard.SetActive(false);
		is_screen_loaded = true;
	}

	IEnumerator open_info() {

		is_screen_loaded = false;
		// The info view replaces the selection panels but leaves the game mode panel alone.
		// Buttons reverse at 0.1 s, columns at 0.4 s and difficulty at 0.6 s, and the demo starts
		// at 1.2 s.
		screen = Current_screen.gamemode_info;

		yield return new WaitForSeconds(0.1f);

		start_button.GetComponent<Animation>()["start button"].normalizedTime = 1;
		start_button.GetComponent<Animation>()["start button"].speed=-1;
		start_button.GetComponent<Animation>().Play("start button");

		back_button.GetComponent<Animation>()["start button"].normalizedTime = 1;
		back_button.GetComponent<Animation>()["start button"].speed=-1;
		back_button.GetComponent<Animation>().Play("start button");

		yield return new WaitForSeconds(0.3f);


		start_button.SetActive(false);
		column_panel.GetComponent<Animation>()["column panel"].normalizedTime=1;
		column_panel.GetComponent<Animation>()["column panel"].speed=-1;
		column_panel.GetComponent<Animation>().Play("column panel");

		yield return new WaitForSeconds(0.2f);

		difficulty_panel.GetComponent<Animation>()["difficulty panel"].normalizedTime=1;
		difficulty_panel.GetComponent<Animation>()["difficulty panel"].speed=-1;
		difficulty_panel.GetComponent<Animation>().Play("difficulty panel");

		yield return new WaitForSeconds(0.3f);

		column_panel.SetActive(false);

		yield return new WaitForSeconds(0.3f);

		difficulty_panel.SetActive(false);

		gamemode_info_panel.SetActive(true);
		// Time and speed are both reset because close_info leaves this clip running backwards.
		gamemode_info_panel.GetComponent<Animation>()["game mode demo"].normalizedTime=0;
		gamemode_info_panel.GetComponent<Animation>()["game mode demo"].speed=1;
		gamemode_info_panel.GetComponent<Animation>().Play("game mode demo");


		is_screen_loaded = true;
	}

	IEnumerator close_info() {

		is_screen_loaded = false;


		gamemode_info_panel.GetComponent<Animation>()["game mode demo"].normalizedTime=1;
		// Speed -0.9 plays the demo backwards at 90% of normal rate. The panel is then disabled
		// after a fixed 1 s, whatever the clip's length.
		gamemode_info_panel.GetComponent<Animation>()["game mode demo"].speed= -0.9f;
		gamemode_info_panel.GetComponent<Animation>().Play("game mode demo");



		yield return new WaitForSeconds(1f);

		gamemode_info_panel.SetActive(false);

		// Rebuilds the selection screen without touching the game mode panel, which stayed
		// visible. Difficulty comes in at 1 s, columns at 1.25 s and buttons at 1.65 s.
		difficulty_panel.SetActive(true);
		column_panel.SetActive(false);
		start_button.SetActive(false);
		back_button.SetActive(false);

		difficulty_panel.GetComponent<Animation>()["difficulty panel"].speed=1;
		difficulty_panel.GetComponent<Animation>().Play("difficulty panel");

		yield return new WaitForSeconds(0.25f);
		
		column_panel.SetActive(true);
		column_panel.GetComponent<Animation>()["column panel"].speed=1;
		column_panel.GetComponent<Animation>().Play("column panel");


		yield return new WaitForSeconds(0.4f);


		start_button.SetActive(true);
		start_button.GetComponent<Animation>()["start button"].speed=1;
		start_button.GetComponent<Animation>().Play("start button");

		back_button.SetActive(true);
		back_button.GetComponent<Animation>()["start button"].speed=1;
		back_button.GetComponent<Animation>().Play("start button");

		// screen returns to selectgame_menu only here; until then the lock already blocks Escape.
		screen = Current_screen.selectgame_menu;


		is_screen_loaded = true;
	}


	// Select game animation code end

	IEnumerator enter_selectgame_first_time () {
		is_screen_loaded = false;
		// Marking this as the info screen makes Escape or closing the demo run close_info, which
		// brings in the difficulty and column panels that this entry leaves hidden.
		screen = Current_screen.gamemode_info;

		selectgame.SetActive(true);
		column_panel.SetActive(false);
		start_button.SetActive(false);
		back_button.SetActive(false);
		difficulty_panel.SetActive(false);
		gamemode_panel.SetActive(true);
		gamemode_panel.GetComponent<Animation>()["game mode panel"].speed=1;
		gamemode_panel.GetComponent<Animation>().Play("game mode panel");

		yield return new WaitForSeconds(0.25f);

		gamemode_info_panel.SetActive(true);
		gamemode_info_panel.GetComponent<Animation>()["game mode demo"].normalizedTime=0;
		gamemode_info_panel.GetComponent<Animation>()["game mode demo"].speed=1;
		gamemode_info_panel.GetComponent<Animation>().Play("game mode demo");

		// The flag is set as soon as the demo shows; it reaches disk when PlayerPrefs.Save next
		// runs, as in start_button_action.
		PlayerPrefs.SetInt("enter_selectgame_first_time", 1);
		is_screen_loaded = true;
	}
}
