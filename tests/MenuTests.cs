/*
 * Drives the menu scenes through the host's commands. It covers the splash counting launches and
 * signing in, the main menu's entrance and its double back-key quit, and the select-game screen
 * with its first-time demo and choice rules. It also covers the tutorial gate, the leaderboard
 * screen and its board numbering, the settings drawer, the rate prompt and the background fitting.
 * GameObject.Find only returns active objects, so a null result means a panel is hidden or not yet
 * shown. Presses name a script method and may pass an argument, and waits give animations time to
 * finish before the next check.
 */
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Starts from scene 0 after App.reset, with the given launch counter and sign-in flag, and
	/// returns what four seconds of running printed. In that time the splash is expected to have
	/// moved on to scene 1.
	/// </summary>
	static string launch(int counter, int logged_in){
		App.reset();
		PlayerPrefs.SetInt("launch_counter", counter);
		PlayerPrefs.SetInt("is_loggedin", logged_in);
		Application.LoadLevel(0);
		return App.run("wait 4");
	}

	[Fact]
	public void the_splash_counts_the_launch_logs_it_signs_in_and_opens_the_main_menu(){
		// A counter of 10 must be stored as 11, while the logged value is the count before the
		// increment. Being a tenth launch, it also asks for sign-in and records the result.
		string printed = launch(10, 0);
		Assert.Equal(11, PlayerPrefs.GetInt("launch_counter"));
		Assert.Contains("[analytics] screen Game launched", printed);
		Assert.Contains("[analytics] event Game launch / launch counter / value / 10", printed);
		Assert.Contains("[play games] signed in", printed);
		Assert.Equal(1, PlayerPrefs.GetInt("is_loggedin"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void sign_in_is_asked_every_tenth_launch_or_always_once_signed_in(){
		// 13 is not a multiple of ten, so only an earlier sign-in may trigger one.
		Assert.DoesNotContain("signed in", launch(13, 0));
		Assert.Contains("[play games] signed in", launch(13, 1));
	}

	[Fact]
	public void the_main_menu_animates_in_and_the_back_key_twice_quits(){
		App.load(1);
		// At 0.1 seconds the buttons are still coming in and not yet active, but a second later
		// they are.
		App.run("wait 0.1");
		Assert.Null(GameObject.Find("play button"));
		App.run("wait 1");
		Assert.NotNull(GameObject.Find("play button"));
		Assert.NotNull(GameObject.Find("leaderboard button"));
		// Quitting needs two presses close together: a press 2.5 seconds after the first only
		// restarts the toast, while one 0.5 seconds later quits.
		Assert.Contains("[toast] Tap Back Button once again to Exit.", App.run("key escape"));
		App.run("wait 2.5", "key escape");
		Assert.False(Engine.has_quit);
		App.run("wait 0.5", "key escape");
		Assert.True(Engine.has_quit);
	}

	static void open_selectgame(){
		// Waits for the main menu, presses play, then gives the select-game screen three seconds
		// to open.
		App.run("wait 1", "press Mainmenu.play_button_action", "wait 3");
	}

	[Fact]
	public void the_select_game_screen_shows_the_demo_first_then_its_panels(){
		App.load(1);
		open_selectgame();
		// The first entry sets the flag and shows the mode info before any choice panel.
		Assert.Equal(1, PlayerPrefs.GetInt("enter_selectgame_first_time"));
		Assert.NotNull(GameObject.Find("game mode info"));
		Assert.Null(GameObject.Find("difficulty panel"));
		App.run("press Mainmenu.gamemode_info_close", "wait 2");
		Assert.Null(GameObject.Find("game mode info"));
		Assert.NotNull(GameObject.Find("difficulty panel"));
		Assert.NotNull(GameObject.Find("start button"));
		App.run("press Mainmenu.info_button_action", "wait 2");
		Assert.NotNull(GameObject.Find("game mode info"));
		// The back key closes the info and the back button returns to the main menu. With the flag
		// now set, the second entry goes straight to the panels.
		App.run("key escape", "wait 2", "press Mainmenu.back_button_action", "wait 3");
		Assert.Null(GameObject.Find("select game"));
		Assert.NotNull(GameObject.Find("play button"));
		open_selectgame();
		Assert.Null(GameObject.Find("game mode info"));
		Assert.NotNull(GameObject.Find("column panel"));
		Assert.NotNull(GameObject.Find("game mode panel"));
	}

	[Fact]
	public void choices_go_to_the_game_mode_and_prefs_and_five_columns_move_easy_to_medium(){
		App.load(1);
		// Marks select game as already seen, so its panels show at once.
		PlayerPrefs.SetInt("enter_selectgame_first_time", 1);
		open_selectgame();
		// Endurance, then easy (0), then five columns. Five columns rules out easy, so the
		// difficulty must move to medium, easy must show as disabled, and all three prefs must
		// hold the final choices.
		App.run("press Selectgame_menu.endurance_button_action", "press Selectgame_menu.difficulty_button_action 0", "press Selectgame_menu.column_button_action 5", "wait 1");
		Game_Mode game_mode = App.find<Game_Mode>("Game mode");
		Assert.Equal(Mode.endurance, game_mode.mode);
		Assert.Equal(Grid_size._6x5, game_mode.grid_size);
		Assert.Equal(Difficulty.medium, game_mode.difficulty);
		Assert.Equal(1, PlayerPrefs.GetInt("Game_Mode"));
		Assert.Equal(5, PlayerPrefs.GetInt("No_Of_Columns"));
		Assert.Equal(1, PlayerPrefs.GetInt("Difficulty"));
		Assert.NotNull(GameObject.Find("easy disabled"));
		Selectgame_menu select = App.find<Selectgame_menu>("select game");
		// Highlights are compared by printed colour: the chosen column must use the selected
		// colour and the barred easy button the unselected one.
		Assert.Equal(select.selected.ToString(), GameObject.Find("5 columns").transform.FindChild("highlight").GetComponent<Image>().color.ToString());
		Assert.Equal(select.unselected.ToString(), GameObject.Find("easy").transform.FindChild("highlight").GetComponent<Image>().color.ToString());

		// Easy stays refused while five columns are chosen. After switching back to three columns
		// it is accepted again.
		App.run("press Selectgame_menu.difficulty_button_action 0");
		Assert.Equal(Difficulty.medium, game_mode.difficulty);
		App.run("press Selectgame_menu.column_button_action 3", "press Selectgame_menu.difficulty_button_action 0");
		Assert.Null(GameObject.Find("easy disabled"));
		Assert.Equal(Difficulty.easy, game_mode.difficulty);
	}

	[Fact]
	public void start_opens_the_tutorial_the_first_time_and_the_game_after(){
		App.load(1);
		PlayerPrefs.SetInt("enter_selectgame_first_time", 1);
		open_selectgame();
		// Without skip_tutorial, start opens the tutorial inside scene 1. Its play button sets the
		// flag and loads scene 2 without any wait.
		App.run("press Mainmenu.start_button_action", "wait 2");
		Assert.NotNull(GameObject.Find("tutorial"));
		Assert.Equal(1, Application.loadedLevel);
		App.run("press Howtoplay_Menu.play_button_action");
		Assert.Equal(1, PlayerPrefs.GetInt("skip_tutorial"));
		Assert.Equal(2, Application.loadedLevel);

		// load_saved keeps skip_tutorial, so start now goes straight to the game.
		App.load_saved(1);
		open_selectgame();
		App.run("press Mainmenu.start_button_action", "wait 2");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void the_leaderboard_screen_has_its_own_choices_shows_the_best_and_its_board(){
		App.load(1);
		// Only the five-column easy 2048 best is saved. The leaderboard screen's first choices
		// must match it, showing each digit of 007 followed by a space.
		EncryptedPlayerPrefs.SetInt("addon_5x4easy", 7);
		App.run("wait 1", "press Mainmenu.leaderboard_button_action", "wait 3");
		Assert.NotNull(GameObject.Find("show leaderboard button"));
		Assert.Equal("0 0 7 ", App.find<Text>("best score").text);
		Assert.Contains("[play games] leaderboard LEADERBOARD_ID_04 shown", App.run("press Leaderboard_Manager.open_leaderboard_UI", "wait 0.2"));
		// Three columns has no best saved here, so it must show dashes, and the column choice must
		// reach the prefs.
		App.run("press Selectgame_menu.column_button_action 3", "press Show_Highscore.show_highscore");
		Assert.Equal("- - -", App.find<Text>("best score").text);
		Assert.Equal(3, PlayerPrefs.GetInt("No_Of_Columns"));
		App.run("press Mainmenu.back_button_action", "wait 3");
		Assert.Null(GameObject.Find("leaderboard"));
	}

	[Fact]
	public void each_mode_grid_and_difficulty_posts_to_its_own_board_and_6x5_easy_to_none(){
		App.load(1);
		Game_Mode game_mode = App.find<Game_Mode>("Game mode");
		Leaderboard_Manager leaderboards = App.find<Leaderboard_Manager>("Leaderboard manager");
		// Index i maps to mode i / 9, grid i / 3 % 3 and difficulty i % 3. For example, i = 6
		// gives mode 0, grid 2 and difficulty 0, the 6x5 easy case with no board, as does i = 15
		// in mode 1. The other 16 are numbered in order.
		string[] expected = { "01", "02", "03", "04", "05", "06", null, "07", "08", "09", "10", "11", "12", "13", "14", null, "15", "16" };
		for (int i = 0; i < 18; i++) {
			game_mode.mode = (Mode)(i / 9);
			game_mode.grid_size = (Grid_size)(i / 3 % 3);
			game_mode.difficulty = (Difficulty)(i % 3);
			string printed = App.printed(() => leaderboards.post_high_score(1));
			Assert.Contains(expected[i] == null ? "score can't be uploaded" : "score uploaded for leaderboard Id : LEADERBOARD_ID_" + expected[i], printed);
		}
	}

	[Fact]
	public void settings_drawer_toggles_credits_share_and_links(){
		App.load(1);
		App.run("wait 1", "press Mainmenu.menu_button_action");
		NavDrawerConfig drawer = App.find<NavDrawerConfig>("settings drawer");
		Assert.True(drawer.is_open);
		// Turning each toggle off must write 0 and silence its sound. Turning both back on must
		// write 1 and, after a short wait, the music must be playing again.
		App.run("toggle music toggle");
		Assert.Equal(0, PlayerPrefs.GetInt("play_music"));
		Assert.False(App.find<AudioSource>("Background music").isPlaying);
		App.run("toggle sound toggle");
		Assert.Equal(0, PlayerPrefs.GetInt("play_audiofx"));
		Assert.False(Audio_Manager.is_play);
		App.run("toggle music toggle", "toggle sound toggle", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("play_music"));
		Assert.True(App.find<AudioSource>("Background music").isPlaying);
		Assert.True(Audio_Manager.is_play);

		// Opening the credits must also close the drawer.
		App.run("press Settings_menu.open_credits", "wait 1");
		Assert.False(drawer.is_open);
		Assert.NotNull(GameObject.Find("credits"));
		App.run("press Settings_menu.close_credit", "wait 1");
		Assert.Null(GameObject.Find("credits"));
		// Sharing is checked through the Android intent calls the app prints.
		string printed = App.run("press Settings_menu.share_app", "wait 1");
		Assert.Contains("android.content.Intent.setAction(android.content.Intent.ACTION_SEND)", printed);
		Assert.Contains("putExtra(android.content.Intent.EXTRA_TEXT, Hey! Try TACTILE", printed);
		Assert.Contains("setType(text/plain)", printed);
		Assert.Contains("createChooser(android.content.Intent, Share Tactile with.)", printed);
		Assert.Contains("[browser] open https://example.org/", App.run("press Settings_menu.open_url https://example.org/"));
	}

	[Fact]
	public void the_rate_prompt_shows_every_25th_launch_until_rated_or_declined(){
		App.reset();
		// A counter of 25 with nothing else saved shows the rate panel. Rate later only hides it,
		// so it returns on the next load, while opening the store clears rate_app and the panel
		// stays away.
		PlayerPrefs.SetInt("launch_counter", 25);
		App.load_saved(1);
		Assert.NotNull(GameObject.Find("rate panel"));
		App.run("press RateMyApp.rate_later", "wait 1");
		Assert.Null(GameObject.Find("rate panel"));
		App.load_saved(1);
		Assert.Contains("[browser] open https://play.google.com/store/apps/details?id=com.obvabex.Tactile", App.run("press RateMyApp.openplaystore"));
		Assert.Equal(0, PlayerPrefs.GetInt("rate_app"));
		App.load_saved(1);
		Assert.Null(GameObject.Find("rate panel"));

		// Turning rate_app back on brings the panel back at counter 25 so that no thanks can be
		// pressed, and it must also clear the flag.
		PlayerPrefs.SetInt("rate_app", 1);
		App.load_saved(1);
		App.run("press RateMyApp.no_thanks");
		Assert.Equal(0, PlayerPrefs.GetInt("rate_app"));
		PlayerPrefs.SetInt("rate_app", 1);
		// At 26, which is not a multiple of 25, the panel stays hidden even with rate_app on.
		PlayerPrefs.SetInt("launch_counter", 26);
		App.load_saved(1);
		Assert.Null(GameObject.Find("rate panel"));
	}

	[Fact]
	public void the_background_is_stretched_to_the_camera_view_at_its_viewport_position(){
		App.load(1);
		Engine.step();
		Transform background = GameObject.Find("background").transform;
		// Its x and y must be scaled to the camera view, with z left at 1, and it must sit at the
		// origin.
		Assert.Equal(new Vector3(2.8125f, 5f, 1f), background.localScale);
		Assert.Equal(new Vector3(0f, 0f, 0f), background.position);
	}
}
