/*
 * Checks missions and achievements across runs and debriefs: which missions fill the slots, how
 * triggers and checks advance them, what the debrief pays and refills, and what is saved and read
 * back by a second program. climbTo and finishAll drive progress directly. The first places the
 * knight and runs a frame; the second feeds every open mission its goal until none is enabled.
 * Most checks read MissionMaster state, committed popup texts and TestGame.Saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
	/// <summary>
	/// Keys under stats.mainStats; setting each to 6 and potion to 7 gives 8 × 6 + 7 = 55, the
	/// total the achievement asks for.
	/// </summary>
	private static readonly string[] upgrades = { "boots", "armor", "sword", "rocket", "extraction", "oil", "bonus", "luck", "potion" };

	private static MissionVO slot( int index )
	{
		return MissionMaster.slots[index].mission;
	}

	private static string committed( string path )
	{
		return GameObject.Find( path ).GetComponent<tk2dTextMesh>().committed;
	}

	/// <summary>
	/// From the main menu's play button to a running game, the knight standing at the ground.
	/// </summary>
	private static MainChar play( string button = "bt_play" )
	{
		TestGame.ToMainMenu();
		return TestGame.Play( button );
	}

	/// <summary>
	/// Height counts from y -1000: climbTo(knight, 500) places him at y -500, and one frame lets
	/// the height checks run.
	/// </summary>
	private static void climbTo( MainChar knight, int height )
	{
		knight.transform.position = new Vector3( 0, height - 1000, 0 );
		Engine.Frame();
	}

	/// <summary>
	/// Within the run, every open mission is done as its trigger or check wants and its slot
	/// refilled, as debriefs would, until none is left.
	/// </summary>
	private static void finishAll()
	{
		MainChar.instance.vY = 1200;
		// Each round raises currentDist, feeds every slot's mission its own goal under its
		// trigger, then refills the slots. The 200 cap ends the loop if missions never run out,
		// and vY 1200 is set for the whole loop.
		for( int round = 1; !MissionMaster.noMissionEnabled && round < 200; round++ )
		{
			GameMaster.helper.currentDist = round * 100000;
			// ToArray snapshots the filled slots before any increment, so the round works on the
			// missions present at its start.
			foreach( MissionSlot s in MissionMaster.slots.Where( s => s.mission != null ).ToArray() )
				MissionMaster.incrementMission( s.mission.trigger, s.mission.goal );
			MissionMaster.getNewMissions( false );
		}
		MainChar.instance.vY = 0;
	}

	[Fact]
	public void ObtainedAchievementsPopUpAndAreSavedWithTheMissionsAndKeysForTheNextStart()
	{
		if( TestGame.Isolated( this ) )
			return;
		// A unique temp folder holds this program's saves, so the second program started by
		// InNewProgram can read them.
		string folder = Path.Combine( Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString() );
		TestGame.Fresh( folder );
		foreach( string upgrade in upgrades )
			PlayerPrefs.SetString( "stats.mainStats." + upgrade, upgrade == "potion" ? "7" : "6" );
		TestGame.Boot();
		Assert.Equal( MissionStatus.finished, MissionMaster.getAchievement( "KNIGHT OF THE ROUND TABLE" ).missionStatus );
		Assert.True( TestGame.Page( "missionPopup" ).shown );
		Assert.Equal( "KNIGHT OF THE ROUND TABLE", committed( "missionPopupTitle" ) );
		Assert.Equal( "Buy all 55 upgrades", committed( "missionPopupDescription" ) );
		Assert.Contains( "event KNIGHT OF THE ROUND TABLE", FlurryAndroid.received );
		Engine.RunFrames( 150 );
		Assert.False( TestGame.Page( "missionPopup" ).shown );

		FPI.unlockNewFeature( 2 );
		MissionMaster.incrementMission( "swordKill", 75 );
		Assert.Equal( "Kill 75 monsters with your sword", committed( "missionPopupDescription" ) );
		// A later mission popup shows only its description; the title stays inactive.
		Assert.False( UI.getItem( "missionPopupTitle" ).activeInHierarchy );
		MissionMaster.incrementMission( "bombKill2", 14 );
		MissionMaster.incrementMission( "bombEnd", 1 );
		// The 14 counted before bombEnd do not carry over: after 14 more the achievement is still
		// open, and one more makes 15 and finishes it, as the saved line shows.
		MissionMaster.incrementMission( "bombKill2", 14 );
		Assert.Equal( MissionStatus.achievement, MissionMaster.getAchievement( "BOMBALICIOUS!" ).missionStatus );
		MissionMaster.incrementMission( "bombKill2", 1 );
		Assert.Contains( "missions.achievement_desc_02\tfinished 15", TestGame.Saved );

		// InNewProgram runs restarted by name in a new program on the same folder.
		TestGame.InNewProgram( this, nameof( restarted ), folder );
	}

	private void restarted( string folder )
	{
		TestGame.Start( folder );
		Assert.Equal( MissionStatus.finished, MissionMaster.getAchievement( "BOMBALICIOUS!" ).missionStatus );
		Assert.Equal( MissionStatus.finished, MissionMaster.getAchievement( "KNIGHT OF THE ROUND TABLE" ).missionStatus );
		// Read back from the saves, both achievements stay finished and the earlier one is not
		// reported again.
		Assert.DoesNotContain( "event KNIGHT OF THE ROUND TABLE", FlurryAndroid.received );
		Assert.Equal( "m_monsters_0", slot( 0 ).id );
		Assert.True( MissionMaster.aMissionHasFinished() );
		Assert.Equal( "finished 1, slots m_monsters_0,m_distance_0,m_launch_0, keys bombs", MissionMaster.getMissionStats() );
	}

	[Fact]
	public void TheGameCentreHasEveryAchievementLinked()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		Assert.Throws<System.ArgumentException>( () => GameCenterShell.linkAchievement( "CONQUEROR" ) );
	}

	[Fact]
	public void ARunAccomplishesAMissionThatTheDebriefPaysHidesAndReplacesBeforeTheCount()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		// A fresh start fills the three slots with these missions in this order.
		Assert.Equal( new[] { "m_monsters_0", "m_distance_0", "m_launch_0" }, MissionMaster.slots.Select( s => s.mission.id ) );
		MainChar knight = play();
		// At 499 the distance mission stays open; 500 finishes it and puts its text in the popup.
		climbTo( knight, 499 );
		Assert.Equal( MissionStatus.available, slot( 1 ).missionStatus );
		climbTo( knight, 500 );
		Assert.Equal( MissionStatus.finished, slot( 1 ).missionStatus );
		Assert.Equal( "Climb 500 m in one run", committed( "missionPopupDescription" ) );

		int golds = Master.stats.golds;
		GameMaster.died();
		Assert.True( TestGame.Page( "sc_debrief_missions" ).shown );
		Engine.RunUntil( () => TestGame.Page( "missionContinueButton" ).shown );
		// The debrief pays 250 gold for it and counts 1 of 40. Each continue press hides the
		// button, and the slot is refilled with m_gold_0 before the next press.
		Assert.Equal( golds + 250, Master.stats.golds );
		Assert.Equal( "1 / 40", UI.getItem( "missionsMeterDebriefing" ).GetComponent<tk2dTextMesh>().committed );

		TestGame.Press( "bt_missionContinue" );
		Assert.False( TestGame.Page( "missionContinueButton" ).shown );
		Engine.RunUntil( () => TestGame.Page( "missionContinueButton" ).shown );
		Assert.Equal( "m_gold_0", slot( 1 ).id );
		Assert.Equal( "Earn 1,500 gold", committed( "sc_debrief_missions/stripe1/description" ) );

		TestGame.Press( "bt_missionContinue" );
		Engine.RunUntil( () => TestGame.Page( "sc_debrief" ).shown );
		Assert.False( TestGame.Page( "sc_debrief_missions" ).shown );
		Engine.RunUntil( () => Master.stats.bestDistanceNormal > 0 );
		// Once the count ends, the finished mission with its 500 and the new slot list are saved.
		Assert.Contains( "missions.m_distance_0\tfinished 500", TestGame.Saved );
		Assert.Contains( "missions.slots\tm_monsters_0,m_gold_0,m_launch_0", TestGame.Saved );
	}

	[Fact]
	public void SkippingAMissionIsRefusedBelowItsPriceAndOtherwiseRefillsTheSlot()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		FPI.instance.showQuests( null );
		Engine.RunFrames( 2 );
		Assert.Equal( "Kill 75 monsters with your sword", committed( "sc_missions/stripe0/description" ) );
		ControllerPage pad = TestGame.Page( "sc_missions" ).GetComponent<ControllerPage>();
		Master.stats.golds = 499;
		// The skip costs 500: with 499 gold the confirm is refused, and with 600 gold drops to 100
		// and the slot refills, counting as one completed mission.
		pad.onInput( "Confirm", 1 );
		Engine.RunFrames( 5 );
		Assert.Equal( 499, Master.stats.golds );
		Assert.Equal( MissionStatus.available, slot( 0 ).missionStatus );

		Master.stats.golds = 600;
		pad.onInput( "Confirm", 1 );
		Assert.Equal( 100, Master.stats.golds );
		Engine.RunFrames( 5 );
		Assert.Equal( "m_gold_0", slot( 0 ).id );
		Assert.Equal( "Earn 1,500 gold", committed( "sc_missions/stripe0/description" ) );
		Assert.Equal( 1, MissionMaster.getCompletedMissionCount() );
		Assert.Contains( "event buy_mission {mission=m_monsters_0}", FlurryAndroid.received );
		Assert.Contains( "missions.slots\tm_gold_0,m_distance_0,m_launch_0", TestGame.Saved );
		Assert.Contains( "stats.golds\t100", TestGame.Saved );
	}

	[Fact]
	public void ChecksCountPerRunTimedMissionsStopAtTheirTimeAndOnlyResetsPassTheLock()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Fresh();
		// Three chosen missions are written to the saves before boot; slot 0 is timed and slot 1
		// keeps adding over runs.
		PlayerPrefs.SetString( "missions.slots", "m_distance_1,m_gold_2,m_noFallDistance_1" );
		TestGame.Boot();
		MissionVO timed = slot( 0 ), gold = slot( 1 ), noFall = slot( 2 );
		MainChar knight = play();
		knight.vY = 50;
		Engine.RunUntil( () => GameMaster.helper.currentDist >= 300 );
		knight.vY = 0;
		Assert.Equal( 300, noFall.advancement );
		// 2400 frames pass before the next climbs, so the timed mission is still open at 1900
		// while the no-fall one finishes there after the fall at 900.
		Engine.RunFrames( 2400 );
		climbTo( knight, 900 );
		Assert.Equal( 900, noFall.advancement );
		MissionMaster.incrementMission( "fellDown", 1 );
		Engine.Frame();
		climbTo( knight, 1899 );
		Assert.Equal( MissionStatus.available, noFall.missionStatus );
		climbTo( knight, 1900 );
		Assert.Equal( MissionStatus.finished, noFall.missionStatus );
		Assert.Equal( MissionStatus.available, timed.missionStatus );
		Assert.Equal( 1900, gold.advancement );

		// With progressLocked set, a restart still resets the timed mission to 0 and an
		// achievement still counts, but the gold mission stays at 1900; once unlocked, the climb
		// to 200 counts in full, 1900 + 200 = 2100.
		MissionMaster.progressLocked = true;
		FPI.instance.restartGO();
		Engine.RunUntil( () => GameMaster.helper != null && MainChar.instance != knight );
		knight = MainChar.instance;
		climbTo( knight, 100 );
		MissionMaster.incrementMission( "bombKill2", 3 );
		Assert.Equal( 3, MissionMaster.getAchievement( "BOMBALICIOUS!" ).advancement );
		Assert.Equal( 0, timed.advancement );
		Assert.Equal( 1900, gold.advancement );
		MissionMaster.progressLocked = false;
		climbTo( knight, 200 );
		Assert.Equal( 200, timed.advancement );
		Assert.Equal( 2100, gold.advancement );
	}

	[Fact]
	public void LockedGroupsWaitForTheirPrincessAndFortyMissionsBringTheKeyAndTheBoss()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		MainChar knight = play();
		FPI.unlockNewFeature( 4 );
		// With princess 4 unlocked, finishAll completes 34 missions; unlocking princess 2 then
		// fills slot 0 with m_bomb_1.
		finishAll();
		Assert.Equal( 34, MissionMaster.getCompletedMissionCount() );
		FPI.unlockNewFeature( 2 );
		Assert.Equal( "m_bomb_1", slot( 0 ).id );
		MissionMaster.incrementMission( "bombKill", 30 );
		climbTo( knight, 10 );
		GameMaster.died();
		Engine.RunUntil( () => TestGame.Page( "missionContinueButton" ).shown );
		TestGame.Press( "bt_missionContinue" );
		Engine.RunUntil( () => TestGame.Page( "missionContinueButton" ).shown );
		TestGame.Press( "bt_missionContinue" );
		// After both continues no mission is enabled, yet finishedMissions is still false.
		Assert.True( MissionMaster.noMissionEnabled );
		Engine.RunUntil( () => Master.stats.bestDistanceNormal > 0 );
		Assert.False( Master.stats.finishedMissions );

		FPI.unlockNewFeature( 5 );
		// These triggers finish the missions opened by princess 5, so the next debrief reaches 40
		// and shows sc_newKey.
		MissionMaster.incrementMission( "horn", 3 );
		MissionMaster.incrementMission( "kingCritterKill", 2 );
		MissionMaster.incrementMission( "kingRibbleKill", 2 );
		FPI.instance.restartGO();
		Engine.RunUntil( () => GameMaster.helper != null && MainChar.instance != knight );
		climbTo( MainChar.instance, 10 );
		GameMaster.died();
		Engine.RunUntil( () => TestGame.Page( "missionContinueButton" ).shown );
		TestGame.Press( "bt_missionContinue" );
		Engine.RunUntil( () => TestGame.Page( "sc_newKey" ).shown );
		Assert.Equal( 40, MissionMaster.getCompletedMissionCount() );
		Assert.True( Master.stats.finishedMissions );
		Caller keyAnimation = TestGame.Page( "sc_newKey" ).GetComponent<Timeline>().caller;
		// The test raises the key timeline's events itself; PrincessParticles already shows the
		// boss page and its marker.
		keyAnimation.Call( "PrincessParticles" );
		Assert.True( TestGame.Page( "sc_boss" ).shown );
		Assert.True( TestGame.Page( "bossMarker" ).shown );
		keyAnimation.Call( "finished" );
		( (NewKeyScreen)TestGame.Page( "sc_newKey" ) ).Confirm();
		Assert.True( TestGame.Page( "missionContinueButton" ).shown );
		TestGame.Press( "bt_missionContinue" );
		Engine.RunUntil( () => TestGame.Page( "sc_debrief" ).shown );
	}

	[Fact]
	public void TheBeatenBossOpensTheInfiniteMissionsAndSeventyBringTheConqueror()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		play();
		foreach( int princess in new[] { 2, 4, 5 } )
			FPI.unlockNewFeature( princess );
		finishAll();
		// These flags and killedBoss make the restart switch to the goal of 70 with the infinite
		// slots, saved as currentGoal.
		Master.stats.finishedMissions = true;
		Master.stats.finishedStory = true;
		FPI.instance.killedBoss = true;
		FPI.instance.restartGO();
		Engine.RunUntil( () => MissionMaster.currentGoal == 70 );
		Assert.Equal( new[] { "m_launch_3", "m_ceiling_3", "m_monsters_4" }, MissionMaster.slots.Select( s => s.mission.id ) );
		Assert.Contains( "missions.currentGoal\t70", TestGame.Saved );

		// The infinite run starts only once the main menu shows and the transition is gone.
		Engine.RunUntil( () => TestGame.Page( "sc_mainMainMenu" ).shown && !TestGame.Page( "Transition" ).shown );
		play( "bt_infinite" );
		finishAll();
		Assert.Equal( 70, MissionMaster.getCompletedMissionCount() );
		// Dying with 70 completed sets finishedAllMissions, finishes CONQUEROR and shows
		// sc_allMissions.
		GameMaster.died();
		Assert.True( Master.stats.finishedAllMissions );
		Assert.Equal( MissionStatus.finished, MissionMaster.getAchievement( "CONQUEROR" ).missionStatus );
		Assert.True( TestGame.Page( "sc_allMissions" ).shown );
	}
}
