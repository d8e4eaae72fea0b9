/*
 * Steers the tile in `curr_tile` while it falls. Each frame it saves the previous column, reads
 * the touch to choose a column, and blocks moves past neighbouring tiles with sideways raycasts.
 * It then writes the column to the tile and moves the grid highlight. The screen is split into
 * `ygrid` equal vertical strips in viewport x. A fast downward swipe sets the tile's speed boost.
 */
using UnityEngine;

public class Tile_Controller_Touch : MonoBehaviour {
	public int touch_current_column;
	int xgrid,ygrid;
	public Tile curr_tile;
	Grid _grid;

	float lerptimer;

	//Touch stuff
	public Vector2 first_touch_pos;
	public float first_touch_time;
	public float swipe_distance;
	public float swipe_time;

	int old_column;
	bool playonce;
	void Awake(){
		_grid = GameObject.FindGameObjectWithTag("grid").GetComponent<Grid>();
	}
	// Use this for initialization
	void Start () {
		xgrid = Grid.xgrid;
		ygrid = Grid.ygrid;
	}
	
	// Update is called once per frame
	void Update () {
		if(curr_tile!=null){
			// Saved before the column is updated so `play_grid_anim` can detect a change this
			// frame.
			old_column = touch_current_column;
			get_touch_column();
			set_tile_column();
			play_grid_anim(touch_current_column);

		}
	}
	void set_tile_column(){
		if(Input.touchCount>0 || Input.GetMouseButtonDown(0)){

			if(!curr_tile.stop_moving_sidewise){
				Vector3 ray = new Vector3(curr_tile.transform.position.x, Grid.tile_positions[curr_tile.curr_xindex,0].y);

				RaycastHit2D lefthit = Physics2D.Raycast(ray, -Vector2.right);
				RaycastHit2D righthit = Physics2D.Raycast(ray, Vector2.right);

				//Left raycast
				if(lefthit.collider.tag == "tile"){
					int neighbour_column  = lefthit.collider.GetComponent<Tile>().curr_yindex;
					if(touch_current_column <= neighbour_column){
						touch_current_column = neighbour_column+1;
					}
				}

				//Right raycast
				if(righthit.collider.tag == "tile"){
					int neighbour_column  = righthit.collider.GetComponent<Tile>().curr_yindex;
					if(touch_current_column >= neighbour_column){
						touch_current_column = neighbour_column-1;
					}
				}
				
				touch_current_column = Mathf.Clamp(touch_current_column, 0, ygrid-1);				
				curr_tile.curr_yindex = touch_current_column;
			}
		}
	}	
	void get_touch_column(){

		if(Input.touchCount>0){
			Touch touch = Input.touches[0];
			Vector2 viewportpoint = Camera.main.ScreenToViewportPoint(touch.position);
			switch (touch.phase) {				
			case TouchPhase.Began:
				first_touch_pos = viewportpoint;
				first_touch_time = Time.time;

				for(int i = 0;i<ygrid;i++){
					float xl,xr;
					// With `ygrid` 4, strip 1 spans x 0.25 to 0.5. A touch exactly on a boundary
					// matches no strip and keeps the previous column.
					xl = (float)i/ygrid;
					xr = (float)(i+1)/ygrid;

					if(first_touch_pos.x > xl && first_touch_pos.x < xr && first_touch_pos.y <1f){
						touch_current_column = i;
					}
				}

				break;			
			case TouchPhase.Moved:
				// The swipe must go down more than `swipe_distance` in viewport units within
				// `swipe_time` seconds of touch start.
				if(first_touch_pos.y - viewportpoint.y > swipe_distance && Time.time - first_touch_time <swipe_time && curr_tile.curr_xindex <xgrid){
					curr_tile.speed_boost = 10f;						
				}				
				break;
			}
		}else{
			// Without a touch, the column follows the tile, so the next touch starts from where
			// the tile is.
			touch_current_column = curr_tile.curr_yindex;
		}
	}
	/// <summary>
	/// Mouse version of the column pick: the left click chooses the strip and holding the right
	/// button boosts speed.
	/// </summary>
	void get_mouse_column(){
		if(Input.GetMouseButtonDown(0)){
			Vector2 viewportpoint = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			for(int i = 0;i<ygrid;i++){
				float xl,xr;
				xl = (float)i/ygrid;
				xr = (float)(i+1)/ygrid;
				
				if(viewportpoint.x > xl && viewportpoint.x < xr && viewportpoint.y <1f){
					touch_current_column = i;
				}
			}

		}else{
			touch_current_column = curr_tile.curr_yindex;
		}

		if(Input.GetMouseButton(1)){
			curr_tile.speed_boost = 10f;
		}


	}
	/// <summary>
	/// On a column change it shrinks the old column and enlarges the new one. Because `playonce`
	/// starts false, the first column is enlarged on the first call.
	/// </summary>
	void play_grid_anim(int column){
		if(old_column != column){
			_grid.grow(old_column,-1f);
			playonce=false;
		}
		if(!playonce){
			old_column = column;
			_grid.grow(column,1f);
			playonce = true;
		}
	}

}
