using UnityEngine;

/// <summary>
/// Figures of the running game, read by the achievements. Time played counts only while a game
/// runs and is kept across games.
/// </summary>
public class Game_Stats : MonoBehaviour {
	public static int curr_score;
	public static int high_score;
	public static int largest_tile;
	public static float tile_speed;
	public static int no_of_rows_merged;
	public static int no_of_rows_deleted;
	public static float total_time_played;
	public static bool isgameover;
	public static bool ispause;
	public static bool after_gameover;

	void Awake(){
		curr_score = 0;
		largest_tile = 0;
		tile_speed = 0f;
		no_of_rows_merged = 0;
		no_of_rows_deleted = 0;
		isgameover = false;
		ispause = false;
		after_gameover = false;
		total_time_played = PlayerPrefs.GetFloat("total_time_played", 0f);
	}

	void Update(){
		if(!ispause && !isgameover){
			total_time_played += Time.deltaTime;
			PlayerPrefs.SetFloat("total_time_played", total_time_played);
		}
	}

	public static void set_largest_tile(int value){
		if(value > largest_tile){
			largest_tile = value;
		}
	}
}
