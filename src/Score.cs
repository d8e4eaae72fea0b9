/*
 * Shows and tracks the score for the current game. It loads and saves the high score and current
 * score in encrypted preferences, under a key built from the mode, grid size and difficulty in
 * Game_Mode. The same script also serves as a high-score label: on an object named "High score" it
 * writes the saved value once and then removes itself.
 */
using UnityEngine ;
using UnityEngine.UI ;

public class Score : MonoBehaviour 
{
	/*****************************************************************/
	#region VARIABLES
	
	private Text scoretext ;
	private Text highscore_text ;
	private Game_Mode game_mode ;
	public int curr_score ;
	public int high_score ;
	#endregion
	/*****************************************************************/
	#region FUNCTION DEFINITIONS

	//------------------------------------------------
	// BUILTIN METHODS
	//------------------------------------------------
	private void Awake()
	{
		scoretext = gameObject.GetComponent<Text> () ;
		game_mode = GameObject.FindGameObjectWithTag ("game mode").GetComponent<Game_Mode> () ;
	}

	private void Start()
	{
		// Publishes the saved high score to Game_Stats, whichever object this script is on.
		high_score = gethighscore () ;
		Game_Stats.high_score = high_score ;

		if (gameObject.name == "High score")
		{
			// The "000" format pads to three digits, so 7 shows as "HI - 007". Destroy(this)
			// removes only this component and leaves the label in place.
			scoretext.text = "HI - " + high_score.ToString("000") ;
			Destroy (this) ;
		}
	}

	//------------------------------------------------
	// UNIQUE FUNCTIONS
	//------------------------------------------------
	public void add_score(int value)
	{
		curr_score += value ;
		Game_Stats.curr_score = curr_score ;
		scoretext.text = curr_score.ToString ("0") ;
		// high_score changes only in memory here; it is stored only when sethighscore is called.
		if (curr_score > high_score)
		{
			high_score = curr_score ;
		}
	}
	public int get_score() //return score
	{
		return curr_score ;
	}
	public int gethighscore()
	{
		return EncryptedPlayerPrefs.GetInt(getkey(), 0);
	}
	public void sethighscore()
	{
		EncryptedPlayerPrefs.SetInt(getkey(), high_score);
	}
	public void setcurrscore()
	{
		// The current score uses the same key with "_curr" appended, so it is also kept per mode,
		// grid and difficulty.
		EncryptedPlayerPrefs.SetInt (getkey () + "_curr", curr_score) ;
	}
	public int getcurrscore()
	{
		return EncryptedPlayerPrefs.GetInt (getkey () + "_curr", 0) ;
	}

	private string getkey()
	{
		// Example: mode _2048, grid _5x4 and medium give "addon_5x4medium". A value that no branch
		// matches adds nothing to the key.
		string key = string.Empty;
		if (game_mode.mode == Mode._2048)
		{
			key += "addon" ;
		}
		else if (game_mode.mode == Mode.endurance)
		{
			key += "endurance" ;
		}
		if (game_mode.grid_size == Grid_size._4x3)
		{
			key += "_4x3" ;
		}
		else if (game_mode.grid_size == Grid_size._5x4)
		{
			key += "_5x4" ;
		}
		else if (game_mode.grid_size == Grid_size._6x5)
		{
			key += "_6x5" ;
		}
		else if (game_mode.grid_size == Grid_size._7x6)
		{
			key += "_7x6" ;
		}
		if (game_mode.difficulty == Difficulty.easy)
		{
			key += "easy" ;
		}
		else if (game_mode.difficulty == Difficulty.medium)
		{
			key += "medium" ;
		}
		else if (game_mode.difficulty == Difficulty.hard)
		{
			key += "hard" ;
		}
		return key ;
	}
	#endregion
	/*****************************************************************/
}
