using UnityEngine;

/// <summary>
/// The chosen mode, grid size and difficulty, read from the prefs Selectgame_menu writes.
/// </summary>
public class Game_Mode : MonoBehaviour {
	public Mode mode;
	public Grid_size grid_size;
	public Difficulty difficulty;

	void Awake(){
		// Same defaults as Selectgame_menu: mode 0, 4 columns, easy.
		mode = (Mode)PlayerPrefs.GetInt("Game_Mode", 0);
		grid_size = (Grid_size)(PlayerPrefs.GetInt("No_Of_Columns", 4) - 3);
		difficulty = (Difficulty)PlayerPrefs.GetInt("Difficulty", 0);
	}
}
