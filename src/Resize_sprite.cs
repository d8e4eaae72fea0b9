/*
 * Stretches this object's sprite to fill the view of an orthographic camera, scaled by a
 * multiplier on each axis. It then places the object at a viewport position on that camera, once,
 * at Start.
 */
using UnityEngine;

public class Resize_sprite : MonoBehaviour 
{
	/*****************************************************************/
	#region VARIABLES
	
	public Camera w_r_t_camera ;
	/// <summary>
	/// x and y are viewport coordinates, 0 to 1 across the camera view; z is not used.
	/// </summary>
	public Vector3 position ;
	
	public float width_multiplier = 1f ;
	public float height_multiplier = 1f ;
	
	#endregion
	/*****************************************************************/
	#region FUNCTION DEFINITIONS
	
	//------------------------------------------------
	// BUILTIN METHODS
	//------------------------------------------------
	private void Start() 
	{
		Resize();
		setposition();
	}
	//------------------------------------------------
	// UNIQUE FUNCTIONS
	//------------------------------------------------
	private void Resize()
	{
		SpriteRenderer mysprite = GetComponent<SpriteRenderer>();
		// Without a SpriteRenderer no scaling happens, but Start still moves the object.
		if (mysprite == null) {return;}

		transform.localScale = new Vector3 (1, 1, 1);
		float sprite_width = mysprite.sprite.bounds.size.x;
		float sprite_height = mysprite.sprite.bounds.size.y;

		float camera_height = w_r_t_camera.orthographicSize * 2;
		// Example: orthographicSize 5 gives a height of 10. On a 1080×1920 screen the width is 10
		// × 1080 / 1920 = 5.625, so a sprite 2.5 units wide gets an x scale of 2.25.
		float camera_width = camera_height * Screen.width / Screen.height;

		transform.localScale = new Vector3 (camera_width / sprite_width * width_multiplier, camera_height / sprite_height * height_multiplier, 1) ;
	}

	private void setposition()
	{
		// Keeps the object's current depth from the camera so only x and y change; a position of
		// (0.5, 0.5) puts it at the centre of the view.
		transform.position = w_r_t_camera.ViewportToWorldPoint (new Vector3 (position.x, position.y,
		                                                                    w_r_t_camera.WorldToViewportPoint(transform.position).z)) ;
	}

	#endregion
	/*****************************************************************/
}
