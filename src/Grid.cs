using UnityEngine;
using System.Collections;

/// <summary>
/// The board. xgrid is the number of rows, ygrid of columns; tile_positions[row, column] are the
/// cell centres filling the camera's view, row 0 at the bottom. It sends the first tile.
/// </summary>
public class Grid : MonoBehaviour {
	public static int xgrid;
	public static int ygrid;
	public static Vector3[,] tile_positions;

	public Transform column;
	Transform[] columns;

	void Awake(){
		Grid_size grid_size = GameObject.FindGameObjectWithTag("game mode").GetComponent<Game_Mode>().grid_size;
		// _4x3 is 4 rows and 3 columns.
		xgrid = (int)grid_size + 4;
		ygrid = (int)grid_size + 3;

		// Rows go up to index 10 above the board, since Tile clamps its row to 0..10.
		tile_positions = new Vector3[11, ygrid];
		float depth = -Camera.main.transform.position.z;
		for(int i = 0;i<11;i++){
			for(int j = 0;j<ygrid;j++){
				tile_positions[i,j] = Camera.main.ViewportToWorldPoint(new Vector3((j+0.5f)/ygrid, (i+0.5f)/xgrid, depth));
			}
		}
		columns = new Transform[ygrid];
		for(int j = 0;j<ygrid;j++){
			columns[j] = Instantiate(column, new Vector3(tile_positions[0,j].x, 0f, 1f), Quaternion.identity) as Transform;
			columns[j].parent = transform;
		}
	}
	IEnumerator Start(){
		// One frame later, once every Start has run, the spawner is told to send the first tile. A
		// restored board sends it itself when its tiles land.
		yield return null;
		if(GameObject.FindGameObjectWithTag("tile") == null){
			GameObject.FindGameObjectWithTag("tile inst").GetComponent<Tile_Instantiator>().state = Tile_Instantiator.Tilestates.send_tile;
		}
	}
	/// <summary>
	/// A little smaller than a cell, so neighbouring tiles never touch.
	/// </summary>
	public static Vector3 get_gridsize(int xgrid, int ygrid){
		float cell_height = 2f*Camera.main.orthographicSize/xgrid;
		float cell_width = 2f*Camera.main.orthographicSize*Screen.width/Screen.height/ygrid;
		float size = Mathf.Min(cell_width, cell_height)*0.9f;
		return new Vector3(size, size, 1f);
	}
	/// <summary>
	/// Speed 1 grows the column's highlight, -1 shrinks it back.
	/// </summary>
	public void grow(int column, float speed){
		Animation anim = columns[column].GetComponent<Animation>();
		anim["column grow"].speed = speed;
		anim.Play("column grow");
	}
}
