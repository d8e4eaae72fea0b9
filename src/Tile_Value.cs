/*
 * Shows a tile's number: set_value maps a power of two to index log2(value) - 1, so 2 gives 0 and
 * 32 gives 4. That index picks both the parent's colour from Tile_Instantiator and this sprite.
 */
using UnityEngine;

public class Tile_Value : MonoBehaviour {
  public Sprite[] values;

  private SpriteRenderer tile_sprite;
  private Tile_Instantiator ti;

  private void Awake() {
    tile_sprite = transform.parent.GetComponent<SpriteRenderer>();
    ti = GameObject.FindGameObjectWithTag("tile inst").GetComponent<Tile_Instantiator>();
  }


  public void set_value(int value) {
    int index = (int)Mathf.Log(value, 2) - 1;
    tile_sprite.color = ti.tile_color[index];

    SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
    renderer.sprite = values[index];
  }
}
