/*
 * Decides at startup whether to show a rating prompt, using two saved preferences, and destroys
 * its own object when the prompt is not due. The three button handlers record the player's choice,
 * then close the prompt with a reversed animation before destroying this object.
 */
using UnityEngine ;
using System.Collections ;

public class RateMyApp : MonoBehaviour 
{
	/*****************************************************************/
	#region VARIABLES
	
	public GameObject ratemyapp ;
	#endregion
	/*****************************************************************/
	#region FUNCTION DEFINITIONS
	
	//------------------------------------------------
	// BUILTIN METHODS
	//------------------------------------------------
	private void Awake()
	{
		// launch_counter is only read here, not incremented. Example: counts 0, 25 and 50 show the
		// prompt; 26 destroys this object straight away.
		int launch_count = PlayerPrefs.GetInt ("launch_counter", 0) ;
		// rate_app defaults to 1, so a new player is eligible. openplaystore and no_thanks store
		// 0, which stops the prompt for good, while rate_later keeps it at 1.
		if (PlayerPrefs.GetInt ("rate_app", 1) == 1)
		{
			if (launch_count % 25 == 0) //show rate menu
			{
				open_menu () ;
			}
			else
			{
				Destroy (this.gameObject) ;
			}
		}
		else
		{
			Destroy (this.gameObject) ;
		}
	}

	//------------------------------------------------
	// UNIQUE FUNCTIONS
	//------------------------------------------------
	public void openplaystore()
	{
		PlayerPrefs.SetInt ("rate_app", 0) ;
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.obvabex.Tactile");
		StartCoroutine (close_menu()) ;
	}
	public void rate_later()
	{
		PlayerPrefs.SetInt ("rate_app", 1) ;
		StartCoroutine (close_menu ()) ;
	}
	public void no_thanks()
	{
		PlayerPrefs.SetInt ("rate_app", 0) ;
		StartCoroutine (close_menu ()) ;
	}

	//------------------------------------------------
	// COROUTINES
	//------------------------------------------------
	private void open_menu()
	{
		ratemyapp.SetActive (true) ;
		ratemyapp.GetComponent<Animation> ()["ratemyapp"].normalizedTime = 0f ;
		ratemyapp.GetComponent<Animation> ()["ratemyapp"].speed = 1f ;
		ratemyapp.GetComponent<Animation> ().Play ("ratemyapp") ;
	}
	private IEnumerator close_menu()
	{
		ratemyapp.GetComponent<Animation> ()["ratemyapp"].normalizedTime = 1f ;
		ratemyapp.GetComponent<Animation> ()["ratemyapp"].speed = -1f ;
		ratemyapp.GetComponent<Animation> ().Play ("ratemyapp") ;
		// Waits the clip's full length so the prompt is hidden only after it has animated out.
		yield return new WaitForSeconds (ratemyapp.GetComponent<Animation> ()["ratemyapp"].length) ;
		ratemyapp.SetActive (false) ;
		Destroy (this.gameObject, 0.1f) ;
	}
	#endregion
	/*****************************************************************/
}
