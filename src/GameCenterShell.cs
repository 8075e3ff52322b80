/*
 * Wraps Unity's Social API for sign-in, achievements and leaderboards. On success, the default
 * sign-in callback loads achievements into translator, keyed by platform id, and then sends
 * "AchievementSocialPlatformReady" on MissionMaster's caller. linkAchievement maps in-game names
 * to platform ids in links, and most achievement calls look ids up there. Each public action
 * checks userAuthenticated first and returns early when it is false.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCenterShell
{
	public static void BeginGameCenter()
	{
		AuthenticateUser();
	}

	public static bool userAuthenticated
	{
		get
		{
			return false;
		}
	}

	static void Authentified( bool success )
	{
		if( success )
			LoadAchievements();
	}

	public static void AuthenticateUser( System.Action<bool> onAuthentified = null )
	{
		if( onAuthentified == null )
			onAuthentified = Authentified;
		if( !userAuthenticated )
			Social.localUser.Authenticate( onAuthentified );
	}

	public static void ShowAchievementUI()
	{
		if( !userAuthenticated )
			return;
		Social.ShowAchievementsUI();
	}

	private static void LoadAchievements()
	{
		Social.LoadAchievements( achievementsLoaded );
	}

	private static Dictionary<string, UnityEngine.SocialPlatforms.IAchievement> translator = new Dictionary<string, UnityEngine.SocialPlatforms.IAchievement>();
	private static Dictionary<string, string> links = new Dictionary<string, string>();

	public static void linkAchievement( string ingameName, string gameCenterName = null )
	{
		if( gameCenterName == null )
			gameCenterName = ingameName;
		// Linking the same in-game name twice throws.
		links.Add( ingameName, gameCenterName );
	}

	private static void achievementsLoaded( UnityEngine.SocialPlatforms.IAchievement[] achievements )
	{
		// Clearing first lets a reload replace the cache; a duplicate id in the array would still
		// throw on Add.
		translator.Clear();
		foreach( UnityEngine.SocialPlatforms.IAchievement achievement in achievements )
		{
			translator.Add( achievement.id, achievement );
		}
		MissionMaster.caller.Call( "AchievementSocialPlatformReady" );
	}

	public static UnityEngine.SocialPlatforms.IAchievement getAchievement( string achName )
	{
		if( !userAuthenticated )
			return null;
		// Throws if the name was never linked or its achievement is not in translator.
		return translator[links[achName]];
	}

	public static void setAchievementProgress( string achName, float percent )
	{
		// percent arrives as a 0–1 fraction while the cache holds 0–100, so a cached 50 blocks a
		// report of 0.4 (40) but not 0.6 (60).
		if( !userAuthenticated || percent == 0f )
			return;
		if( translator.ContainsKey( links[achName] ) )
			if( translator[links[achName]].percentCompleted >= percent * 100 )
				return;
		percent *= 100;
		Social.ReportProgress( links[achName], percent, AchievementProgressSent );
		// The cache is updated at once, without waiting for the report callback, so later calls
		// compare against the new value; an achievement not yet cached is stored as a
		// FakeOnlineAchievement.
		if( !translator.ContainsKey( links[achName] ) )
			translator.Add( links[achName], new FakeOnlineAchievement( links[achName], percent ) );
		else
			translator[links[achName]].percentCompleted = percent;
	}

	public static void achievementComplete( string achName )
	{
		if( !userAuthenticated )
			return;
		// Unlike setAchievementProgress, this uses achName directly as the platform id, without
		// going through links.
		if( translator != null && translator.ContainsKey( achName ) && translator[achName].percentCompleted >= 100.0 )
			return;
		Social.ReportProgress( achName, 100, AchievementProgressSent );
	}

	private static void AchievementProgressSent( bool success )
	{
	}

	public static void seeHighscores( string id )
	{
		if( !userAuthenticated )
			return;
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowLeaderboardUI( id, UnityEngine.SocialPlatforms.TimeScope.Week );
	}

	public static void submitScore( float score, string id )
	{
		if( !userAuthenticated )
			return;
		Social.ReportScore( (long)score, id, scoreSent );
	}

	private static void scoreSent( bool success )
	{
	}
}

/// <summary>
/// Local IAchievement holding only an id and a percentage; completed stays false, hidden is false
/// and the report date is the default DateTime.
/// </summary>
class FakeOnlineAchievement : UnityEngine.SocialPlatforms.IAchievement
{
	// IAchievement implementation

	private string _id;
	private bool _completed;
	private double _percent;

	public FakeOnlineAchievement( string id, double percent )
	{
		_id = id;
		_percent = percent;
	}

	public void ReportProgress( System.Action<bool> callback )
	{
	}

	public bool completed { get { return _completed; } }
	public bool hidden { get { return false; } }
	public string id { get { return _id; } set { _id = value; } }
	public System.DateTime lastReportedDate { get { return new System.DateTime(); } }
	public double percentCompleted { get { return _percent; } set { _percent = value; } }
}
