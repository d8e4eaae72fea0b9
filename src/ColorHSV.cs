/*
 * Holds a colour as hue, saturation, value and alpha and converts between that and Unity's RGB
 * Color. Hue is in degrees from 0 up to 360. A value of -1 marks a grey or black colour whose
 * saturation is 0.
 */
using UnityEngine;

class ColorHSV
{
	private float h;
	private float s;
	private float v;
	private float a;
	public  ColorHSV( float h, float s, float v )
	{
		this.h = h;
		this.s = s;
		this.v = v;
		this.a = 1.0f;
	}

	public  ColorHSV( float h, float s, float v, float a )
	{
		this.h = h;
		this.s = s;
		this.v = v;
		this.a = a;
	}
	public ColorHSV( Color color )
	{
		float temp_min = Mathf.Min( Mathf.Min( color.r, color.g ), color.b );
		float temp_max = Mathf.Max( Mathf.Max( color.r, color.g ), color.b );
		float delta = temp_max - temp_min;
		v = temp_max;
		a = color.a;
		if ( !Mathf.Approximately( temp_max, 0.0f ) ) {
			s = delta / temp_max;
		} else {
			s = 0.0f;
			h = -1.0f;
			return;
		}
		if ( Mathf.Approximately( temp_min,temp_max ) ) {
			v = temp_max;
			s = 0.0f;
			h = -1.0f;
			return;
		}
		// The largest channel picks the 60-degree sector. For example, (1, 0.5, 0) gives h = 0.5,
		// which becomes 30 degrees, and pure blue gives 4, which becomes 240.
		if ( color.r == temp_max ) {
			h = ( color.g - color.b ) / delta;
		} else if ( color.g == temp_max ) {
			h = 2.0f + ( color.b - color.r ) / delta;
		} else {
			h = 4.0f + ( color.r - color.g ) / delta;
		}
		h *= 60.0f;
		if ( h < 0.0f ) {
			h += 360.0f;
		}
	}
	public Color ToColor() //HSVからRGBに変換
	{
		//補正しない
		if ( s == 0.0f ) {
			return new Color( v, v, v, a );
		}
		
		//計算
		float pH = h / 60.0f;
		// i is the sector and f is the position inside it. A hue of 90 gives pH 1.5, i 1 and f
		// 0.5, so red is v(1 - 0.5s) and green is v.
		int i = (int)Mathf.Floor( pH );
		float f = pH - i;
		float r = v;
		float p = r * ( 1.0f - s );
		float q = r * ( 1.0f - s * f );
		float t = r * ( 1.0f - s * ( 1.0f - f ) );
		
		//変換
		Color result = new Color( 0.0f, 0.0f, 0.0f, a );
		switch ( i ) {
		case 0:
			result.r = r; result.g = t; result.b = p;
			break;
		case 1:
			result.r = q; result.g = r; result.b = p;
			break;
		case 2:
			result.r = p; result.g = r; result.b = t;
			break;
		case 3:
			result.r = p; result.g = q; result.b = r;
			break;
		case 4:
			result.r = t; result.g = p; result.b = r;
			break;
		// Covers sector 5, the hues from 300 up to 360.
		default:
			result.r = r; result.g = p; result.b = q;
			break;
		}
		return result;
	}
	public static Color GetRandomColor( float h, float s, float v )
	{
		ColorHSV color = new ColorHSV( h, s, v );
		return color.ToColor();
	}
}
