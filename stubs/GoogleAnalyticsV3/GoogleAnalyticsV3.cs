// Stand-in for the Google Analytics plugin: prints each hit it would send.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen(string title){
		Console.WriteLine("[analytics] screen " + title);
	}
	public void LogEvent(string category, string action, string label, long value){
		Console.WriteLine("[analytics] event " + category + " / " + action + " / " + label + " / " + value);
	}
}
