/*
 * Turns game statistics into Google Play Games achievements. Update polls the shared Game_Stats
 * values about once a second for tile, score, speed and row milestones. After game over it counts
 * one more game and checks play time. Each check names an achievement by its title, which is
 * looked up in achievementID before it is reported through Social or PlayGamesPlatform. A
 * successful report is also logged through the analytics component.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;
public class Achievement_Manager : MonoBehaviour {

	public GoogleAnalyticsV3 analytics;
	/// <summary>
	/// Keys are the titles the check methods pass, and values are the IDs sent to the service. A
	/// title missing here is only logged to the console.
	/// </summary>
	private static readonly Dictionary<string,string> achievementID = new Dictionary<string, string>{
		{"First Touch","ACHIEVEMENT_ID_FIRST_TOUCH"},
		{"You are capable!!!","ACHIEVEMENT_ID_TILE_128"},
		{"That was easy!","ACHIEVEMENT_ID_TILE_256"},
		{"Duh!","ACHIEVEMENT_ID_TILE_512"},
		{"Nailed it!","ACHIEVEMENT_ID_TILE_1024"},
		{"This is Impossible!","ACHIEVEMENT_ID_TILE_2048"},
		{"WTF!!!","ACHIEVEMENT_ID_TILE_4096"},
		{"Easily Scored","ACHIEVEMENT_ID_SCORE_1000"},
		{"Score is in the Air","ACHIEVEMENT_ID_SCORE_2000"},
		{"Score Ninja","ACHIEVEMENT_ID_SCORE_5000"},
		{"Score Legend","ACHIEVEMENT_ID_SCORE_10000"},
		{"Player","ACHIEVEMENT_ID_GAMES_1"},
		{"20-20","ACHIEVEMENT_ID_GAMES_2"},
		{"Game Addiction","ACHIEVEMENT_ID_GAMES_3"},
		{"Finally!!! got 100/100","ACHIEVEMENT_ID_GAMES_4"},
		{"Enough is not Enough","ACHIEVEMENT_ID_GAMES_5"},
		{"speedster!","ACHIEVEMENT_ID_SPEED_1"},
		{"Reflex Ninja!","ACHIEVEMENT_ID_SPEED_2"},
		{"Reflex Master","ACHIEVEMENT_ID_SPEED_3"},
		{"Endurance Pro","ACHIEVEMENT_ID_ENDURANCE_1"},
		{"Endurance Master","ACHIEVEMENT_ID_ENDURANCE_2"},
		{"Endurance Legend","ACHIEVEMENT_ID_ENDURANCE_3"},
		{"Add-on Pro","ACHIEVEMENT_ID_ADDON_1"},
		{"Add-on Master","ACHIEVEMENT_ID_ADDON_2"},
		{"Add-on Legend","ACHIEVEMENT_ID_ADDON_3"},
		{"Time On!!","ACHIEVEMENT_ID_TIME_1"},
		{"Time Lapse","ACHIEVEMENT_ID_TIME_2"},
		{"Time Machine","ACHIEVEMENT_ID_TIME_3"}
	};
	private Game_Mode game_mode;
	void Awake()
	{
		// Cached once so check_rows can read the current mode. It needs an object tagged "game
		// mode" that carries a Game_Mode.
		game_mode = GameObject.FindGameObjectWithTag ("game mode").GetComponent<Game_Mode> ();
	}
	void Start ()
	{
		UnlockAchievement ("First Touch");
	}
	/// <summary>
	/// Seconds since the last poll. It is reset to 0 after each poll, so the checks run about once
	/// per second of game time.
	/// </summary>
	private float deltatimer;
	/// <summary>
	/// Set after the game-over branch runs and not cleared in this class, so the game count and the
	/// time check happen once per lifetime of this component.
	/// </summary>
	private bool once;
	//unlock and increment achievement
	void Update()
	{
		deltatimer += Time.deltaTime;
		if (deltatimer > 1) {
			check_largest_tile ();
			check_score ();
			check_speed ();
			check_rows ();
			deltatimer = 0;
		}
		if (Game_Stats.after_gameover && !once) {
			IncrementAchievement ("Player", 1);
			IncrementAchievement ("20-20", 1);
			IncrementAchievement ("Game Addiction", 1);
			IncrementAchievement ("Finally!!! got 100/100", 1);
			IncrementAchievement ("Enough is not Enough", 1);
			check_time ();
			once = true;
		}
	}
	void UnlockAchievement (string achievement_name)
	{
		string achievement_id;
		bool success = achievementID.TryGetValue (achievement_name, out achievement_id);
		if (success) {
			// Reporting 100 percent progress unlocks the achievement. The analytics event fires
			// only if the callback says the report succeeded.
			Social.ReportProgress (achievement_id, 100f, (bool reported) => {
				if (reported) {
					analytics.LogEvent ("Play_games_services", achievement_name, "unlocked", 100);
				}
			});
		} else {
			Debug.Log ("Achievement " + achievement_name + " not found in the dictionary.");
		}
	}
	void IncrementAchievement (string achievement_name, int steps)
	{
		string achievement_id;
		bool success = achievementID.TryGetValue (achievement_name, out achievement_id);
		if (success) {
			PlayGamesPlatform.Instance.IncrementAchievement (achievement_id, steps, (bool reported) => {
				if (reported) {
					analytics.LogEvent ("Play_games_services", achievement_name, "incremented", steps);
				}
			});
		} else {
			Debug.Log ("Achievement " + achievement_name + " not found in the dictionary.");
		}
	}
	private int largest_tile_check;
	private int rows_merged_check;
	private int rows_delete_check;
	void check_largest_tile ()
	{
		int largest_tile = Game_Stats.largest_tile;
		// Runs only when the largest tile has changed since the last poll. Every threshold at or
		// below it unlocks, so a 512 tile unlocks Duh!, That was easy! and You are capable!!!
		// together.
		if (largest_tile != largest_tile_check) {
			if (largest_tile >= 4096) {
				UnlockAchievement ("WTF!!!");
			}
			if (largest_tile >= 2048) {
				UnlockAchievement ("This is Impossible!");
			}
			if (largest_tile >= 1024) {
				UnlockAchievement ("Nailed it!");
			}
			if (largest_tile >= 512) {
				UnlockAchievement ("Duh!");
			}
			if (largest_tile >= 256) {
				UnlockAchievement ("That was easy!");
			}
			if (largest_tile >= 128) {
				UnlockAchievement ("You are capable!!!");
			}
		}
		largest_tile_check = largest_tile;
	}
	void check_score ()
	{
		// This check does not wait for a change, so each threshold already passed is reported
		// again on every poll. For example, a score of 2500 reports Easily Scored and Score is in
		// the Air.
		if (Game_Stats.curr_score >= 1000) {
			UnlockAchievement ("Easily Scored");
		}
		if (Game_Stats.curr_score >= 2000) {
			UnlockAchievement ("Score is in the Air");
		}
		if (Game_Stats.curr_score >= 5000) {
			UnlockAchievement ("Score Ninja");
		}
		if (Game_Stats.curr_score >= 10000) {
			UnlockAchievement ("Score Legend");
		}
	}
	void check_speed ()
	{
		if (Game_Stats.tile_speed >= 5) {
			UnlockAchievement ("speedster!");
		}
		if (Game_Stats.tile_speed >= 6.5) {
			UnlockAchievement ("Reflex Ninja!");
		}
		if (Game_Stats.tile_speed >= 8) {
			UnlockAchievement ("Reflex Master");
		}
	}
	void check_rows ()
	{
		if (game_mode.mode == Mode._2048) {
			int rows_merged = Game_Stats.no_of_rows_merged;
			// One step is added per poll in which the counter changed, however far it moved. Going
			// from 3 to 5 rows within one poll adds a single step to each of the three.
			if (rows_merged != rows_merged_check) {
				IncrementAchievement ("Add-on Pro", 1);
				IncrementAchievement ("Add-on Master", 1);
				IncrementAchievement ("Add-on Legend", 1);
			}
			rows_merged_check = rows_merged;
		}
		if (game_mode.mode == Mode.endurance) {
			int rows_deleted = Game_Stats.no_of_rows_deleted;
			if (rows_deleted != rows_delete_check) {
				IncrementAchievement ("Endurance Pro", 1);
				IncrementAchievement ("Endurance Master", 1);
				IncrementAchievement ("Endurance Legend", 1);
			}
			rows_delete_check = rows_deleted;
		}
	}
	void check_time ()
	{
		float time_played = Game_Stats.total_time_played;
		// The thresholds are strict, so a total of exactly 3600 unlocks nothing, while 7300
		// unlocks Time On!! and Time Lapse.
		if (time_played > 3600) {
			UnlockAchievement ("Time On!!");
		}
		if (time_played > 7200) {
			UnlockAchievement ("Time Lapse");
		}
		if (time_played > 36000) {
			UnlockAchievement ("Time Machine");
		}

	}
}
