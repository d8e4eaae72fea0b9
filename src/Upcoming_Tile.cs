/*
 * Preview of the next tile value: shows its number, plays the upcoming tile animation and fades
 * the background from its current colour to that value's colour.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Upcoming_Tile : MonoBehaviour {
  Tile_Instantiator ti;
  Image   image;
  Text    text;

  int old_value;
  private void Awake() {
    ti = GameObject.FindGameObjectWithTag("tile inst").GetComponent<Tile_Instantiator>();
    image = gameObject.GetComponent<Image>();
    text = transform.FindChild("number").GetComponent<Text>();
  }

  public void set_upcoming_tile(int value) {
    StartCoroutine(color_lerp(image.color, ti.tile_color[(int)Mathf.Log(value, 2f) - 1]));
    text.text = value.ToString();

    GetComponent<Animation>().Play("upcoming tile");
  }

  /// <summary>
  /// t rises by twice the frame time, so the fade lasts about half a second; Lerp clamps t, so the
  /// final step lands on the target colour.
  /// </summary>
  IEnumerator color_lerp(Color from, Color to) {
    float t = 0f;
    while (t <= 1f) {
      t += Time.deltaTime * 2f;
      image.color = Color.Lerp(from, to, t);
      yield return null;
    }
  }
}
