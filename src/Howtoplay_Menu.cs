using UnityEngine;

/// <summary>
/// The tutorial shown on the first start; its play button skips it from then on.
/// </summary>
public class Howtoplay_Menu : MonoBehaviour {
	public GameObject tutorial_panel;

	public void open_menu(){
		tutorial_panel.SetActive(true);
	}
	public void play_button_action(){
		PlayerPrefs.SetInt("skip_tutorial", 1);
		// The game scene comes straight after this menu in the build order.
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
