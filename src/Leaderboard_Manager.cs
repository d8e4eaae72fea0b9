/*
 * Picks a leaderboard id from the mode, grid size and difficulty held by a Game_Mode component,
 * then either opens the Google Play Games leaderboard screen for that id or reports a score to it.
 * Game_Mode is looked up in Awake, so both public methods depend on Awake having run first.
 */
using UnityEngine;
using System.Collections;

public class Leaderboard_Manager : MonoBehaviour {

	private Game_Mode game_mode;

	/// <summary>
	/// Order matters: the first eight ids are 2048 mode and the next eight are endurance mode,
	/// each as 4x3, 5x4 and 6x5 grids.
	/// </summary>
	private static readonly string[] leaderboard_Id={"LEADERBOARD_ID_01","LEADERBOARD_ID_02","LEADERBOARD_ID_03","LEADERBOARD_ID_04","LEADERBOARD_ID_05","LEADERBOARD_ID_06",
		"LEADERBOARD_ID_07","LEADERBOARD_ID_08","LEADERBOARD_ID_09","LEADERBOARD_ID_10","LEADERBOARD_ID_11","LEADERBOARD_ID_12",
		"LEADERBOARD_ID_13","LEADERBOARD_ID_14","LEADERBOARD_ID_15","LEADERBOARD_ID_16"};

	void Awake () {

		// Needs a scene object tagged "game mode" that carries Game_Mode; without one, this line
		// throws.
		game_mode = GameObject.FindGameObjectWithTag("game mode").GetComponent<Game_Mode>();
	}

	public void open_leaderboard_UI() {

		StartCoroutine(show_UI());
	} 

	IEnumerator show_UI() {
		// The leaderboard UI opens 0.1 seconds after the call rather than in the calling frame.
		yield return new WaitForSeconds(0.1f);

		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(get_Id());
	}

	public void post_high_score(int score) {

		string Id = get_Id();

		// The callback only logs the outcome; a failed upload is not retried.
		Social.ReportScore(score,Id, success => {
			if(success) {

				Debug.Log("score uploaded for leaderboard Id : " + Id);
				
			} else {
				Debug.LogError("score can't be uploaded");
			}
		});
	}

	/// <summary>
	/// Checks mode first, then grid size, then difficulty. For example, endurance on 5x4 at medium
	/// gives index 12. 6x5 boards map only medium and hard, so easy on 6x5 falls through to the
	/// null return, as does any mode not listed.
	/// </summary>
	private string get_Id() {

		if(game_mode.mode == Mode._2048) {
			if(game_mode.grid_size == Grid_size._4x3) {
				if(game_mode.difficulty == Difficulty.easy)
					return leaderboard_Id[0];
				else if(game_mode.difficulty == Difficulty.medium)
					return leaderboard_Id[1];
				else if(game_mode.difficulty == Difficulty.hard)
					return leaderboard_Id[2];
			}

			if(game_mode.grid_size == Grid_size._5x4) {
				if(game_mode.difficulty == Difficulty.easy)
					return leaderboard_Id[3];
				else if(game_mode.difficulty == Difficulty.medium)
					return leaderboard_Id[4];
				else if(game_mode.difficulty == Difficulty.hard)
					return leaderboard_Id[5];
			}

			if(game_mode.grid_size == Grid_size._6x5) {
				if(game_mode.difficulty == Difficulty.medium)
					return leaderboard_Id[6];
				else if(game_mode.difficulty == Difficulty.hard)
					return leaderboard_Id[7];
			}
		}

		if(game_mode.mode == Mode.endurance) {
			if(game_mode.grid_size == Grid_size._4x3) {
				if(game_mode.difficulty == Difficulty.easy)
					return leaderboard_Id[8];
				else if(game_mode.difficulty == Difficulty.medium)
					return leaderboard_Id[9];
				else if(game_mode.difficulty == Difficulty.hard)
					return leaderboard_Id[10];
			}

			if(game_mode.grid_size == Grid_size._5x4) {
				if(game_mode.difficulty == Difficulty.easy)
					return leaderboard_Id[11];
				else if(game_mode.difficulty == Difficulty.medium)
					return leaderboard_Id[12];
				else if(game_mode.difficulty == Difficulty.hard)
					return leaderboard_Id[13];
			}
			
			if(game_mode.grid_size == Grid_size._6x5) {
				if(game_mode.difficulty == Difficulty.medium)
					return leaderboard_Id[14];
				else if(game_mode.difficulty == Difficulty.hard)
					return leaderboard_Id[15];
			}
		}

		// Callers get null here, and both show_UI and post_high_score pass it on unchanged.
		Debug.LogError("Leaderboard Id not found");
		return null;
	}
}
