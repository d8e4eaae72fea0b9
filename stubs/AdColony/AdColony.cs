// Stand-in for the AdColony video ad service: a configured zone always has a video; showing one
// prints.
using System;
using System.Collections.Generic;

public static class AdColony {
	static List<string> zones = new List<string>();

	public static void Configure(string app_version, string app_id, params string[] zone_ids){
		zones.AddRange(zone_ids);
		Console.WriteLine("[adcolony] configured " + app_id);
	}
	public static bool IsVideoAvailable(string zone_id){ return zones.Contains(zone_id); }
	public static void ShowVideoAd(string zone_id){ Console.WriteLine("[adcolony] video shown in " + zone_id); }
}
