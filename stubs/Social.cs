// Stand-in for the platform's sign-in and achievements (UnityEngine.Social and
// UnityEngine.SocialPlatforms): the local user never signs in, and nothing is reported.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.ILocalUser localUser { get; } = new SignedOutUser();

		public static void ShowAchievementsUI()
		{
			Debug.Log( "Social: not signed in" );
		}

		public static void LoadAchievements( Action<SocialPlatforms.IAchievement[]> callback )
		{
			// Calls back at once, inside the call, with no achievements; with Game Center the
			// callback comes only once the service answers.
			callback( new SocialPlatforms.IAchievement[0] );
		}

		public static void ReportProgress( string achievementID, double progress, Action<bool> callback )
		{
			callback( false );
		}

		public static void ReportScore( long score, string board, Action<bool> callback )
		{
			callback( false );
		}

		private class SignedOutUser : SocialPlatforms.ILocalUser
		{
			public void Authenticate( Action<bool> callback )
			{
				callback( false );
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		void ReportProgress( Action<bool> callback );
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		bool hidden { get; }
		DateTime lastReportedDate { get; }
	}

	public interface ILocalUser
	{
		void Authenticate( Action<bool> callback );
	}

	public enum TimeScope { Today, Week, AllTime }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		public static void ShowLeaderboardUI( string leaderboardID, TimeScope timeScope )
		{
			Debug.Log( "Social: not signed in" );
		}
	}
}
