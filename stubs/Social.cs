// Stand-in for the sign-in, leaderboard and achievement service behind Unity's Social API. Signing
// in always succeeds; what would be reported or shown is printed as one line.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Social {
		public static LocalUser localUser { get; internal set; } = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback){
			if(localUser.authenticated){
				Console.WriteLine("Score " + score + " reported to " + board);
			}
			callback(localUser.authenticated);
		}

		public static void ReportProgress(string achievement, double progress, Action<bool> callback){
			if(localUser.authenticated){
				Console.WriteLine("Achievement " + achievement + " at " + progress + "%");
			}
			callback(localUser.authenticated);
		}

		public static void ShowLeaderboardUI(){
			Console.WriteLine("Leaderboard shown");
		}

		public static void ShowAchievementsUI(){
			Console.WriteLine("Achievements shown");
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public class LocalUser {
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback){
			authenticated = true;
			Console.WriteLine("Signed in");
			callback(true);
		}
	}
}
