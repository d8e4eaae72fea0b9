/*
 * Saves the board of scene 2 to PreviewLabs PlayerPrefs when the app pauses and rebuilds it on the
 * next start. A pause records a killed flag and a snapshot of tile values, the falling tile, the
 * score and the game-over state. On start, scene 1 jumps to scene 2 if an unfinished game was
 * saved while paused, and scene 2 then restores it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class AutoSave : MonoBehaviour {

	void OnApplicationPause(bool pauseStatus)
	{
		if (Application.loadedLevel == 2)
		{
			// This is written on every pause and resume, so it stays true only if the app never
			// came back from its last pause.
			PlayerPrefs.SetBool("Autosave_was_killed", pauseStatus);
			PlayerPrefs.Flush();
			Debug.Log("Autosave_was_killed " + PlayerPrefs.GetBool("Autosave_was_killed", false));
		}
		if (pauseStatus && Application.loadedLevel == 2)
		{
			// Cells with no tile stay 0, which restore treats as empty.
			int[,] arr = new int[Grid.xgrid, Grid.ygrid];

			Transform instantiated_tile_tr = GameObject.FindGameObjectWithTag("tile inst").GetComponent<Tile_Instantiator>().instantiated_tile;
			//loop over xgrid
			for (int cnt_xi = 0; cnt_xi < Grid.xgrid; cnt_xi++)
			{
				//start sc depending on grid pos
				float ver_pos = ((1.0f / Grid.xgrid) / 2) + (cnt_xi / (float)Grid.xgrid);
				// ver_pos is the viewport height at the centre of band cnt_xi: with 4 bands, band
				// 0 gives 0.125 and band 1 gives 0.375.
				Vector3 hor_vector = Camera.main.ViewportToWorldPoint(new Vector3(-10.0f, ver_pos));//on left edge
				RaycastHit2D[] hits = Physics2D.RaycastAll(hor_vector, Vector2.right);
				foreach (var item in hits)
				{
					if ((item.collider.gameObject.tag == "tile") && (item.collider.gameObject.transform != instantiated_tile_tr)) //ignore nextile
					{
						// Each tile is stored at its own recorded indices, not at the position the
						// ray hit it.
						Tile t = item.collider.gameObject.GetComponent<Tile>();
						arr[t.curr_xindex, t.curr_yindex] = t.value;
					}
				}
				// end sc
			}
			//save arr
			for (int i = 0; i < Grid.xgrid; i++)
			{
				for (int j = 0; j < Grid.ygrid; j++)
				{
					// Keys look like Autosave_tilevalue[1][2], and restore builds the same
					// strings, so both must change together.
					PlayerPrefs.SetInt("Autosave_tilevalue[" + i + "][" + j + "]", arr[i, j]);
				}
			}
			PlayerPrefs.SetInt("Autosave_currtile", instantiated_tile_tr.GetComponent<Tile>().value);
			PlayerPrefs.SetInt("Autosave_currscore", Game_Stats.curr_score);
			PlayerPrefs.SetBool("Autosave_was_gameover", Game_Stats.isgameover);
			PlayerPrefs.Flush();//saves to disc
		}

	}
	public void show_tiles_debug(int [,] values)
	{
		for (int x = 0; x < values.GetLength(0); x++)
		{
			Debug.Log("*********** xgrid["+x+"] **********");
			for (int y = 0; y < values.GetLength(1); y++)
			{
				Debug.Log("ygrid[" + y + "] : " + values[x, y]);
			}
		}
	}
	void Awake()
    {
		// Game over defaults to true, so a device with no save never jumps or restores.
		if (Application.loadedLevel == 1)
		{
			Debug.Log("Autosave_was_gameover " + PlayerPrefs.GetBool("Autosave_was_gameover", true));
			Debug.Log("Autosave_was_killed " + PlayerPrefs.GetBool("Autosave_was_killed", false));
			if (!PlayerPrefs.GetBool("Autosave_was_gameover", true) && PlayerPrefs.GetBool("Autosave_was_killed", false))
			{
				Application.LoadLevel(2);
			}
		}
		// This is the same test as in scene 1, so scene 2 opened directly with a pending save also
		// restores.
		if ((Application.loadedLevel == 2) && !PlayerPrefs.GetBool("Autosave_was_gameover", true) &&
			PlayerPrefs.GetBool("Autosave_was_killed", false))
		{
			this.restore();
		}
	}
	/// <summary>
	/// Marks the saved game as finished so the next start will not restore it, flushing at once so
	/// this persists even if the app is then killed.
	/// </summary>
	public static void set_was_gameover()
	{
		PlayerPrefs.SetBool("Autosave_was_gameover", true);
		PlayerPrefs.Flush();
	}
	void restore()
	{
		int[,] arr = new int[Grid.xgrid, Grid.ygrid];
		//load arr
		for (int i = 0; i < Grid.xgrid; i++)
		{
			for (int j = 0; j < Grid.ygrid; j++)
			{
				arr[i, j] = PlayerPrefs.GetInt("Autosave_tilevalue[" + i + "][" + j + "]");
			}
		}
		Debug.Log("start restoration");
		// Each saved tile is placed as Tile_Instantiator places a new one, in its saved row and column.
		Tile_Instantiator ti = GameObject.FindGameObjectWithTag("tile inst").GetComponent<Tile_Instantiator>();
		for (int i = 0; i < Grid.xgrid; i++)
		{
			for (int j = 0; j < Grid.ygrid; j++)
			{
				if (arr[i, j] != 0)
				{
					Transform tile = Instantiate(ti.tile, Grid.tile_positions[i, j] + new Vector3(0f, 0f, -1f), Quaternion.identity) as Transform;
					tile.localScale = Grid.get_gridsize(Grid.xgrid, Grid.ygrid);
					tile.parent = ti.transform;
					Tile t = tile.GetComponent<Tile>();
					t.setvalue(arr[i, j]);
					// The indices are set here because the pause snapshot reads them back.
					t.curr_xindex = i;
					t.curr_yindex = j;
				}
			}
		}
		StartCoroutine(restore_score_and_tile(PlayerPrefs.GetInt("Autosave_currscore"), PlayerPrefs.GetInt("Autosave_currtile"), ti));
	}
	IEnumerator restore_score_and_tile(int value, int curr_tile, Tile_Instantiator ti)
	{
		// One frame later, once Score has read the stored best, so the restored score counts toward it,
		// and once the spawner has drawn its first value, so the tile that was falling is sent first.
		yield return null;
		GameObject.FindGameObjectWithTag("score").GetComponent<Score>().add_score(value);
		ti.upcoming_tile_value = curr_tile;
		ti.upcoming_tile.set_upcoming_tile(curr_tile);
	}
}
