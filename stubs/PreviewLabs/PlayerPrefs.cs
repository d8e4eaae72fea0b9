// Stand-in for the PreviewLabs PlayerPrefs plugin: handed on to the engine's PlayerPrefs, bools
// as 1 or 0; Flush saves.
namespace PreviewLabs
{
	public static class PlayerPrefs {
		public static void SetBool(string key, bool value){ UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0); }
		public static bool GetBool(string key, bool default_value){ return UnityEngine.PlayerPrefs.GetInt(key, default_value ? 1 : 0) == 1; }
		public static void SetInt(string key, int value){ UnityEngine.PlayerPrefs.SetInt(key, value); }
		public static int GetInt(string key){ return UnityEngine.PlayerPrefs.GetInt(key, 0); }
		public static void Flush(){ UnityEngine.PlayerPrefs.Save(); }
	}
}
