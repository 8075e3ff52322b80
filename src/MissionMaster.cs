using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The missions and achievements: every mission registers here, three slots hold the current
/// ones, triggers advance them, and their states are saved in PlayerPrefs.
/// </summary>
public static class MissionMaster
{
	/// <summary>
	/// "accomplished" and "accomplishedAchievement" carry the slot's or achievement's index.
	/// </summary>
	public static Caller caller = new Caller();

	/// <summary>
	/// Missions do not advance while it is set; reset triggers and achievements still apply.
	/// </summary>
	public static bool progressLocked;
	public static int numMissionsToAdd;
	public static int currentGoal;

	public static MissionSlot[] slots = { new MissionSlot(), new MissionSlot(), new MissionSlot() };
	public static List<MissionSlot> achievements = new List<MissionSlot>();

	private static List<MissionVO> missions = new List<MissionVO>();
	private static HashSet<string> unlocked = new HashSet<string>();

	public static bool noMissionEnabled
	{
		get { return slots.All( s => s.mission == null ); }
	}

	private static IEnumerable<MissionVO> everything
	{
		get { return missions.Concat( achievements.Select( a => a.mission ) ); }
	}

	internal static void register( MissionVO mission )
	{
		if( mission is AchievementVO )
			achievements.Add( new MissionSlot( mission ) );
		else
			missions.Add( mission );
	}

	/// <summary>
	/// Hooks the achievements to the game centre, loads the saved states and fills empty slots.
	/// </summary>
	public static void startMissions()
	{
		foreach( MissionSlot a in achievements )
			GameCenterShell.linkAchievement( ( (AchievementVO)a.mission ).title );
		caller.Listen( "AchievementSocialPlatformReady", reportAchievements );
		GameCenterShell.BeginGameCenter();
		load();
		getNewMissions( true );
	}

	/// <summary>
	/// Gives a mission to each empty slot and, unless onlyEmpty, to each slot whose mission is
	/// finished.
	/// </summary>
	public static void getNewMissions( bool onlyEmpty )
	{
		for( int i = 0; i < slots.Length; i++ )
			if( slots[i].mission == null || !onlyEmpty && slots[i].mission.missionStatus == MissionStatus.finished )
				giveMission( i );
	}

	/// <summary>
	/// The next open mission that no slot had: lowest level first, then definition order,
	/// preferring a type that no other slot holds. None left leaves the slot empty.
	/// </summary>
	public static void giveMission( int slot )
	{
		MissionVO best = null;
		bool bestNewType = false;
		foreach( MissionVO m in missions )
		{
			if( m.missionStatus != MissionStatus.available || m.key != null && !unlocked.Contains( m.key ) || slots.Any( s => s.mission == m ) )
				continue;
			bool newType = !slots.Any( s => s != slots[slot] && s.mission != null && s.mission.type == m.type );
			if( best == null || newType && !bestNewType || newType == bestNewType && m.level < best.level )
			{
				best = m;
				bestNewType = newType;
			}
		}
		slots[slot].mission = best;
		slots[slot].disabled = false;
	}

	public static void incrementMission( string trigger, int amount )
	{
		for( int i = 0; i < slots.Length; i++ )
		{
			if( advance( slots[i], trigger, amount, progressLocked ) )
			{
				slots[i].mission.missionStatus = MissionStatus.finished;
				caller.Call( "accomplished", i.ToString() );
			}
		}
		for( int i = 0; i < achievements.Count; i++ )
		{
			MissionVO a = achievements[i].mission;
			int before = a.advancement;
			bool done = advance( achievements[i], trigger, amount, false );
			if( a.advancement != before )
				GameCenterShell.setAchievementProgress( ( (AchievementVO)a ).title, (float)a.advancement / a.goal );
			if( done )
			{
				a.missionStatus = MissionStatus.finished;
				caller.Call( "accomplishedAchievement", i.ToString() );
			}
		}
	}

