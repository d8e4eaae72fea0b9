/*
 * register puts the three builders into Engine.scenes at indices 0, 1 and 2, and
 * Application.LoadLevel picks a builder by that index. Each builder prints its scene number, makes
 * its objects through make and animated, and fills the scripts' public fields directly instead of
 * leaving them to be found. The builders create every object a script looks up by tag or name, and
 * they make each one before the script that needs it. Camera, analytics, AutoSave, Leaderboard
 * manager and Game mode are made again by every scene that uses them.
 */
using System;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes the Unity player would load, built in code: what the scripts look up (tags,
/// names, child names, clips) and the fields the inspector would set. Art and sound are blank
/// placeholders with sizes and lengths.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The index is the level number: Host.start loads 0, Gameover_Menu.home loads 1, restart
	/// reloads the current one, and Host.show prints the board only while level 2 is loaded.
	/// </summary>
	public static void register(){
		Engine.scenes[0] = splash;
		Engine.scenes[1] = menus;
		Engine.scenes[2] = game;
	}

	/// <summary>
	/// Parent and tag are set first and the active state last, so passing active false gives an
	/// object that is built but switched off until a script enables it.
	/// </summary>
	static GameObject make(string name, GameObject parent = null, string tag = null, bool active = true){
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// An object with an Animation holding the named clips, each length seconds long.
	/// </summary>
	static GameObject animated(string name, GameObject parent, float length, params string[] clips){
		// Every clip on the object gets the same length in seconds, whatever its name.
		GameObject go = make(name, parent);
		Animation animation = go.AddComponent<Animation>();
		foreach (string clip in clips) animation.AddClip(clip, length);
		return go;
	}

	static Camera camera(){
		// The MainCamera tag is what Camera.main finds. Grid uses minus this z (10) as the
		// viewport depth, so cell centres come out on the z = 0 plane.
		GameObject go = make("Main Camera", null, "MainCamera");
		go.transform.position = new Vector3(0f, 0f, -10f);
		return go.AddComponent<Camera>();
	}

	static GoogleAnalyticsV3 analytics(){
		return make("GAv3").AddComponent<GoogleAnalyticsV3>();
	}

	static void background(Camera camera){
		GameObject go = make("background");
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(2f, 2f);
		Resize_sprite resize = go.AddComponent<Resize_sprite>();
		resize.w_r_t_camera = camera;
		resize.position = new Vector3(0.5f, 0.5f, 0f);
	}

	static Game_Mode game_mode(){
		// Tagged "game mode" because Grid finds it by that tag in Awake to read grid_size.
		// Game_Mode fills its own fields from prefs.
		return make("Game mode", null, "game mode").AddComponent<Game_Mode>();
	}

	static void splash(){
		Console.WriteLine("scene 0");
		camera();
		GoogleAnalyticsV3 ga = analytics();
		GameObject music = make("Background music");
		music.AddComponent<AudioSource>();
		music.AddComponent<Background_Music>().music = new AudioClip[] { new AudioClip("track 1", 20f), new AudioClip("track 2", 30f), new AudioClip("track 3", 25f) };
		// Tagged "ad", the tag Gameover_Menu uses to find Ads when a game ends.
		make("Ads", null, "ad").AddComponent<Ads>();
		// The splash canvas and its circle each hold one 1-second clip; Splash_screen gets both
		// objects and the analytics through its fields.
		GameObject canvas = animated("splash canvas", null, 1f, "splash in");
		GameObject circle = animated("circle", canvas, 1f, "splash circle");
		circle.AddComponent<AudioSource>().clip = new AudioClip("splash", 1f);
		Splash_screen splash_screen = make("Splash").AddComponent<Splash_screen>();
		splash_screen.analytics = ga;
		splash_screen.canvas = canvas;
		splash_screen.circle = circle;
	}

	static void menus(){
		Console.WriteLine("scene 1");
		Game_Mode mode = game_mode();
		Camera main_camera = camera();
		GoogleAnalyticsV3 ga = analytics();
		// background needs the camera it sizes against, so it comes after camera().
		background(main_camera);
		GameObject canvas = make("Canvas");
		canvas.AddComponent<Canvas>();

		Mainmenu menu = make("Main menu").AddComponent<Mainmenu>();
		menu.analytics = ga;
		// main and selectgame are parent objects, one for each menu screen, holding the animated
		// buttons of that screen.
		menu.main = make("main", canvas);
		menu.title = animated("title", menu.main, 0.25f, "title");
		menu.play_button = animated("play button", menu.main, 0.25f, "play button");
		menu.achievement_button = animated("achievement button", menu.main, 0.25f, "achievement button");
		menu.leaderboard_button = animated("leaderboard button", menu.main, 0.25f, "leaderboard button");
		menu.menu_button = animated("menu button", menu.main, 0.25f, "menu button");

		menu.selectgame = make("select game", canvas);
		menu.difficulty_panel = animated("difficulty panel", menu.selectgame, 0.25f, "difficulty panel");
		menu.column_panel = animated("column panel", menu.selectgame, 0.25f, "column panel");
		menu.gamemode_panel = animated("game mode panel", menu.selectgame, 0.25f, "game mode panel");
		menu.start_button = animated("start button", menu.selectgame, 0.25f, "start button");
		menu.back_button = animated("back button", menu.selectgame, 0.25f, "start button");
		// choices runs once for this screen and once for the leaderboard screen, so each screen
		// has its own Selectgame_menu and its own buttons.
		choices(menu.selectgame, menu.gamemode_panel, menu.column_panel, menu.difficulty_panel);
		menu.gamemode_info_panel = animated("game mode info", canvas, 2f, "game mode demo");

		menu.leaderboard = make("leaderboard", canvas);
		// The leaderboard screen repeats the select screen's three panels and adds a best score
		// Text with Show_Highscore on the same object.
		GameObject difficulty = animated("difficulty", menu.leaderboard, 0.25f, "difficulty panel");
		GameObject columns = animated("no_of_column", menu.leaderboard, 0.25f, "column panel");
		GameObject modes = animated("game mode", menu.leaderboard, 0.25f, "game mode panel");
		animated("Back", menu.leaderboard, 0.25f, "start button");
		animated("show leaderboard button", menu.leaderboard, 0.25f, "show leaderboard button");
		choices(menu.leaderboard, modes, columns, difficulty);
		GameObject best = make("best score", menu.leaderboard);
		best.AddComponent<Text>();
		best.AddComponent<Show_Highscore>();

		GameObject drawer = make("settings drawer", canvas);
		// One NavDrawerConfig is shared by Mainmenu and Settings_menu; Host.show prints it as open
		// or closed.
		menu.settings_drawer = drawer.AddComponent<NavDrawerConfig>();
		Settings_menu settings = make("Settings").AddComponent<Settings_menu>();
		settings.analytics = ga;
		settings.settings_drawer = menu.settings_drawer;
		settings.music_toggle = make("music toggle", drawer).AddComponent<Toggle>();
		// The handler ignores the new value and calls start_stop_music; the sound toggle below
		// does the same with start_stop_audiofx.
		settings.music_toggle.onValueChanged = on => settings.start_stop_music();
		settings.audiofx_toggle = make("sound toggle", drawer).AddComponent<Toggle>();
		settings.audiofx_toggle.onValueChanged = on => settings.start_stop_audiofx();
		settings.remove_ads_button = make("remove ads button", drawer);
		settings.credits_panel = animated("credits", canvas, 0.5f, "credits panel");

		Howtoplay_Menu howtoplay = make("How to play").AddComponent<Howtoplay_Menu>();
		// Made inactive; Howtoplay_Menu.open_menu switches it on.
		howtoplay.tutorial_panel = make("tutorial", canvas, null, false);
		menu.howtoplay_menu = howtoplay;

		GameObject rate_panel = animated("rate panel", canvas, 0.5f, "ratemyapp");
		// The rate panel starts hidden, and RateMyApp holds it through its ratemyapp field.
		rate_panel.SetActive(false);
		make("Rate my app").AddComponent<RateMyApp>().ratemyapp = rate_panel;
		make("Leaderboard manager").AddComponent<Leaderboard_Manager>();
		make("AutoSave").AddComponent<AutoSave>();
	}

	/// <summary>
	/// A Selectgame_menu with its mode, column and difficulty buttons on the given panels.
	/// </summary>
	static void choices(GameObject owner, GameObject modes, GameObject columns, GameObject difficulties){
		Selectgame_menu select = owner.AddComponent<Selectgame_menu>();
		// Orange for a chosen button and dark grey otherwise; icons are white when chosen and
		// light grey otherwise.
		select.selected = new Color(1f, 0.6f, 0.2f);
		select.unselected = new Color(0.3f, 0.3f, 0.3f);
		select.selected_icon = Color.white;
		select.unselected_icon = new Color(0.6f, 0.6f, 0.6f);
		// Mode buttons get an Image child named "Button Icon"; column and difficulty buttons get a
		// Text child instead.
		select.addon_button = choice(modes, "2048", "Button Icon", false);
		select.endurance_button = choice(modes, "endurance", "Button Icon", false);
		select.column_button = new GameObject[] { choice(columns, "3 columns", "3", true), choice(columns, "4 columns", "4", true), choice(columns, "5 columns", "5", true) };
		select.difficulty_button = new GameObject[] { choice(difficulties, "easy", "Text", true), choice(difficulties, "medium", "Text", true), choice(difficulties, "hard", "Text", true) };
		select.disable_easy_mode = make("easy disabled", difficulties);
	}

	/// <summary>
	/// Example: choice(columns, "3 columns", "3", true) gives a button "3 columns" with an Image
	/// child "highlight" and a child "3" whose Text reads "3 columns".
	/// </summary>
	static GameObject choice(GameObject panel, string name, string label, bool text){
		GameObject button = make(name, panel);
		make("highlight", button).AddComponent<Image>();
		GameObject icon = make(label, button);
		if (text) {
			icon.AddComponent<Text>().text = name;
		} else {
			icon.AddComponent<Image>();
		}
		return button;
	}

	static void game(){
		Console.WriteLine("scene 2");
		game_mode();
		make("Game stats").AddComponent<Game_Stats>();
		Camera main_camera = camera();
		GoogleAnalyticsV3 ga = analytics();
		background(main_camera);

		// A template that Grid instantiates once for each column. Grid.grow plays its "column
		// grow" clip by name, forward or backward, so the name must match.
		GameObject column = new GameObject("grid column", false);
		column.AddComponent<SpriteRenderer>();
		column.AddComponent<Animation>().AddClip("column grow", 0.15f);
		GameObject grid = make("Grid", null, "grid");
		// Grid's Awake reads the "game mode" object and Camera.main, so both are made above this
		// line.
		grid.AddComponent<Grid>().column = column.transform;

		// Tile_Instantiator and Tile_Controller_Touch share this object, tagged "tile inst" so
		// that Grid's Start can find it.
		GameObject spawner = make("Tile spawner", null, "tile inst");
		Tile_Instantiator instantiator = spawner.AddComponent<Tile_Instantiator>();
		Tile_Controller_Touch touch = spawner.AddComponent<Tile_Controller_Touch>();
		touch.swipe_distance = 0.1f;
		touch.swipe_time = 0.3f;
		instantiator.tile = tile_prefab();
		instantiator.tile_color = new Color[16];
		// Indexes 0 to 15 blend from blue to red: i = 0 gives (0, 0.5, 1) and i = 15 gives
		// (0.9375, 0.5, 0.0625).
		for (int i = 0; i < 16; i++) instantiator.tile_color[i] = new Color(i / 16f, 0.5f, 1f - i / 16f);
		instantiator.destroyer = make("Tile destroyer", null, "destroyer").AddComponent<Tile_Destroyer>();

		GameObject canvas = make("Canvas");
		canvas.AddComponent<Canvas>();
		// Only Score carries the "score" tag, which Gameover_Menu uses to save the high score;
		// High score has the same components but no tag.
		GameObject score = make("Score", canvas, "score");
		score.AddComponent<Text>();
		score.AddComponent<Score>();
		GameObject high_score = make("High score", canvas);
		high_score.AddComponent<Text>();
		high_score.AddComponent<Score>();
		GameObject upcoming = animated("Upcoming tile", canvas, 0.25f, "upcoming tile");
		upcoming.AddComponent<Image>();
		make("number", upcoming).AddComponent<Text>();
		// Upcoming_Tile sits on the animated object, next to its Image, and its number Text is a
		// child.
		instantiator.upcoming_tile = upcoming.AddComponent<Upcoming_Tile>();

		// Audio_Manager's Awake takes the AudioSource from this object, so the AudioSource is
		// added first.
		GameObject audio = make("Audio manager", null, "audio manager");
		audio.AddComponent<AudioSource>();
		Audio_Manager audio_manager = audio.AddComponent<Audio_Manager>();
		audio_manager.tile_inst_sound = new AudioClip("tile spawn", 0.2f);
		audio_manager.tile_fast_sound = new AudioClip("tile fast", 0.3f);
		audio_manager.tile_destroy_sound = new AudioClip("tile merge", 0.3f);
		audio_manager.tile_stop_sound = new AudioClip("tile stop", 0.2f);
		audio_manager.row_destroy_sound = new AudioClip("row", 0.5f);

		GameObject pause = make("Pause menu", canvas);
		GameObject pause_background = animated("pause background", pause, 0.3f, "pause menu");
		pause_background.AddComponent<Image>();
		Pause_Menu pause_menu = pause.AddComponent<Pause_Menu>();
		pause_menu.unpause_button = make("unpause button", pause_background);
		GameObject gameover = make("gameover menu", canvas);
		// The panel starts inactive; Gameover_Menu switches it on once, when its isgameover is
		// set.
		gameover.AddComponent<Gameover_Menu>().gameover_panel = make("gameover panel", gameover, null, false);

		make("Achievements").AddComponent<Achievement_Manager>().analytics = ga;
		// Made in this scene too because Gameover_Menu finds it by the name "Leaderboard manager"
		// to post the score.
		make("Leaderboard manager").AddComponent<Leaderboard_Manager>();
		// Boundaries below the bottom row and beside both edges, so every ray a tile casts hits.
		boundary("bottom boundary", new Vector3(0f, -main_camera.orthographicSize - 0.5f, 0f), new Vector2(20f, 1f));
		boundary("left boundary", new Vector3(-3.4f, 0f, 0f), new Vector2(1f, 40f));
		boundary("right boundary", new Vector3(3.4f, 0f, 0f), new Vector2(1f, 40f));
		make("AutoSave").AddComponent<AutoSave>();
	}

	/// <summary>
	/// All three boundaries share the "boundary" tag, and unlike the tile's box their colliders are
	/// not triggers.
	/// </summary>
	static void boundary(string name, Vector3 position, Vector2 size){
		GameObject go = make(name, null, "boundary");
		go.transform.position = position;
		go.AddComponent<BoxCollider2D>().size = size;
	}

	/// <summary>
	/// The tile: a trigger box with a body, its clips, and a "sprite" child with the number.
	/// </summary>
	static Transform tile_prefab(){
		GameObject tile = new GameObject("tile", false);
		tile.tag = "tile";
		tile.AddComponent<SpriteRenderer>();
		// A trigger collider, so overlapping tiles report contact without pushing each other
		// apart.
		tile.AddComponent<BoxCollider2D>().isTrigger = true;
		tile.AddComponent<Rigidbody2D>();
		Animation animation = tile.AddComponent<Animation>();
		animation.AddClip("tile fly in", 0.25f);
		animation.AddClip("tile grow", 0.15f);
		animation.AddClip("tile flip", 0.25f);
		animation.AddClip("tile fade out", 0.2f);
		animation.AddClip("tile destroy", 0.3f);
		Tile t = tile.AddComponent<Tile>();
		GameObject sprite = new GameObject("sprite", false);
		sprite.transform.parent = tile.transform;
		sprite.AddComponent<SpriteRenderer>();
		// The number is drawn by a child; Tile reaches it through tile_value, whose 16 blank
		// sprites pair with the 16 tile colours.
		t.tile_value = sprite.AddComponent<Tile_Value>();
		t.tile_value.values = new Sprite[16];
		for (int i = 0; i < 16; i++) t.tile_value.values[i] = new Sprite(1f, 1f);
		// Returned as a Transform because Tile_Instantiator.tile has that type.
		return tile.transform;
	}
}
