// Stand-in for the Unity engine's UI (UnityEngine.UI): texts, images and toggles keep what the
// game sets; nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
		public void CrossFadeAlpha(float alpha, float duration, bool ignore_time_scale){}
	}

	/// <summary>
	/// onValueChanged, wired by the host, fires when isOn changes.
	/// </summary>
	public class Toggle : Behaviour {
		bool is_on = true;
		public Action<bool> onValueChanged;
		public bool isOn {
			get { return is_on; }
			set {
				if (is_on == value) return;
				is_on = value;
				if (onValueChanged != null) onValueChanged(value);
			}
		}
	}
}
