/*
 * Keeps one music object across scenes that starts on a random clip and moves to the next whenever
 * the current one ends. pause and resume fade the volume through changevolume instead of stopping
 * playback, and every scene load calls resume.
 */
using UnityEngine;
using System.Collections;

public class Background_Music : MonoBehaviour {
	private static bool singleton;
	public AudioClip[] music;
	public static bool isplay;
	public float volume=0.5f;
	private int curr_track;
	[HideInInspector]
	public AudioSource audiosource;
	/// <summary>
	/// While set, Update starts no new track, so a clip that ends during a fade-out stays silent.
	/// </summary>
	private bool ispause;
	// Use this for initialization
	void Awake ()
	{
		if (!singleton) {
			DontDestroyOnLoad (this.gameObject);
			singleton = true;
		} else {
			Destroy (this.gameObject);
		}
		audiosource = GetComponent<AudioSource>();
	}

	void Start () {
		isplay = PlayerPrefs.GetInt ("play_music", 1) >= 1;
		curr_track = Random.Range (0, music.Length);
		if (isplay) {
			PlayerPrefs.SetInt ("play_music", 1);
		} else {
			PlayerPrefs.SetInt ("play_music", 0);
			audiosource.Stop ();
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if (!ispause && !audiosource.isPlaying && isplay) {
			change_track ();
		}
	}
	public void change_track()
	{
		StartCoroutine (changevolume (0,volume,0.5f));
		// The index wraps round: with three clips, track 2 is followed by track 0.
		curr_track = ++curr_track % music.Length;
		audiosource.clip = music [curr_track];
		audiosource.Play ();
	}
	public void pause()
	{
		if (isplay) {
			ispause = true;
			StopAllCoroutines ();
			StartCoroutine (changevolume (audiosource.volume, 0f, 0.75f));
		}
	}
	public void resume()
	{
		if (isplay) {
			ispause = false;
			StopAllCoroutines ();
			StartCoroutine (changevolume (audiosource.volume, volume, 0.5f));
		}
	}
	/// <summary>
	/// speed is the volume change per second, so a fade from 0 to 0.5 at 0.5 takes about a second.
	/// The last line snaps to the target after the final step overshoots it.
	/// </summary>
	IEnumerator changevolume(float from,float to,float speed)
	{
		float t = from;
		if (from < to) {
			while (t < to) {
				t += Time.deltaTime * speed;
				audiosource.volume = t;
				yield return null;
			}
		} else {
			while (t > to) {
				t -= Time.deltaTime * speed;
				audiosource.volume = t;
				yield return null;
			}
		}
		audiosource.volume = to;
	}
	void OnLevelWasLoaded(int level)
	{
		resume ();
	}
}
