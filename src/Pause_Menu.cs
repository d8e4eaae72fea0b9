/*
 * Drives the in-game pause overlay. Escape, the app going to the background or a UI button calls
 * pause. pause shows the banner ad, pauses the music, fades in the overlay and plays its animation
 * forward, then disables the touch tile controller. unpause, restart and home resume the music,
 * then run coroutines that play the same animation backwards. Afterwards they either hand control
 * back to the tiles or load a level. Pause state is kept in three places that must change
 * together: Game_Stats.ispause, tile_inst.is_paused and whether tile_controller is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Pause_Menu : MonoBehaviour 
{
	/*****************************************************************/
	#region VARIABLES
	
	public GameObject unpause_button ;
	private Tile_Controller_Touch tile_controller ;
	private Tile_Instantiator tile_inst ;
	/// <summary>
	/// Set while a closing coroutine runs, so a second unpause, restart or home in that time starts
	/// a coroutine that exits at once. Their music resume, and for unpause the ispause reset, still
	/// happen.
	/// </summary>
	private bool block_actions ;

	private GameObject pause_background ;
	private Image background_image ;
	private Background_Music background_music ;
	private Ads ads ;

	#endregion
	/*****************************************************************/
	#region FUNCTION DEFINITIONS
	
	//------------------------------------------------
	// BUILTIN METHODS
	//------------------------------------------------
	private void Awake()
	{
		pause_background = transform.FindChild ("pause background").gameObject;
		background_image = pause_background.GetComponent<Image> () ;
		tile_inst = GameObject.FindGameObjectWithTag ("tile inst").GetComponent<Tile_Instantiator> () ;
		tile_controller = tile_inst.gameObject.GetComponent<Tile_Controller_Touch> () ;
		background_music = GameObject.Find ("Background music").GetComponent<Background_Music> () ;
		ads = GameObject.FindGameObjectWithTag ("ad").GetComponent<Ads> () ;
	}

	private void Start()
	{
		pause_background.SetActive (false) ;
	}

	private void Update()
	{
		// The toggle reads tile_inst.is_paused, which stays true until unpause_action finishes.
		// Pressing Escape again during the closing animation therefore calls unpause again, and
		// block_actions absorbs it.
		if(Input.GetKeyDown (KeyCode.Escape) && !Game_Stats.isgameover)
		{
			if(!tile_inst.is_paused)
			{
				pause() ;
			}
			else
			{
				unpause() ;
			}
		}
	}
	//------------------------------------------------
	//UNIQUE FUNCTIONS
	//------------------------------------------------
	public void pause()
	{
		ads.show_hide_banner (true) ;
		Game_Stats.ispause = true ;
		background_music.pause () ;
		pause_background.SetActive (true) ;
		// Snapping alpha to 0 with zero duration makes the 0.25 s fade always start from
		// transparent; the true argument makes the fade ignore the time scale.
		background_image.CrossFadeAlpha (0f, 0f, true) ;
		background_image.CrossFadeAlpha (1f, 0.25f, true) ;
		tile_inst.is_paused = true ;

		// Rewinding to normalizedTime 0 with speed 1 plays the clip forward from its start, even
		// if it was last left reversed or part-way.
		pause_background.GetComponent<Animation> ()["pause menu"].normalizedTime = 0f ;
		pause_background.GetComponent<Animation> ()["pause menu"].speed = 1f ;
		pause_background.GetComponent<Animation> ().Play ("pause menu") ;

		// Tile input stays off until unpause_action turns the controller back on.
		tile_controller.enabled = false ;
	}

	public void unpause()
	{
		Game_Stats.ispause = false ;
		background_music.resume () ;
		StartCoroutine (unpause_action ()) ;
	}

	public void restart()
	{
		background_music.resume () ;
		StartCoroutine (loadlevel_action (Application.loadedLevel)) ;
	}

	public void home()
	{
		background_music.resume () ;
		// Loads build index 1.
		StartCoroutine (loadlevel_action (1)) ;
	}
	private IEnumerator unpause_action()
	{
		if (!block_actions) 
		{
			block_actions = true ;
			// Starting at the end with speed -1 plays the opening clip backwards, and waiting for
			// the clip length lets the next step begin only once the overlay has closed.
			pause_background.GetComponent<Animation> ()["pause menu"].normalizedTime = 1f ;
			pause_background.GetComponent<Animation> ()["pause menu"].speed = -1f ;
			pause_background.GetComponent<Animation> ().Play ("pause menu") ;
			yield return new WaitForSeconds (pause_background.GetComponent<Animation> ()["pause menu"].length) ;

			background_image.CrossFadeAlpha (0f, 0.3f, true) ;
			ads.show_hide_banner (false) ;
			// Waits a little longer than the 0.3 s fade before giving input back and hiding the
			// background.
			yield return new WaitForSeconds (0.4f) ;
			
			tile_inst.is_paused = false ;
			tile_controller.enabled = true ;

			pause_background.SetActive (false) ;
			block_actions = false ;
		}
	}
	private IEnumerator loadlevel_action(int level)
	{
		if (!block_actions) 
		{
			block_actions = true ;
			pause_background.GetComponent<Animation> ()["pause menu"].normalizedTime = 1f ;
			pause_background.GetComponent<Animation> ()["pause menu"].speed = -1f ;
			pause_background.GetComponent<Animation> ().Play ("pause menu") ;
			yield return new WaitForSeconds (pause_background.GetComponent<Animation> ()["pause menu"].length) ;
			yield return new WaitForSeconds(0.5f) ;
			
			Application.LoadLevel (level) ;
			block_actions = false ;
		}
	}
	// pause the game when the application is paused
	private void OnApplicationPause (bool pauseStatus)
	{
		// Pauses when the app goes to the background; if the game was already paused, pause runs
		// again and replays the opening animation.
		if (pauseStatus && !Game_Stats.isgameover)
		{
			pause();
		}
	}
	#endregion
	
	/*****************************************************************/
}
