using UnityEngine;

/// <summary>
/// Set isgameover to end the game: the best score is saved and posted, the autosave is closed, the
/// menu shown and an ad played.
/// </summary>
public class Gameover_Menu : MonoBehaviour {
	public bool isgameover;
	public GameObject gameover_panel;
	bool once;

	void Update(){
		if(isgameover && !once){
			once = true;
			Game_Stats.isgameover = true;
			Score score = GameObject.FindGameObjectWithTag("score").GetComponent<Score>();
			score.sethighscore();
			GameObject.Find("Leaderboard manager").GetComponent<Leaderboard_Manager>().post_high_score(score.high_score);
			AutoSave.set_was_gameover();
			gameover_panel.SetActive(true);
			Game_Stats.after_gameover = true;
			GameObject.FindGameObjectWithTag("ad").GetComponent<Ads>().play_adcolony_video();
		}
	}
	public void restart(){
		Application.LoadLevel(Application.loadedLevel);
	}
	public void home(){
		Application.LoadLevel(1);
	}
}
