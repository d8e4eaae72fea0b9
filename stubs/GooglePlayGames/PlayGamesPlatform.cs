// Stand-in for the Google Play Games plugin: signs a local player in, records achievements and
// scores in memory and prints each report and each UI it is asked to show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();
		public Dictionary<string, double> achievements = new Dictionary<string, double>();
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		bool signed_in;

		public static PlayGamesPlatform Activate(){
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signed_in; } }

		/// <summary>
		/// Signs in and calls back true at once; the real plugin may show a sign-in screen, answer
		/// later or fail.
		/// </summary>
		public void Authenticate(Action<bool> callback){
			signed_in = true;
			Console.WriteLine("[play games] signed in");
			callback(true);
		}

		public void ReportProgress(string id, double progress, Action<bool> callback){
			achievements[id] = progress;
			Console.WriteLine("[play games] achievement " + id + " " + progress);
			callback(true);
		}

		public void IncrementAchievement(string id, int steps, Action<bool> callback){
			double count;
			achievements.TryGetValue(id, out count);
			achievements[id] = count + steps;
			Console.WriteLine("[play games] achievement " + id + " +" + steps);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback){
			bool known = board != null;
			if (known) scores[board] = score;
			Console.WriteLine("[play games] score " + score + " on " + board);
			callback(known);
		}

		public void ShowAchievementsUI(){ Console.WriteLine("[play games] achievements shown"); }
		public void ShowLeaderboardUI(string board){ Console.WriteLine("[play games] leaderboard " + board + " shown"); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus { Success }
	public interface OnStateLoadedListener {}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent {}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch {}
	public class Invitation {}
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails {}
}