	/// <summary>
	/// Applies the trigger to the slot's unfinished mission; true when it is now accomplished.
	/// </summary>
	private static bool advance( MissionSlot slot, string trigger, int amount, bool locked )
	{
		MissionVO m = slot.mission;
		if( m == null || m.missionStatus == MissionStatus.finished )
			return false;
		if( trigger == "endGameSession" )
			m.advParam1 = 0;
		if( trigger == m.resetTrigger )
		{
			m.advancement = 0;
			m.advParam1 = 0;
			slot.disabled = false;
		}
		if( locked || slot.disabled || trigger != m.trigger )
			return false;
		if( m.check != null )
			return m.check( slot );
		m.advancement += amount;
		return m.advancement >= m.goal;
	}

	public static int getCompletedMissionCount()
	{
		return missions.Count( m => m.missionStatus == MissionStatus.finished ) + numMissionsToAdd;
	}

	/// <summary>
	/// A line for the error report: the count, the slots and the unlocked keys.
	/// </summary>
	public static string getMissionStats()
	{
		return "finished " + getCompletedMissionCount() + ", slots " + string.Join( ",", slots.Select( s => s.mission == null ? "-" : s.mission.id ) )
			+ ", keys " + string.Join( ",", unlocked );
	}

	public static MissionVO getAchievement( string title )
	{
		return achievements.First( a => ( (AchievementVO)a.mission ).title == title ).mission;
	}

	/// <summary>
	/// Opens the missions of that key, and empty slots take them.
	/// </summary>
	public static void unlock( string key )
	{
		unlocked.Add( key );
		getNewMissions( true );
	}

	/// <summary>
	/// A slot mission accomplished during the run waits for the debrief.
	/// </summary>
	public static bool aMissionHasFinished()
	{
		return slots.Any( s => s.mission != null && s.mission.missionStatus == MissionStatus.finished );
	}

	public static void resetAll()
	{
		foreach( MissionVO m in everything )
			m.reset();
		foreach( MissionSlot s in slots )
			s.mission = null;
		unlocked.Clear();
		currentGoal = MissionFinishedGauge.startMax;
		numMissionsToAdd = 0;
		getNewMissions( true );
	}

	/// <summary>
	/// Only when StatsCentral may save, as the stats.
	/// </summary>
	public static void save()
	{
		if( !StatsCentral.canSave )
			return;
		foreach( MissionVO m in everything )
			PlayerPrefs.SetString( "missions." + m.id, m.missionStatus + " " + m.advancement );
		PlayerPrefs.SetString( "missions.slots", string.Join( ",", slots.Select( s => s.mission == null ? "" : s.mission.id ) ) );
		PlayerPrefs.SetString( "missions.keys", string.Join( ",", unlocked ) );
		PlayerPrefs.SetString( "missions.currentGoal", currentGoal.ToString() );
		PlayerPrefs.Save();
	}

	private static void load()
	{
		if( !StatsCentral.canSave || !PlayerPrefs.HasKey( "missions.slots" ) )
			return;
		foreach( MissionVO m in everything )
		{
			string[] state = PlayerPrefs.GetString( "missions." + m.id, m.missionStatus + " 0" ).Split( ' ' );
			m.missionStatus = (MissionStatus)Enum.Parse( typeof( MissionStatus ), state[0] );
			m.advancement = int.Parse( state[1] );
		}
		string[] ids = PlayerPrefs.GetString( "missions.slots" ).Split( ',' );
		for( int i = 0; i < slots.Length; i++ )
			slots[i].mission = missions.FirstOrDefault( m => m.id == ids[i] );
		unlocked.UnionWith( PlayerPrefs.GetString( "missions.keys" ).Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ) );
		currentGoal = int.Parse( PlayerPrefs.GetString( "missions.currentGoal", currentGoal.ToString() ) );
	}

	private static void reportAchievements()
	{
		foreach( MissionSlot a in achievements )
			GameCenterShell.setAchievementProgress( ( (AchievementVO)a.mission ).title, (float)a.mission.advancement / a.mission.goal );
	}
}
