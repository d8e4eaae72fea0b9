/*
 * `scan` casts one ray across the landing tile's row and stores the hits in `hits`. `destroy`
 * reuses those stored hits, so it must follow a `scan` of the same row. Endurance mode clears the
 * row at once. 2048 mode runs a coroutine that slides the other tiles into the tile in the landing
 * column. `isdestroying` tells tiles to pause sideways movement and not start another destroy.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Finds full rows of one value and then clears them (endurance) or merges them into a single tile
/// (2048).
/// </summary>
public class Tile_Destroyer : MonoBehaviour {	
	/// <summary>
	/// Endurance mode sets and clears this within one call, so it stays true across frames only
	/// during the 2048 merge coroutine.
	/// </summary>
	[HideInInspector]
	public bool isdestroying;
	int ygrid;
	int xgrid;
	Mode mode;
	Score score;
	RaycastHit2D[] hits;
	Audio_Manager audio_manager;
	void Awake(){
		mode = GameObject.FindGameObjectWithTag("game mode").GetComponent<Game_Mode>().mode;
		score = GameObject.FindGameObjectWithTag("score").GetComponent<Score>();
		audio_manager = GameObject.FindGameObjectWithTag("audio manager").GetComponent<Audio_Manager>();
	}
	void Start () {
		ygrid = Grid.ygrid;
		xgrid = Grid.xgrid;
	}	
	public bool scan(Tile curr_tile){
		int count = 0;
		if(curr_tile){
			float _yposition = Grid.tile_positions[curr_tile.curr_xindex,0].y;
			Vector3 from = new Vector3(-10f, _yposition);
			hits = Physics2D.RaycastAll(from, Vector2.right);
			int i = 0;
			int result = 0;
			bool start = false;
			// Counts the run of equal values from the first tile hit, and a differing value ends
			// it. Non-tile hits are skipped. With `ygrid` 4, values 8,8,8,8 give 4 (full), while
			// 8,8,4,8 stops at 2.
			while(i<hits.Length){
				RaycastHit2D hit = hits[i];
				if(hit.collider.tag =="tile"){
					if(!start){
						start = true;
						result = hit.collider.GetComponent<Tile>().value;					
					}else{
						if(hit.collider.GetComponent<Tile>().value != result){
							break;
						}
					}
					count++;
				}
				i++;
			}
		}
		if(count == ygrid){
			return true;	
		}
		
		return false;
		
	}
	public bool scan_all(){
		for(int j = 0;j<xgrid;j++){
			// Row centres in viewport units. With `xgrid` 8, row 0 is at 0.0625 and row 1 at
			// 0.1875. It returns on the first full row.
			float _xp = (1f/(xgrid*2))+((float)j/xgrid);
			Vector3 from = Camera.main.ViewportToWorldPoint(new Vector3(-10f, _xp));
			hits = Physics2D.RaycastAll(from, Vector2.right);
			int i = 0;
			int result = 0;
			int count = 0;
			bool start = false;
			while(i<hits.Length){
				RaycastHit2D hit = hits[i];
				if(hit.collider.tag =="tile"){
					if(!start){
						start = true;
						result = hit.collider.GetComponent<Tile>().value;					
					}else{
						if(hit.collider.GetComponent<Tile>().value != result){
							break;
						}
					}
					count++;
				}
				i++;
			}
			if(count == ygrid){
				return true;	
			}
		}		
		return false;
	}
	public void destroy(Tile curr_tile){

		if(mode == Mode.endurance){
			audio_manager.play_row_destroy_sound();
			destroy_row();
		}
		if(mode == Mode._2048){
			// Filled in hit order along the ray. Colliders are disabled so the merging tiles fire
			// no triggers while they move.
			Transform[] sel_tiles = new Transform[ygrid];
			int x = 0;
			for(int i =0;i<hits.Length;i++){ 
				if(hits[i].collider.tag =="tile"){
					sel_tiles[x] = hits[i].collider.transform;
					sel_tiles[x].GetComponent<Collider2D>().enabled = false;
					x++;
				}
			}
			audio_manager.play_row_destroy_sound();
			StartCoroutine(destroy_and_moveto(sel_tiles, curr_tile));
		}
	}

	void destroy_row(){
		isdestroying = true;
		for(int i =0;i<hits.Length;i++){ 
			if(hits[i].collider.tag =="tile"){
				hits[i].transform.GetComponent<Collider2D>().enabled = false;
				score.add_score(hits[i].collider.GetComponent<Tile>().value);
				hits[i].collider.GetComponent<Animation>()["tile destroy"].wrapMode = WrapMode.ClampForever; 
				hits[i].collider.GetComponent<Animation>().Play("tile destroy");
				// ClampForever holds the final frame. The sprite is hidden when the animation
				// ends, and the object is destroyed after 4 s.
				StartCoroutine(disable_tile_sprite(hits[i].transform.FindChild("sprite").gameObject, hits[i].collider.GetComponent<Animation>()["tile destroy"].length));
				Destroy(hits[i].collider.gameObject, 4f);
			}
		}
		Game_Stats.no_of_rows_deleted+=1;
		isdestroying = false;
	}
	IEnumerator disable_tile_sprite(GameObject sprite, float time){
		yield return new WaitForSeconds(time);
		sprite.SetActive(false);
	}

	IEnumerator destroy_and_moveto(Transform[] selected_tiles, Tile curr_tile){

		isdestroying = true;

		int sel_tile = curr_tile.curr_yindex;

		// The landing tile's column picks which tile in the row survives.
		Transform target = selected_tiles[sel_tile];

		target.GetComponent<Collider2D>().enabled = true;
		Tile tile = target.GetComponent<Tile>();
		tile.setvalue(tile.value*2);

		float t = 0;
		// Over 0.2 s each other tile lerps, with a growing t, toward the target shifted 1 along z,
		// so it passes behind the target.
		while(t<0.2f){
			t+=Time.deltaTime;
			for(int i = 0 ;i< selected_tiles.Length;i++){
				if(i!=sel_tile){
					selected_tiles[i].position = Vector3.Lerp(selected_tiles[i].position,target.position+new Vector3(0f,0f,1f),t);
				}
			}
			yield return null;
		}

		for(int i = 0 ;i< selected_tiles.Length;i++){
			if(i!=sel_tile){
				// Each absorbed tile adds its own value to the score before it is destroyed.
				score.add_score(selected_tiles[i].GetComponent<Tile>().value);
				Destroy(selected_tiles[i].gameObject);
			}
		}
		Game_Stats.no_of_rows_merged +=1;
		isdestroying = false;
	}
}
