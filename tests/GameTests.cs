/*
 * Plays the game scene through the shared App helper. Each test resets the prefs, builds a board
 * with App.game, lets tiles appear with next_tile, steers them with taps and then checks the
 * board, the score, the prefs and what the app printed. App.game seeds the random draws with the
 * same value each time, but the tests still branch on the tile value they actually see. Several
 * checks read static Game_Stats fields, so they rely on the assembly-wide setting that keeps tests
 * from running in parallel.
 */
using System.Collections.Generic;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {
	// A full 4x3 board: no column of equal neighbours, no row of one value.
	static readonly string[] full_board = { "2 4 8", "4 8 2", "2 128 8", "4 8 2" };

	[Fact]
	public void tiles_fly_in_with_the_previewed_value_move_on_a_tap_and_land(){
		App.reset();
		App.game(0, 3, 0);
		string preview = App.find<Text>("number").text;
		Tile tile = App.next_tile();
		Assert.Equal(preview, tile.value.ToString());
		Assert.Equal(Grid.xgrid - 1, tile.curr_xindex);
		// The tile must spawn in the top row. The test picks a column it is not already in, so the
		// tap has to move it: a tile in column 0 goes to 2, and any other goes to 0.
		int column = tile.curr_yindex == 0 ? 2 : 0;
		App.tap_column(column);
		Assert.Equal(column, tile.curr_yindex);
		Tile next = App.next_tile();
		// A new tile appearing means the first one has landed. App.cell counts rows from the
		// bottom, so row 0 is the floor.
		Assert.Equal(tile.value, App.cell(0, column));
		Assert.NotSame(tile, next);
		// A swipe must set the speed boost of the tile now falling to 10.
		App.run("swipe 0.5 0.9 0.5");
		Assert.Equal(10f, next.speed_boost);
	}

	[Fact]
	public void a_tap_cannot_move_the_tile_past_a_neighbour(){
		App.reset();
		// Rows are given bottom first, so column 0 is filled to the top with alternating 2s and
		// 4s. A tile falling in column 2 and tapped toward column 0 must stop in column 1.
		App.game(0, 3, 0, 0, "2 . .", "4 . .", "2 . .", "4 . .");
		Tile tile = App.next_tile();
		Assert.NotEqual(0, tile.curr_yindex);
		App.tap_column(0);
		Assert.Equal(1, tile.curr_yindex);
	}

	[Fact]
	public void tile_speed_and_values_follow_grid_difficulty_and_score(){
		App.reset();
		App.game(1, 4, 1);
		Tile_Instantiator spawner = App.spawner;
		Score score = App.find<Score>("Score");
		// Mode 1 with four columns and medium difficulty must start at speed 3.
		Assert.Equal(3f, spawner.tile_speed);
		score.add_score(2500);
		Engine.step();
		// (4 + 2) / 2 + 0.5 * (4 + 1), as its comment says.
		Assert.Equal(5.5f, Game_Stats.tile_speed, 3);
		Assert.Equal(5.5f, spawner.tile_speed, 3);
		// A far larger score must bring the speed to exactly 8.
		score.add_score(50000);
		Engine.step();
		Assert.Equal(8f, spawner.tile_speed);

		// tile_value is private, so it is invoked through reflection. Two hundred draws make every
		// value of the expected set likely to appear, and no value outside the set may appear at
		// all.
		MethodInfo tile_value = typeof(Tile_Instantiator).GetMethod("tile_value", BindingFlags.NonPublic | BindingFlags.Instance);
		HashSet<int> values = new HashSet<int>();
		for (int i = 0; i < 200; i++) values.Add((int)tile_value.Invoke(spawner, null));
		Assert.Equal(new HashSet<int> { 4, 8, 16, 32 }, values);
		App.game(0, 3, 0);
		values.Clear();
		for (int i = 0; i < 200; i++) values.Add((int)tile_value.Invoke(App.spawner, null));
		Assert.Equal(new HashSet<int> { 2, 4 }, values);
	}

	[Fact]
	public void a_tile_falling_onto_its_value_doubles_it_and_adds_to_the_score(){
		App.reset();
		// The bottom row holds a 2 in column 0 and a 4 in column 1. Since easy 2048 draws only 2
		// or 4, the tile is steered onto its match. For example, a 2 dropped on the 2 leaves 4 in
		// the cell and adds 2 to the score.
		App.game(0, 3, 0, 0, "2 4 .");
		Tile tile = App.next_tile();
		int value = tile.value;
		int column = value == 2 ? 0 : 1;
		App.tap_column(column);
		App.next_tile();
		Assert.Equal(value * 2, App.cell(0, column));
		Assert.Equal(value.ToString(), App.find<Text>("Score").text);
	}

	[Fact]
	public void a_full_row_of_one_value_merges_in_2048_and_is_cleared_in_endurance(){
		App.reset();
		PlayGamesPlatform.Instance.achievements.Clear();
		// The bottom row is 2, 2 and an empty cell. drop sends the first falling 2 to column 2 to
		// complete the row, and any other value to column 0.
		App.game(0, 3, 0, 0, "2 2 .");
		App.drop(2, 2, 0);
		int score = Game_Stats.curr_score;
		// Waiting for the next tile lets the full row resolve. In 2048 mode it must leave a 4 in
		// column 2 and add 4 to the score.
		App.next_tile();
		Assert.Equal(4, App.cell(0, 2));
		Assert.Equal(score + 4, Game_Stats.curr_score);
		Assert.Equal(1, Game_Stats.no_of_rows_merged);
		App.run("wait 1.1");
		Assert.Equal(1, PlayGamesPlatform.Instance.achievements["ACHIEVEMENT_ID_ADDON_1"]);

		// In endurance (mode 1) the same row must be cleared instead. Its cell ends empty, and the
		// score gains 6, which equals the three 2s added together.
		App.game(1, 3, 0, 0, "2 2 .");
		App.drop(2, 2, 0);
		score = Game_Stats.curr_score;
		App.next_tile();
		Assert.Equal(0, App.cell(0, 2));
		Assert.Equal(score + 6, Game_Stats.curr_score);
		Assert.Equal(1, Game_Stats.no_of_rows_deleted);
		App.run("wait 1.1");
		Assert.Equal(1, PlayGamesPlatform.Instance.achievements["ACHIEVEMENT_ID_ENDURANCE_1"]);
	}

	[Fact]
	public void the_best_score_is_kept_under_its_key_and_shown_padded(){
		App.reset();
		// Best scores are stored under mode, rows x columns and difficulty: three columns gives
		// 4x3 and four gives 5x4. Five columns hard has nothing saved, so it must show 000.
		EncryptedPlayerPrefs.SetInt("addon_4x3easy", 7);
		EncryptedPlayerPrefs.SetInt("endurance_5x4medium", 12);
		App.game(0, 3, 0);
		Assert.Equal("HI - 007", App.find<Text>("High score").text);
		App.game(1, 4, 1);
		Assert.Equal("HI - 012", App.find<Text>("High score").text);
		App.game(0, 5, 2);
		Assert.Equal("HI - 000", App.find<Text>("High score").text);
	}

	[Fact]
	public void a_full_board_ends_the_game_saves_and_posts_the_best_and_shows_an_ad(){
		App.reset();
		// The full board leaves no move, so the game must end within two seconds. The score of 5
		// then becomes the saved best and the posted score.
		App.game(0, 3, 0, 5, full_board);
		string printed = App.run("wait 2");
		Assert.NotNull(GameObject.Find("gameover panel"));
		Assert.Equal(5, EncryptedPlayerPrefs.GetInt("addon_4x3easy", 0));
		Assert.Contains("[play games] score 5 on LEADERBOARD_ID_01", printed);
		Assert.Equal(1, PlayerPrefs.GetInt("Autosave_was_gameover"));
		Assert.Contains("[adcolony] video shown", printed);
		Assert.True(Game_Stats.after_gameover);

		// Restart must reload scene 2 with the game no longer over and the new best of 5 shown.
		App.run("press Gameover_Menu.restart", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Game_Stats.isgameover);
		Assert.Equal("HI - 005", App.find<Text>("High score").text);
		// The same lost game is rebuilt, so that home can be pressed on its game-over panel and
		// must lead to scene 1.
		App.game(0, 3, 0, 5, full_board);
		App.run("wait 2", "press Gameover_Menu.home", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void the_back_key_or_the_app_going_away_pauses_and_resume_restart_home_follow(){
		App.reset();
		App.game(0, 3, 0);
		App.next_tile();
		App.run("key escape");
		Assert.True(Game_Stats.ispause);
		Assert.NotNull(GameObject.Find("pause background"));
		Assert.False(App.spawner.GetComponent<Tile_Controller_Touch>().enabled);
		App.run("press Pause_Menu.unpause", "wait 1");
		Assert.False(Game_Stats.ispause);
		Assert.Null(GameObject.Find("pause background"));
		Assert.True(App.spawner.GetComponent<Tile_Controller_Touch>().enabled);

		// Going away and coming back, as pause then resume, must leave the game paused rather than
		// resume play.
		App.run("pause", "resume");
		Assert.True(Game_Stats.ispause);
		App.run("press Pause_Menu.restart", "wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Game_Stats.ispause);
		App.run("key escape", "press Pause_Menu.home", "wait 1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void a_game_killed_while_paused_comes_back_with_its_board_score_and_falling_tile(){
		App.reset();
		App.game(0, 3, 0, 0, "2 4 .");
		// The first tile lands on its match so the score is above zero. Two more tiles then
		// appear, and the last of them is the falling tile that must be restored.
		App.tap_column(App.next_tile().value == 2 ? 0 : 1);
		App.next_tile();
		int falling = App.next_tile().value;
		// The test relies on pausing to write the autosave, whose cells it copies straight
		// afterwards.
		App.run("pause");
		int[,] saved = new int[Grid.xgrid, Grid.ygrid];
		for (int i = 0; i < Grid.xgrid; i++) {
			for (int j = 0; j < Grid.ygrid; j++) saved[i, j] = PlayerPrefs.GetInt("Autosave_tilevalue[" + i + "][" + j + "]");
		}
		string score = Game_Stats.curr_score.ToString();
		Assert.NotEqual("0", score);

		// Killed: what was not saved to the file is gone; the next launch starts at the splash.
		PlayerPrefs.load(App.prefs_file);
		App.load_saved(0);
		// Steps up to 500 frames for the splash to hand over to scene 2, then one more frame
		// before the board is read.
		for (int i = 0; i < 500 && Application.loadedLevel != 2; i++) Engine.step();
		Engine.step();
		for (int i = 0; i < Grid.xgrid; i++) {
			for (int j = 0; j < Grid.ygrid; j++) Assert.Equal(saved[i, j], App.cell(i, j));
		}
		Assert.Equal(score, App.find<Text>("Score").text);
		Assert.Equal(falling.ToString(), App.find<Text>("number").text);
		Assert.Equal(falling, App.next_tile().value);
	}

	[Fact]
	public void achievements_are_reported_for_tiles_score_speed_games_and_time(){
		App.reset();
		PlayGamesPlatform.Instance.achievements.Clear();
		PlayerPrefs.SetFloat("total_time_played", 3601f);
		// The hard game starts at 3000 points on the full board, which holds a 128, with 3601
		// seconds already played. Tile, score and time achievements must each stop at the first
		// level reached.
		App.game(0, 3, 2, 3000, full_board);
		App.run("wait 3");
		Dictionary<string, double> reported = PlayGamesPlatform.Instance.achievements;
		Assert.Equal(100, reported["ACHIEVEMENT_ID_FIRST_TOUCH"]);
		Assert.Equal(100, reported["ACHIEVEMENT_ID_TILE_128"]);
		Assert.False(reported.ContainsKey("ACHIEVEMENT_ID_TILE_256"));
		Assert.Equal(100, reported["ACHIEVEMENT_ID_SCORE_2000"]);
		Assert.False(reported.ContainsKey("ACHIEVEMENT_ID_SCORE_5000"));
		Assert.Equal(100, reported["ACHIEVEMENT_ID_SPEED_1"]);
		// This one is reported as a count of 1 rather than as 100.
		Assert.Equal(1, reported["ACHIEVEMENT_ID_GAMES_5"]);
		Assert.Equal(100, reported["ACHIEVEMENT_ID_TIME_1"]);
		Assert.False(reported.ContainsKey("ACHIEVEMENT_ID_TIME_2"));

		App.load(1);
		string printed = App.run("wait 1", "press Mainmenu.achievement_button_action", "wait 0.5");
		Assert.Contains("[play games] achievements shown", printed);
	}

	[Fact]
	public void sound_effects_play_only_while_they_are_on(){
		App.reset();
		App.game(0, 3, 0);
		AudioSource effects = App.find<AudioSource>("Audio manager");
		App.next_tile();
		// One more frame after a tile appears so the effect has begun playing.
		Engine.step();
		Assert.True(effects.isPlaying);

		App.reset();
		PlayerPrefs.SetInt("play_audiofx", 0);
		App.game(0, 3, 0);
		effects = App.find<AudioSource>("Audio manager");
		// Every one of 200 frames is checked, because a short effect could be missed by looking at
		// a single moment.
		for (int i = 0; i < 200; i++) {
			Engine.step();
			Assert.False(effects.isPlaying);
		}
	}
}
