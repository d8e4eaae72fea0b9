/*
 * Runs the game-selection menu. Each time it is shown it reads the saved mode, column count and
 * difficulty, copies them into the shared Game_Mode and colours the chosen buttons at once. Button
 * handlers change one setting at a time, write it to Game_Mode and PlayerPrefs, and start
 * coroutines that fade each affected highlight and icon towards its selected or unselected colour.
 * Column count and difficulty are linked. With 5 columns, easy is blocked: disable_easy_mode is
 * shown and an easy press is ignored. Choosing 5 columns while on easy moves the player to medium.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Selectgame_menu : MonoBehaviour 
{
	/*****************************************************************/
	#region VARIABLES
	Game_Mode game_mode ;
	/// <summary>
	/// Saved as "Game_Mode": 0 for the _2048 mode, 1 for endurance.
	/// </summary>
	int mode ;
	/// <summary>
	/// Column count 3, 4 or 5, matching grids _4x3, _5x4 and _6x5 and indexes 0 to 2 of
	/// column_button.
	/// </summary>
	int column ;
	/// <summary>
	/// 0, 1 or 2 for easy, medium and hard; also the index into difficulty_button.
	/// </summary>
	int difficulty ;
	public Color selected ;
	public Color unselected ;
	public Color selected_icon ;
	public Color unselected_icon ;
	public GameObject addon_button ;
	public GameObject endurance_button ;
	/// <summary>
	/// Three buttons ordered by 3, 4 and 5 columns. Each needs a child named "highlight" and a
	/// child named after its column count.
	/// </summary>
	public GameObject[] column_button ;
	public GameObject[] difficulty_button ;
	/// <summary>
	/// Shown while 5 columns is selected, marking easy as unavailable.
	/// </summary>
	public GameObject disable_easy_mode ;
	#endregion
	/*****************************************************************/
	#region FUNCTION DEFINITIONS
	//------------------------------------------------
	// BUILTIN METHODS
	//------------------------------------------------
	private void Awake()
	{
		game_mode = GameObject.FindGameObjectWithTag ("game mode").GetComponent<Game_Mode> () ;
	}
	private void OnEnable()
	{
		// The defaults give mode 0, 4 columns and easy the first time the menu opens.
		mode = PlayerPrefs.GetInt ("Game_Mode", 0) ;
		column = PlayerPrefs.GetInt ("No_Of_Columns", 4) ;
		difficulty = PlayerPrefs.GetInt ("Difficulty", 0) ;

		if (column == 5)
		{
			disable_easy_mode.SetActive(true);
		}
		else
		{
			disable_easy_mode.SetActive(false);
		}
		
		// init_gamemode runs first so Game_Mode matches the prefs before the buttons display them.
		init_gamemode ();
		init_buttons () ;
	}
	//------------------------------------------------
	// UNIQUE FUNCTIONS
	//------------------------------------------------
	public void addon_button_action()
	{
		game_mode.mode = Mode._2048 ;
		mode = 0 ;
		PlayerPrefs.SetInt ("Game_Mode", mode) ;
		// The chosen button fades to the selected colours and the other to the unselected ones,
		// each in its own coroutine running at the same time.
		StartCoroutine(change_highlight_color(addon_button.transform.FindChild("highlight").GetComponent<Image>(), true)) ;
		StartCoroutine(change_highlight_color(endurance_button.transform.FindChild("highlight").GetComponent<Image>(), false)) ;
		
		StartCoroutine(change_icon_image_color(addon_button.transform.FindChild("Button Icon").GetComponent<Image>(), true)) ;
		StartCoroutine(change_icon_image_color(endurance_button.transform.FindChild("Button Icon").GetComponent<Image>(), false)) ;
	}
	public void endurance_button_action()
	{
		game_mode.mode = Mode.endurance ;
		mode = 1 ;
		PlayerPrefs.SetInt ("Game_Mode", mode) ;
		StartCoroutine(change_highlight_color(addon_button.transform.FindChild("highlight").GetComponent<Image>(), false)) ;
		StartCoroutine(change_highlight_color(endurance_button.transform.FindChild("highlight").GetComponent<Image>(), true)) ;
		
		StartCoroutine(change_icon_image_color(addon_button.transform.FindChild("Button Icon").GetComponent<Image>(), false)) ;
		StartCoroutine(change_icon_image_color(endurance_button.transform.FindChild("Button Icon").GetComponent<Image>(), true)) ;

	}
	/// <summary>
	/// Values other than 3, 4 or 5 change nothing in the menu, but column is still written back
	/// unchanged at the end.
	/// </summary>
	public void column_button_action(int col)
	{
		if(col == 3)
		{
			column = 3 ;
			game_mode.grid_size = Grid_size._4x3 ;
			StartCoroutine(change_highlight_color(column_button[0].transform.FindChild("highlight").GetComponent<Image>(), true)) ;
			StartCoroutine(change_highlight_color(column_button[1].transform.FindChild("highlight").GetComponent<Image>(), false)) ;
			StartCoroutine(change_highlight_color(column_button[2].transform.FindChild("highlight").GetComponent<Image>(), false)) ;

			StartCoroutine(change_icon_text_color(column_button[0].transform.FindChild("3").GetComponent<Text>(), true)) ;
			StartCoroutine(change_icon_text_color(column_button[1].transform.FindChild("4").GetComponent<Text>(), false)) ;
			StartCoroutine(change_icon_text_color(column_button[2].transform.FindChild("5").GetComponent<Text>(), false)) ;
			disable_easy_mode.SetActive(false);
		}
		if(col == 4)
		{
			column = 4 ;
			game_mode.grid_size = Grid_size._5x4;
			StartCoroutine(change_highlight_color(column_button[0].transform.FindChild("highlight").GetComponent<Image>(), false)) ;
			StartCoroutine(change_highlight_color(column_button[1].transform.FindChild("highlight").GetComponent<Image>(), true)) ;
			StartCoroutine(change_highlight_color(column_button[2].transform.FindChild("highlight").GetComponent<Image>(), false)) ;
			
			StartCoroutine(change_icon_text_color(column_button[0].transform.FindChild("3").GetComponent<Text>(), false)) ;
			StartCoroutine(change_icon_text_color(column_button[1].transform.FindChild("4").GetComponent<Text>(), true)) ;
			StartCoroutine(change_icon_text_color(column_button[2].transform.FindChild("5").GetComponent<Text>(), false)) ;
			disable_easy_mode.SetActive(false);
		}
		if(col == 5)
		{
			column = 5 ;
			game_mode.grid_size = Grid_size._6x5 ;
			StartCoroutine(change_highlight_color(column_button[0].transform.FindChild("highlight").GetComponent<Image>(), false)) ;
			StartCoroutine(change_highlight_color(column_button[1].transform.FindChild("highlight").GetComponent<Image>(), false)) ;
			StartCoroutine(change_highlight_color(column_button[2].transform.FindChild("highlight").GetComponent<Image>(), true)) ;
			
			StartCoroutine(change_icon_text_color(column_button[0].transform.FindChild("3").GetComponent<Text>(), false)) ;
			StartCoroutine(change_icon_text_color(column_button[1].transform.FindChild("4").GetComponent<Text>(), false)) ;
			StartCoroutine(change_icon_text_color(column_button[2].transform.FindChild("5").GetComponent<Text>(), true)) ;
			disable_easy_mode.SetActive(true);
			// Example: on easy, choosing 5 columns calls difficulty_button_action(1), which
			// switches to medium and saves it. This works only because column is already set to 5
			// above.
			if(difficulty == 0)
			{
				difficulty_button_action(1) ;
			}
		}
		PlayerPrefs.SetInt ("No_Of_Columns", column) ;
	}
	public void difficulty_button_action(int diff)
	{
		// An easy press does nothing while 5 columns is selected, and the unchanged difficulty is
		// saved again below.
		if(diff == 0 && column != 5)
		{
			difficulty = 0 ;
			game_mode.difficulty = Difficulty.easy;
			StartCoroutine(change_highlight_color(difficulty_button[0].transform.FindChild("highlight").GetComponent<Image>(), true)) ;
			StartCoroutine(change_highlight_color(difficulty_button[1].transform.FindChild("highlight").GetComponent<Image>(), false)) ;
			StartCoroutine(change_highlight_color(difficulty_button[2].transform.FindChild("highlight").GetComponent<Image>(), false)) ;
			
			StartCoroutine(change_icon_text_color(difficulty_button[0].transform.FindChild("Text").GetComponent<Text>(), true)) ;
			StartCoroutine(change_icon_text_color(difficulty_button[1].transform.FindChild("Text").GetComponent<Text>(), false)) ;
			StartCoroutine(change_icon_text_color(difficulty_button[2].transform.FindChild("Text").GetComponent<Text>(), false)) ;
		}
		if(diff == 1)
		{
			difficulty = 1 ;
			game_mode.difficulty = Difficulty.medium;
			StartCoroutine(change_highlight_color(difficulty_button[0].transform.FindChild("highlight").GetComponent<Image>(), false)) ;
			StartCoroutine(change_highlight_color(difficulty_button[1].transform.FindChild("highlight").GetComponent<Image>(), true)) ;
			StartCoroutine(change_highlight_color(difficulty_button[2].transform.FindChild("highlight").GetComponent<Image>(), false)) ;
			
			StartCoroutine(change_icon_text_color(difficulty_button[0].transform.FindChild("Text").GetComponent<Text>(), false)) ;
			StartCoroutine(change_icon_text_color(difficulty_button[1].transform.FindChild("Text").GetComponent<Text>(), true)) ;
			StartCoroutine(change_icon_text_color(difficulty_button[2].transform.FindChild("Text").GetComponent<Text>(), false)) ;
		}
		if(diff == 2)
		{
			difficulty = 2 ;
			game_mode.difficulty = Difficulty.hard;
			StartCoroutine(change_highlight_color(difficulty_button[0].transform.FindChild("highlight").GetComponent<Image>(), false)) ;
			StartCoroutine(change_highlight_color(difficulty_button[1].transform.FindChild("highlight").GetComponent<Image>(), false)) ;
			StartCoroutine(change_highlight_color(difficulty_button[2].transform.FindChild("highlight").GetComponent<Image>(), true)) ;
			
			StartCoroutine(change_icon_text_color(difficulty_button[0].transform.FindChild("Text").GetComponent<Text>(), false)) ;
			StartCoroutine(change_icon_text_color(difficulty_button[1].transform.FindChild("Text").GetComponent<Text>(), false)) ;
			StartCoroutine(change_icon_text_color(difficulty_button[2].transform.FindChild("Text").GetComponent<Text>(), true)) ;
		}

		PlayerPrefs.SetInt ("Difficulty", difficulty) ;
	}
	//------------------------------------------------
	// COROUTINES
	//------------------------------------------------
	private IEnumerator change_highlight_color(Image image, bool toselected)
	{
		// t rises by 1.5 per second, so each fade lasts about 0.67 s; at 60 fps t grows by about
		// 0.025 per frame. Lerping from the current colour each frame gives an ease-out.
		// Color.Lerp clamps t, so the last pass, with t above 1, lands exactly on the target.
		float t = 0f ;
		while (t <= 1f) 
		{
			t += Time.deltaTime * 1.5f ;
			if(toselected)
			{
				image.color = Color.Lerp (image.color, selected, t) ;
			}
			else
			{
				image.color = Color.Lerp (image.color, unselected, t) ;
			}
			yield return null ;
		}
	}
	/// <summary>
	/// Same timing as change_highlight_color, but fades towards the icon colours.
	/// </summary>
	private IEnumerator change_icon_image_color(Image image, bool toselected)
	{
		float t = 0f ;
		while (t <= 1f) 
		{
			t += Time.deltaTime * 1.5f ;
			if(toselected)
			{
				image.color = Color.Lerp (image.color, selected_icon, t) ;
			}
			else
			{
				image.color = Color.Lerp (image.color, unselected_icon, t) ;
			}
			yield return null ;
		}
	}
	/// <summary>
	/// The same fade for Text labels, also using the icon colours.
	/// </summary>
	private IEnumerator change_icon_text_color(Text text, bool toselected)
	{
		float t = 0f ;
		while (t <= 1f) 
		{
			t += Time.deltaTime * 1.5f ;
			if(toselected)
			{
				text.color = Color.Lerp (text.color, selected_icon, t) ;
			}
			else
			{
				text.color = Color.Lerp (text.color, unselected_icon, t) ;
			}
			yield return null ;
		}
	}
	//------------------------------------------------
	// INIT
	//------------------------------------------------
	private void init_buttons()
	{
		// Sets colours instantly, with no fade. Only the saved choices are recoloured; the other
		// buttons keep whatever colour they already have.
		if (mode == 0)
		{
			addon_button.transform.FindChild("highlight").GetComponent<Image>().color = selected ;
			addon_button.transform.FindChild("Button Icon").GetComponent<Image>().color = selected_icon ;
		}
		if (mode == 1)
		{
			endurance_button.transform.FindChild("highlight").GetComponent<Image>().color = selected ;
			endurance_button.transform.FindChild("Button Icon").GetComponent<Image>().color = selected_icon ;
		}
		// Requires column to be 3 to 5 and difficulty to be 0 to 2. Example: column 5 selects
		// column_button[2] and its child named "5".
		column_button [column - 3].transform.FindChild ("highlight").GetComponent<Image> ().color = selected ;
		column_button [column - 3].transform.FindChild (column.ToString()).GetComponent<Text> ().color = selected_icon ;
		
		difficulty_button [difficulty].transform.FindChild ("highlight").GetComponent<Image> ().color = selected ;
		difficulty_button [difficulty].transform.FindChild ("Text").GetComponent<Text> ().color = selected_icon ;
	}

	private void init_gamemode()
	{
		// Values outside the expected ranges leave the matching Game_Mode field as it was.
		if (mode == 0)
		{
			game_mode.mode = Mode._2048 ;
		}
		else if (mode == 1)
		{
			game_mode.mode = Mode.endurance;
		}

		if (column == 3)
		{
			game_mode.grid_size = Grid_size._4x3;
		}
		else if (column == 4)
		{
			game_mode.grid_size = Grid_size._5x4 ;
		}
		else if (column == 5)
		{
			game_mode.grid_size = Grid_size._6x5 ;
		}

		if (difficulty == 0)
		{
			game_mode.difficulty = Difficulty.easy ;
		}
		else if (difficulty == 1)
		{
			game_mode.difficulty = Difficulty.medium ;
		}
		else if (difficulty == 2)
		{
			game_mode.difficulty = Difficulty.hard ;
		}
	}
	#endregion
	/*****************************************************************/
}
