/*
 * Drives one falling tile on a grid where `curr_xindex` is the row (0 is the bottom) and
 * `curr_yindex` is the column. After the fly-in animation, each Update adds `deltaTime * speed` to
 * `move_delta_timer` and lerps y between the rows `prev_xindex` and `curr_xindex`. Each time the
 * timer passes 1 the tile steps down one row. `Tile_Controller_Touch` writes the column while the
 * tile falls, and FixedUpdate slides x toward it. A tile that lands asks `Tile_Destroyer` whether
 * its row is full. If the row is not full, it tells `Tile_Instantiator` to send the next tile.
 * Same-value tiles in one column merge through the trigger handler.
 */
using UnityEngine;

public class Tile : MonoBehaviour {
	Tile_Instantiator ti;
	Tile_Controller_Touch tct;
	Tile_Destroyer td;
	

	public float        tile_speed;
	float               move_delta_timer;

	enum Tile_mode {moving, stop, standby, scaning, equal_match};
	Vector3 tile_offset = new Vector3(0f,-0.1f,-1f);
	public Tile_Value tile_value;

	public Vector3      tile_init_position;
	public GameObject   number_gameobject;

	public int          value;
	public int          curr_xindex;
	public int          curr_yindex;
	int prev_xindex;
	bool playonce = true;
	bool wait_for_update;

	public bool         stop_moving_sidewise;
	public float        speed_boost;

	/// <summary>
	/// Starts as `moving` (falling under player control). It becomes `stop` on the floor or
	/// `standby` on another tile. `standby` turns into `scaning`, which keeps the tile sliding down
	/// into gaps. `equal_match` is set when the tile below has the same value.
	/// </summary>
	Tile_mode modes;

	public bool ismoving;

	Score score;

	Audio_Manager audio_manager;
	bool play_sound_once;
	void Awake(){
		ti = GameObject.FindGameObjectWithTag("tile inst").GetComponent<Tile_Instantiator>();
		tct = ti.gameObject.GetComponent<Tile_Controller_Touch>();
		td = GameObject.FindGameObjectWithTag("destroyer").GetComponent<Tile_Destroyer>();
		score = GameObject.FindGameObjectWithTag("score").GetComponent<Score>();
		audio_manager = GameObject.FindGameObjectWithTag("audio manager").GetComponent<Audio_Manager>();
	}
	// Use this for initialization
	void Start () {
		audio_manager.play_tile_inst_sound();
		GetComponent<Animation>()["tile fly in"].speed = 1f;
		GetComponent<Animation>().Play("tile fly in");
		// Update and FixedUpdate do nothing until this fires, so the tile neither falls nor slides
		// during its fly-in.
		Invoke("start_update",GetComponent<Animation>()["tile fly in"].length);
		modes = Tile_mode.moving;

		tile_init_position = transform.position;
		// Makes the first lerp start from the spawn row, not from row 0.
		prev_xindex = curr_xindex;
	}
	public void setvalue(int number){

		value = number;
		// The object name is the value as text. Merge and landing checks compare names, so two
		// tiles match exactly when their values are equal.
		name = number.ToString();
		tile_value.set_value(value);

		Game_Stats.set_largest_tile(number);
	}
	void start_update(){
		wait_for_update = true;
	}

