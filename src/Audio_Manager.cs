/*
 * Each play method hands its clip to the one AudioSource on this object as a one-shot, so sounds
 * can overlap. is_play is seeded in Awake from the play_audiofx pref, which defaults to on.
 */
using UnityEngine;

/// <summary>
/// Plays the tile sound effects while play_audiofx is on.
/// </summary>
public class Audio_Manager : MonoBehaviour {
	/// <summary>
	/// Static, so every Audio_Manager shares it, and it keeps its value until the next Awake reads
	/// the pref again.
	/// </summary>
	public static bool is_play;
	public AudioClip tile_inst_sound;
	public AudioClip tile_fast_sound;
	public AudioClip tile_destroy_sound;
	public AudioClip tile_stop_sound;
	public AudioClip row_destroy_sound;
	AudioSource audiosource;

	void Awake(){
		is_play = PlayerPrefs.GetInt("play_audiofx", 1) == 1;
		audiosource = GetComponent<AudioSource>();
	}
	public void play_tile_inst_sound(){
		play(tile_inst_sound);
	}
	public void play_tile_fast_sound(){
		play(tile_fast_sound);
	}
	public void play_tile_destroy_sound(){
		play(tile_destroy_sound);
	}
	public void play_tile_stop_sound(){
		play(tile_stop_sound);
	}
	public void play_row_destroy_sound(){
		play(row_destroy_sound);
	}
	void play(AudioClip clip){
		if(is_play){
			audiosource.PlayOneShot(clip);
		}
	}
}
