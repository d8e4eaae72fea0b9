// Stand-in for the MaterialUI plugin: the settings drawer keeps whether it is open, and a toast
// prints its text.
using System;
using UnityEngine;

namespace MaterialUI
{
	public class NavDrawerConfig : MonoBehaviour {
		public bool is_open;
		public void Open(){ is_open = true; }
		public void Close(){ is_open = false; }
	}

	public static class ToastControl {
		public static void InitToastSystem(Canvas canvas){}
		public static void MakeToast(string text, float duration, Color panel_color, Color text_color, int font_size){
			Console.WriteLine("[toast] " + text);
		}
	}
}