	// Update is called once per frame
	void Update () {
		
		ismoving = !GetComponent<Rigidbody2D>().IsSleeping();

		if(wait_for_update){
			if(modes == Tile_mode.moving) {
				ti.tiles_are_moving = true;
				tile_speed = ti.tile_speed+speed_boost;
				// A timer of 1 equals one row. At speed 2 a row takes 0.5 s. A swipe boost of 10
				// raises this to 12, about 0.083 s per row.
				move_delta_timer+=Time.deltaTime*tile_speed;
				move_index_down();

				if(speed_boost>0 && !play_sound_once){
					audio_manager.play_tile_fast_sound();
					play_sound_once=true;
				}
			}
			// Placed before the scanning check, so a tile that just landed on another tile begins
			// scanning in the same frame.
			if(modes == Tile_mode.standby){
				modes = Tile_mode.scaning;
			}

			if(modes == Tile_mode.scaning || modes == Tile_mode.equal_match){ //Check for similar value tile
				tile_speed = ti.tile_speed;
				move_delta_timer+=Time.deltaTime*tile_speed;
				scan_and_move();
			}

			//Move object
			float lerpposition = Mathf.Lerp(Grid.tile_positions[Mathf.Clamp(prev_xindex,0,10),0].y,Grid.tile_positions[Mathf.Clamp(curr_xindex,0,10),0].y,move_delta_timer);
			transform.position = new Vector3(transform.position.x,lerpposition, tile_init_position.z)+tile_offset;

			play_anim();
		}

		
	}
	/// <summary>
	/// Enlarges the tile while its column matches the highlighted touch column and plays the grow
	/// clip backwards once it leaves. `playonce` records the enlarged state so each direction plays
	/// once. Nothing plays while the flip animation runs.
	/// </summary>
	void play_anim(){
		if(!GetComponent<Animation>().IsPlaying("tile flip")){
			if(curr_yindex == tct.touch_current_column && !playonce){
				
				GetComponent<Animation>()["tile grow"].speed = 1f;
				if(GetComponent<Animation>().IsPlaying("tile fly in")){
					Invoke("delay_anim",GetComponent<Animation>()["tile fly in"].length);
				}else{
					GetComponent<Animation>().Play("tile grow");				
				}

				playonce = true;
			}

			if(curr_yindex != tct.touch_current_column && playonce){
				
				GetComponent<Animation>()["tile grow"].speed = -1f;
				GetComponent<Animation>().Play("tile grow");
				
				playonce = false;
			}
		}
		
	}
	void delay_anim(){
		GetComponent<Animation>().Play("tile grow");
	}
	void FixedUpdate(){

		// Horizontal sliding pauses while a row is being cleared or merged.
		if(wait_for_update && !td.isdestroying){
			MoveTowardsTarget();
		}
	}
	void OnTriggerEnter2D(Collider2D hit){
		if(hit.gameObject.tag == "tile"){

			// On a same-value tile in the same column, this tile scores the old value and doubles
			// itself. It also locks its column and fades the other tile, disabling the other
			// tile's collider so the overlap cannot trigger twice. Any other tile contact pushes
			// this tile back up one row and cancels its boost.
			if(modes == Tile_mode.moving || modes == Tile_mode.equal_match){ //check for same value

				if(hit.name == this.gameObject.name && hit.GetComponent<Tile>().curr_yindex == curr_yindex){
					audio_manager.play_tile_destroy_sound();
					score.add_score(value);
					setvalue(value*2);

					stop_moving_sidewise = true;
					hit.GetComponent<Animation>().Play("tile fade out");
					hit.GetComponent<Collider2D>().enabled = false;
					// The delay shrinks with speed. A 0.5 s fade at speed 2 destroys the other
					// tile after 0.25 s.
					Destroy(hit.gameObject, hit.GetComponent<Animation>()["tile fade out"].length/tile_speed);
					if(modes == Tile_mode.equal_match){
						modes = Tile_mode.scaning;

					}
				}else{
					curr_xindex++;
					speed_boost = 0f;
					stop_moving_sidewise = true;

				}

			}

		}
	}
	/// <summary>
	/// Runs once per row step. A ray cast straight down finds what is under the tile. At row 0 over
	/// the boundary, or directly above a tile of a different value, the tile lands. A same-valued
	/// tile below is not treated as ground, so the tile keeps falling into it and the trigger
	/// merges them.
	/// </summary>
	void move_index_down(){
		if(move_delta_timer >1f){
			move_delta_timer = 0f;
			RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.up);

			prev_xindex = curr_xindex;

			if(hit.collider.tag == "boundary" && curr_xindex ==0){
				speed_boost = 0f;
				stop_moving_sidewise = true;
				// When the row is full, destruction starts here and the instantiator state is left
				// untouched. Otherwise the tile flips and signals for the next tile.
				if(td.scan(this)){
					if(!td.isdestroying){
						td.destroy(this);
					}
					
					
				}else{
					GetComponent<Animation>().Play("tile flip");
					audio_manager.play_tile_stop_sound();
					modes = Tile_mode.stop;

					ti.state = Tile_Instantiator.Tilestates.send_tile;
				}
				return;
			}
			if(hit.collider.tag == "tile"){
				GameObject tile_below = hit.collider.gameObject;
				if(hit.collider.name != this.gameObject.name && curr_xindex == tile_below.GetComponent<Tile>().curr_xindex+1){
					speed_boost = 0f;
					stop_moving_sidewise = true;
					if(td.scan(this)){
						if(!td.isdestroying){
							td.destroy(this);
						}
						
					}else{
						GetComponent<Animation>().Play("tile flip");
						audio_manager.play_tile_stop_sound();
						// `standby` (not `stop`) lets a tile resting on another tile keep checking
						// whether the space below it frees up.
						modes = Tile_mode.standby;
						
						ti.state = Tile_Instantiator.Tilestates.send_tile;
					}
					return;
				}
			}
			// Nothing stopped the tile, so it targets the next row down.
			curr_xindex--;
		}
	}
	/// <summary>
	/// Moves a landed tile down one row per step while the space below is free. A different-valued
	/// tile directly below holds it in place, but a gap (for example after a cleared row) lets it
	/// fall. A same-valued tile below sets `equal_match` and descends so the trigger merges them.
	/// Over the boundary it falls to row 0 and then stops.
	/// </summary>
	void scan_and_move(){
		if(move_delta_timer >=1f){
			move_delta_timer = 0f;
			tile_speed = ti.tile_speed;

			RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.up);
			prev_xindex = curr_xindex;

			if(hit.collider.tag == "tile"){
				GameObject tile_below = hit.collider.gameObject;

				if(hit.collider.name != this.gameObject.name){
					if(tile_below.GetComponent<Tile>().curr_xindex != curr_xindex -1){ //so no skipping of indexes
						curr_xindex--;
					}
				}
				if(hit.collider.name == this.gameObject.name){ //check for the tile is the same value
					modes = Tile_mode.equal_match;
					curr_xindex--;
				}
			}
			if(hit.collider.tag == "boundary"){
				if(curr_xindex > 0){
					curr_xindex--;
				}else{
					modes = Tile_mode.stop;
				}

			}
		}
	}
	void MoveTowardsTarget(){
		float speed = 30f;
		// Only x changes. The target is the x of the chosen column.
		Vector3 target = new Vector3(Grid.tile_positions[0,curr_yindex].x,transform.position.y,transform.position.z);
		Vector3 dir = target-transform.position;

		if(dir.normalized == Vector3.zero){
			transform.position = target;
			return;
		}		
		// The step is proportional to the remaining distance, so the tile eases in. At distance 1
		// and a 0.02 s step it moves 0.6.
		transform.Translate( dir * speed * Time.deltaTime , Space.World);
	}
}
