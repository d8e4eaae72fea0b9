using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The program's start: does what the Unity player does, reading one command a line.
/// </summary>
public static class Host {
	public static void Main(string[] args){
		PlayerPrefs.load(args.Length > 0 ? args[0] : "playerprefs.txt");
		start();
		string line;
		while (!Engine.has_quit && (line = Console.ReadLine()) != null) command(line);
		if (!Engine.has_quit) Application.Quit();
	}

	public static void start(){
		Scenes.register();
		Application.LoadLevel(0);
		Engine.step();
	}

	public static void command(string line){
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0]) {
		case "wait":
			Engine.run(number(words[1]));
			break;
		case "key":
			Input.escape = words[1] == "escape";
			Engine.step();
			break;
		case "tap":
			touch(number(words[1]), number(words[2]), TouchPhase.Began);
			break;
		case "swipe":
			touch(number(words[1]), number(words[2]), TouchPhase.Began);
			touch(number(words[1]), number(words[3]), TouchPhase.Moved);
			break;
		case "press":
			press(words[1], words.Length > 2 ? words[2] : null);
			Engine.step();
			break;
		case "toggle":
			Toggle toggle = GameObject.Find(string.Join(" ", words, 1, words.Length - 1)).GetComponent<Toggle>();
			toggle.isOn = !toggle.isOn;
			Engine.step();
			break;
		case "pause":
		case "resume":
			Engine.application_pause(words[0] == "pause");
			break;
		case "show":
			Console.Write(show());
			break;
		case "kill":
			Environment.Exit(0);
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	static float number(string word){
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A touch at viewport point x, y for one frame.
	/// </summary>
	static void touch(float x, float y, TouchPhase phase){
		Input.touches = new Touch[] { new Touch { position = new Vector2(x * Screen.width, y * Screen.height), phase = phase } };
		Engine.step();
	}

	/// <summary>
	/// What a UI button does: TYPE.METHOD on the first active component of that type, with an int
	/// or string argument if given.
	/// </summary>
	static void press(string target, string argument){
		int dot = target.IndexOf('.');
		Type type = typeof(Tile).Assembly.GetType(target.Substring(0, dot));
		foreach (GameObject go in Engine.objects.ToArray()) {
			Component component = go.GetComponent(type);
			if (component == null || !go.activeInHierarchy) continue;
			MethodInfo method = type.GetMethod(target.Substring(dot + 1));
			int value;
			object[] args = argument == null ? null : int.TryParse(argument, out value) ? new object[] { value } : new object[] { argument };
			method.Invoke(component, args);
			return;
		}
		Console.WriteLine("no active " + target);
	}

	/// <summary>
	/// The active objects as an indented tree (texts, toggles, the drawer open or closed, a playing
	/// clip and its volume) and, in the game scene, the board, top row first.
	/// </summary>
	public static string show(){
		StringBuilder text = new StringBuilder();
		foreach (GameObject go in Engine.objects) {
			if (go.transform.parent == null) tree(go.transform, "", text);
		}
		if (Application.loadedLevel == 2) text.Append(board());
		return text.ToString();
	}

	static void tree(Transform t, string indent, StringBuilder text){
		if (!t.gameObject.activeSelf) return;
		text.Append(indent + t.name);
		Text label = t.GetComponent<Text>();
		if (label != null) text.Append(": \"" + label.text + "\"");
		Toggle toggle = t.GetComponent<Toggle>();
		if (toggle != null) text.Append(toggle.isOn ? " [on]" : " [off]");
		NavDrawerConfig drawer = t.GetComponent<NavDrawerConfig>();
		if (drawer != null) text.Append(drawer.is_open ? " [open]" : " [closed]");
		AudioSource audio = t.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying && audio.clip != null) text.Append(FormattableString.Invariant($" [playing {audio.clip.name}, volume {audio.volume:0.##}]"));
		text.AppendLine();
		for (int i = 0; i < t.childCount; i++) tree(t.GetChild(i), indent + "  ", text);
	}

	/// <summary>
	/// One tile value or "." a cell, top row first.
	/// </summary>
	public static string board(){
		string[,] cells = new string[Grid.xgrid, Grid.ygrid];
		foreach (GameObject go in Engine.objects) {
			Tile tile = go.GetComponent<Tile>();
			if (tile == null || !go.GetComponent<Collider2D>().enabled) continue;
			if (tile.curr_xindex >= 0 && tile.curr_xindex < Grid.xgrid && tile.curr_yindex >= 0 && tile.curr_yindex < Grid.ygrid) {
				cells[tile.curr_xindex, tile.curr_yindex] = tile.value.ToString();
			}
		}
		StringBuilder text = new StringBuilder();
		for (int row = Grid.xgrid - 1; row >= 0; row--) {
			for (int column = 0; column < Grid.ygrid; column++) text.Append((cells[row, column] ?? ".").PadLeft(5));
			text.AppendLine();
		}
		return text.ToString();
	}
}
