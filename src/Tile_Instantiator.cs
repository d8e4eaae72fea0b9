/*
 * Spawns the game's falling numbered tiles one at a time and ends play when the top row is full.
 * In send_tile, Update waits until no spawned tile is moving and lets the Tile_Destroyer clear a
 * match first. Otherwise it starts a delayed coroutine that places the upcoming value in a random
 * open top-row column, then draws the next value and returns to wait_for_tile. Spawn values and
 * fall speed depend on mode, grid size, difficulty and score.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Tile_Instantiator : MonoBehaviour {
  public enum Tilestates { send_tile, wait_for_tile }

  private int xgrid;  //rows
  private int ygrid;  //columns

  private Tile_Controller_Touch tct;
  private Game_Mode             game_mode;

  private Vector3               tile_offset = new Vector3(0f, 0f, -1f);
  /// <summary>
  /// Holds every spawned tile, even after it is destroyed; destroyed entries compare equal to null
  /// and check_tiles_are_moving skips them.
  /// </summary>
  private List<Tile>            tiles = new List<Tile>();
  private bool                  once;
  private Score                 score;
  public int                    upcoming_tile_value;

  public Upcoming_Tile          upcoming_tile;

  public Tile_Destroyer         destroyer;
  public Transform              instantiated_tile;
  public bool                   gameover;
  public Transform              tile;
  public Tilestates             state;
  public Color[]                tile_color;
  public float                  tile_speed = 1f;

  public bool                   is_paused   = false;
  public bool                   tiles_are_moving = false;

  private void Awake() {
    //get player
    tct = gameObject.GetComponent<Tile_Controller_Touch>();
    game_mode = GameObject.FindGameObjectWithTag("game mode").GetComponent<Game_Mode>();
    score = GameObject.FindGameObjectWithTag("score").GetComponent<Score>();
  }

	// Use this for initialization
	void Start () {
    xgrid = Grid.xgrid;
    ygrid = Grid.ygrid;

    state = Tilestates.wait_for_tile; //start state
    // The first value is drawn before any tile exists, so the preview shows it from the start.
    upcoming_tile_value = tile_value();
    upcoming_tile.set_upcoming_tile(upcoming_tile_value);
  }
	
	// Update is called once per frame
  void Update () {
    if (!gameover) {
      // Recomputed every frame so the speed follows the score; pausing sets it to zero.
      tile_speed = !is_paused ? set_tile_speed() : 0f;

      switch (state) {
        case Tilestates.send_tile:
          //wait for state of tiles to change
          tiles_are_moving = check_tiles_are_moving();
          if (tiles_are_moving) {
            return;
          }

          // A pending match blocks spawning: the last spawned tile goes to the destroyer and
          // send_tile stays set, so spawning is retried next frame.
          if (destroyer.scan_all()) {
            destroyer.destroy(instantiated_tile.GetComponent<Tile>());
            return;
          }

          ////only instantiate tile, if column has space.
          StartCoroutine(instantiate_tile(upcoming_tile_value, .25f));

          // The coroutine already took the old value as its argument, so this draw becomes the
          // next preview.
          upcoming_tile_value = tile_value();
          state = Tilestates.wait_for_tile;
          break;
      }
    } else {
      if (!once) {
        after_gameover();
      }
      once = true;
    }
  }

  /// <summary>
  /// Draws the next value from score bands. In _2048 mode, below 500 gives 2 or 4 evenly; below
  /// 1500 gives 40% 2, 40% 4, 20% 8; below 3000 gives 20/40/30/10% for 2/4/8/16; beyond that
  /// 10/30/20/40%. Endurance picks from a window of weighted_values, where Random.Range excludes
  /// its upper bound: below 500, indices 0 to 2 give 2, 4 or 8. Any other mode gives -1.
  /// </summary>
  int tile_value() {
    if (game_mode.mode == Mode._2048) {
      float v = Random.value;

      if (score.get_score() < 500) {
        return v < .5f ? 2 : 4;
      }

      if (score.get_score() < 1500) {
        return v < .4f ? 2 : v < .8f ? 4 : 8;
      }

      if (score.get_score() < 3000) {
        return v < .2f ? 2 : v < .6f ? 4 : v < .9f ? 8 : 16;
      }
      return v < .1f ? 2 : v < .4f ? 4 : v < .6f ? 8 : 16;
    } else if (game_mode.mode == Mode.endurance) {
      int[] weighted_values = new int[] { 2, 4, 8, 2, 4, 16, 2, 8, 4, 32, 16 };
      if (score.get_score() < 500) {
        return weighted_values[Random.Range(0, 3)];
      }

      if (score.get_score() < 1500) {
        return weighted_values[Random.Range(2, 6)];
      }

      if (score.get_score() < 3000) {
        return weighted_values[Random.Range(4, 8)];
      }
      return weighted_values[Random.Range(7, 11)];
    }
    return -1;
  }

  /// <summary>
  /// Example: _4x3 on easy at score 0 gives columns 3, difficulty 1 and (3+1)/2 = 2. _8x7 on hard
  /// at 5000 gives 5 + 1 * (7 + 1.5) = 13.5, which is clamped to 8. Game_Stats receives the
  /// unclamped value.
  /// </summary>
  float set_tile_speed() {
    int columns = (int)game_mode.grid_size + 3;
    int difficulty = (int)game_mode.difficulty + 1;
    float speed = (columns + difficulty) / 2f + score.get_score() / 5000f * (columns + difficulty/2f);
    Game_Stats.tile_speed = speed;
    return Mathf.Clamp(speed, 2f, 8f);
  }

  /// <summary>
  /// The column is chosen at once, before the delay; if none is free, game over is set and no tile
  /// is spawned.
  /// </summary>
  IEnumerator instantiate_tile(int value, float delay) {
    int instantiated_column_index = instantiate_tile_column();

    if (instantiated_column_index <= -1) { //no space in this tile column
      gameover = true;
    } else {
      Vector3 pos = Grid.tile_positions[xgrid - 1, instantiated_column_index];

      yield return new WaitForSeconds(delay);

      instantiated_tile = Instantiate(tile, pos + tile_offset, Quaternion.identity) as Transform;
      instantiated_tile.localScale = Grid.get_gridsize(xgrid, ygrid);
      instantiated_tile.parent = transform;
      instantiated_tile.name = value.ToString();

      Tile t = instantiated_tile.GetComponent<Tile>();
      tiles.Add(t);
      t.setvalue(value);
      t.curr_yindex = instantiated_column_index;
      t.curr_xindex = xgrid - 1;

      ////set player touch index to the same
      tct.curr_tile = t;
    }
    // The coroutine runs synchronously up to its first yield. On game over this line therefore
    // shows the value before Update replaces it. After a spawn, Update has already drawn the next
    // value, and that value is shown.
    upcoming_tile.set_upcoming_tile(upcoming_tile_value);
  }

  /// <summary>
  /// Casts a ray down from 5 units above each top-row slot. A column is open when the first
  /// collider hit is not a tile, or is a tile below the top row, in which case that tile's own
  /// column index is added. An open column is then picked at random, and -1 means the top row is
  /// full.
  /// </summary>
  int instantiate_tile_column() {
    List<int> available_columns = new List<int>();

    for (int i = 0; i < ygrid; i++) {
      RaycastHit2D hit2d = Physics2D.Raycast((Vector2)Grid.tile_positions[xgrid - 1, i] + new Vector2(0, 5), -Vector2.up);
      //hit object
      if (hit2d.collider.tag == "tile") {
        //max or no tile availability
        GameObject hit_object = hit2d.collider.gameObject;
        int current_xindex = hit_object.GetComponent<Tile>().curr_xindex;
        if (current_xindex < xgrid - 1) {
          available_columns.Add(hit_object.GetComponent<Tile>().curr_yindex);
        }
      } else {
        available_columns.Add(i);
      }
    }
    if (available_columns.Count <= 0) {
      return -1;
    } else {
      return available_columns[Random.Range(0, available_columns.Count)];
    }
  }

  void after_gameover() {
    GameObject.Find("gameover menu").GetComponent<Gameover_Menu>().isgameover = true; //show gameover menu
  }


  public void show_tiles_debug(int[,] values) {
    for (int i = 0; i < values.GetLength(0); i++) {
      Debug.Log("*********** xgrid[" + i + "] **********");
      for (int j = 0; j < values.GetLength(1); j++) {
        Debug.Log("ygrid[" + j + "] : " + values[i,j]);
      }
    }
  }

  bool check_tiles_are_moving() {
    bool is_moving = false;
    foreach (Tile tile in tiles) {
      if (tile != null) {
        is_moving |= tile.ismoving;
        if (is_moving) { //break immediately
          break;
        }
      }
    }
    return is_moving;
  }
}
