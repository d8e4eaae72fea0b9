using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The one running app the tests share: started once through the host, with PlayerPrefs in a
/// temporary file, and driven by the host's own commands.
/// </summary>
public static class App {
	static StringWriter output = new StringWriter();
	public static readonly string prefs_file = Path.Combine(Path.GetTempPath(), "tactile-tests-" + Environment.ProcessId + ".txt");

	static App(){
		Console.SetOut(output);
		PlayerPrefs.load(prefs_file);
		Host.start();
		Engine.run(4f);
	}

	/// <summary>
	/// Fresh prefs of a second launch with nothing saved.
	/// </summary>
	public static void reset(){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("launch_counter", 1);
		Engine.has_quit = false;
	}

	public static void load(int level){
		reset();
		load_saved(level);
	}

	/// <summary>
	/// The level loaded with the prefs as they are.
	/// </summary>
	public static void load_saved(int level){
		Application.LoadLevel(level);
		Engine.step();
	}

	/// <summary>
	/// The host's commands; returns what the app printed meanwhile.
	/// </summary>
	public static string run(params string[] commands){
		return printed(() => { foreach (string command in commands) Host.command(command); });
	}

	public static string printed(Action action){
		output.GetStringBuilder().Clear();
		action();
		return output.ToString();
	}

	public static T find<T>(string name) where T : class {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// The game scene for that mode, column count and difficulty, with the same random draws each
	/// time; given rows (bottom first, "."
	/// for an empty cell) it comes back as a saved game after a kill, with that score and a 2 falling.
	/// </summary>
	public static void game(int mode, int columns, int difficulty, int score = 0, params string[] rows){
		UnityEngine.Random.InitState(1);
		PlayerPrefs.SetInt("Game_Mode", mode);
		PlayerPrefs.SetInt("No_Of_Columns", columns);
		PlayerPrefs.SetInt("Difficulty", difficulty);
		for (int i = 0; i < rows.Length; i++) {
			string[] cells = rows[i].Split(' ');
			for (int j = 0; j < cells.Length; j++) PlayerPrefs.SetInt("Autosave_tilevalue[" + i + "][" + j + "]", cells[j] == "." ? 0 : int.Parse(cells[j]));
		}
		PlayerPrefs.SetInt("Autosave_currscore", score);
		PlayerPrefs.SetInt("Autosave_currtile", 2);
		PlayerPrefs.SetInt("Autosave_was_killed", rows.Length > 0 ? 1 : 0);
		PlayerPrefs.SetInt("Autosave_was_gameover", rows.Length > 0 ? 0 : 1);
		load_saved(2);
		Engine.step();
	}

	public static Tile_Instantiator spawner { get { return GameObject.FindGameObjectWithTag("tile inst").GetComponent<Tile_Instantiator>(); } }

	public static Tile falling { get { return spawner.GetComponent<Tile_Controller_Touch>().curr_tile; } }

	/// <summary>
	/// The value in that cell of the board as `show` prints it, 0 for an empty one.
	/// </summary>
	public static int cell(int row, int column){
		string[] lines = Host.board().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		string value = lines[Grid.xgrid - 1 - row].Split(' ', StringSplitOptions.RemoveEmptyEntries)[column];
		return value == "." ? 0 : int.Parse(value);
	}

	/// <summary>
	/// Runs until a new tile falls, at most ten seconds.
	/// </summary>
	public static Tile next_tile(){
		Tile previous = falling;
		for (int i = 0; i < 500 && (falling == null || falling == previous); i++) Engine.step();
		return falling;
	}

	public static void tap_column(int column){
		run(FormattableString.Invariant($"tap {(column + 0.5f) / Grid.ygrid} 0.5"));
	}

	/// <summary>
	/// Drops each falling tile of another value into the dump columns until one of this value
	/// falls, which goes to the given column.
	/// </summary>
	public static Tile drop(int value, int column, params int[] dump){
		for (int i = 0; ; i++) {
			Tile tile = next_tile();
			tap_column(tile.value == value ? column : dump[i % dump.Length]);
			if (tile.value == value) return tile;
		}
	}
}
