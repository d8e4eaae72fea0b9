/*
 * Checks the HSV colour helper: a colour converted to HSV and back, or built from hue, saturation
 * and value, must print the same as the expected RGB colour.
 */
using UnityEngine;
using Xunit;

public class ColorTests {
	[Fact]
	public void rgb_goes_to_hsv_and_back_and_grey_has_no_hue(){
		Color orange = new ColorHSV(new Color(1f, 0.5f, 0f)).ToColor();
		Assert.Equal(new Color(1f, 0.5f, 0f).ToString(), orange.ToString());
		// Blue above green gives a negative angle, stored as 330.
		Assert.Equal(new Color(1f, 0f, 0.5f).ToString(), ColorHSV.GetRandomColor(330f, 1f, 1f).ToString());
		// Grey and black have no defined hue, yet each must still come back unchanged from the
		// round trip.
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f).ToString(), new ColorHSV(new Color(0.4f, 0.4f, 0.4f)).ToColor().ToString());
		Assert.Equal(Color.black.ToString(), new ColorHSV(Color.black).ToColor().ToString());
	}
}
