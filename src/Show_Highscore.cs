/*
 * Shows the stored high score for the current game settings in this object's Text. Each time the
 * object is enabled, it builds a key from mode, grid size and difficulty, reads the score under
 * that key, and shows spaced digits, or "- - -" if no score is stored.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;

public class Show_Highscore : MonoBehaviour {

	Text text;
	Game_Mode game_mode;

	void Awake () 
	{
		text = gameObject.GetComponent< Text > ();
		game_mode = GameObject.FindGameObjectWithTag ("game mode").GetComponent< Game_Mode > ();
	}
	
	void OnEnable () 
	{
		StartCoroutine(show_highscore_init());
	}

	public void show_highscore()
	{
		int highscore = EncryptedPlayerPrefs.GetInt (getkey(), 0);
		if (highscore <= 0) 
			text.text = "- - -";
		else 
			text.text = highscore.ToString ("000").Aggregate (string.Empty, (c, i) => c + i + ' ');
	}

	IEnumerator show_highscore_init()
	{
		// Reads only after the current frame ends, so any settings changed earlier in that frame
		// are used.
		yield return new WaitForEndOfFrame ();
		
		int highscore = EncryptedPlayerPrefs.GetInt (getkey(), 0);

		Debug.Log(getkey() + "    " + highscore);

		if (highscore <= 0) 
			text.text = "- - -";
		else 
			text.text = highscore.ToString ("000").Aggregate (string.Empty, (c, i) => c + i + ' ');
	}

	string getkey()
	{
		// Joins the parts with no separator other than the grid's underscore; for example, _2048,
		// 5x4 and hard give "addon_5x4hard". A value that isn't listed adds nothing.
		string key = string.Empty;
		
		if (game_mode.mode == Mode._2048)
			key += "addon";
		else if (game_mode.mode == Mode.endurance)
			key += "endurance";
		
		if (game_mode.grid_size == Grid_size._4x3)
			key += "_4x3";
		else if (game_mode.grid_size == Grid_size._5x4)
			key += "_5x4";
		else if (game_mode.grid_size == Grid_size._6x5)
			key += "_6x5";
		else if (game_mode.grid_size == Grid_size._7x6)
			key += "_7x6";
		
		if (game_mode.difficulty == Difficulty.easy)
			key += "easy";
		else if (game_mode.difficulty == Difficulty.medium)
			key += "medium";
		else if (game_mode.difficulty == Difficulty.hard)
			key += "hard";

		return key;
	}
}
