/*
 * Keeps the shared state of a gameplay session and a signal hub keyed by name. Caller maps signal
 * names to listener lists, and GameMaster creates one Caller on demand for gameplay code to listen
 * on. init stores the stats and scene objects, then defers init2 through PuppetMaster; init2
 * builds the GameHelper, starts polling the pause button and resumes play. Pause and resume only
 * switch PuppetMaster.gameState, restoring playState on resume, and endGameplay destroys the
 * helper and drops the Caller.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ActiveEvent : System.EventArgs
{
	public ActiveState state;

	public ActiveEvent( ActiveState state )
	{
		this.state = state;
	}
}

public class Caller
{
	/// <summary>
	/// Plain listeners and string-taking listeners live in separate maps, so Call(signal) only
	/// reaches listeners registered without a parameter.
	/// </summary>
	private Dictionary<string, List<Action>> fakeEvents = new Dictionary<string, List<Action>>();
	private Dictionary<string, List<Action<string>>> fakeStringEvents = new Dictionary<string, List<Action<string>>>();
	
	public void Listen( string toListen, Action action )
	{
		if( !fakeEvents.ContainsKey( toListen ) )
			fakeEvents.Add( toListen, new List<Action>() );
		fakeEvents[toListen].Add( action );
	}
	
	public void Listen( string toListen, Action<string> action )
	{
		if( !fakeStringEvents.ContainsKey( toListen ) )
			fakeStringEvents.Add( toListen, new List<Action<string>>() );
		fakeStringEvents[toListen].Add( action );
	}
	
	public void CancelListen( string toListen, Action action )
	{
		if( fakeEvents.ContainsKey( toListen ) && fakeEvents[toListen].Contains( action ) )
			fakeEvents[toListen].Remove( action );
	}
	
	public void CancelListen( string toListen, Action<string> action )
	{
		if( fakeStringEvents.ContainsKey( toListen ) && fakeStringEvents[toListen].Contains( action ) )
			fakeStringEvents[toListen].Remove( action );
	}
	
	public void Call( string signal )
	{
		if( !fakeEvents.ContainsKey( signal ) )
			return;
		List<Action> lst = fakeEvents[signal];
		// Looping over a copy lets listeners add or cancel listeners during the call without
		// disturbing the loop; it runs from last to first, so later registrations fire first.
		Action[] acts = lst.ToArray();
		
		int i = acts.Length;
		while( i-->0 )
		{
			acts[i]();
		}
	}
	
	public void Call( string signal, string param )
	{
		if( !fakeStringEvents.ContainsKey( signal ) )
			return;
		List<Action<string>> lst = fakeStringEvents[signal];
		Action<string>[] acts = lst.ToArray();
		
		int i = acts.Length;
		while( i-->0 )
		{
			acts[i]( param );
		}
	}

	internal void Destroy()
	{
		fakeEvents = new Dictionary<string, List<Action>>();
		fakeStringEvents = new Dictionary<string, List<Action<string>>>();
	}
}

public static class GameMaster
{
	public static GameHelper helper;
	
	private static Caller _caller;

	public static Caller caller
	{
		get
		{
			// Because it is created on first access, listeners can register before init;
			// endGameplay nulls it, and the next access makes an empty one.
			if( _caller == null )
				_caller = new Caller();
			return _caller;
		}
	}
	
	private static Initializer initializer;
	public static Camera cam;

	public static MainCharStatsVO mainStats;

	public static GameStats gameStats;

	public static Shaker camShaker;

	public static bool ready;

	public static void init( Initializer initializer, MainCharStatsVO mainStats )
	{
		GameMaster.mainStats = mainStats;
		GameMaster.initializer = initializer;
		if( _caller == null )
			_caller = new Caller();

		camShaker = GameObject.Find( "Shaker" ).GetComponent<Shaker>();
		Puppet.SetCaller( ActiveState.Play, caller );

		cam = GameObject.Find( "gameplayCam" ).GetComponent<Camera>();
		
		// init2 is deferred through PuppetMaster, so ready becomes true before init2 has run.
		PuppetMaster.WaitToDo( init2, 0, "waitInit", ActiveState.Generic );
		ready = true;
	}

	private static bool lastPressedPause = false;
	private static void update()
	{
		// Edge detection: a toggle fires only on the frame a START or SYS press begins, and never
		// in the interface state.
		if( MultiPlayerInterface.GetButtonStatic( ControllerButton.START ) || MultiPlayerInterface.GetButtonStatic( ControllerButton.SYS ) )
		{
			if( !lastPressedPause && PuppetMaster.gameState != ActiveState.Interface )
				TogglePause();
			lastPressedPause = true;
		}
		else
		{
			lastPressedPause = false;
		}
	}

	public static void TogglePause()
	{
		// This only enters pause; calling it while already paused does nothing.
		if( canPause && PuppetMaster.gameState != ActiveState.Pause )
		{
			pauseAsked();
		}
		
	}

	public static bool paused
	{
		get
		{
			return PuppetMaster.gameState == ActiveState.Pause;
		}
	}

	public static float centerX;

	private static void init2()
	{
		caller.Call( "initialized" );

		helper = new GameHelper( initializer );

		helper.init();

		PuppetMaster.SetUpdate( update, "updateForPause", ActiveState.Generic );

		// This resume sends "resumeGame" before onResume is registered below, so onResume does not
		// run for this first resume.
		resume();

		caller.Call( "ready" );
		caller.Listen( "resumeGame", onResume );

		Resources.UnloadUnusedAssets();
	}

	private static void onResume()
	{
		// Marks the button as held, so a button still down when play resumes is not read as a new
		// pause press.
		lastPressedPause = true;
	}

	public static void diedNotEnoughWhite()
	{
		died();
	}

	public static void died()
	{
		compileGameStats();
		FPI.instance.showDied();
		// Stops pause polling after death.
		PuppetMaster.SetUpdate( null, "updateForPause", ActiveState.Generic );
		pause();
	}

	private static void compileGameStats()
	{
		FPI.beginGameGold = Master.stats.golds;
		FPI.runDistance = (int)helper.currentDist;
		FPI.goldGiven = helper.goldGiven;
		FPI.goldGiven2 = helper.goldGiven2;
		// For example, 1200 stored gold, 350.7 distance, 40 and 10 given adds to 1600.7, which
		// truncates to 1600.
		FPI.endGameGold = (int)( Master.stats.golds + helper.currentDist + helper.goldGiven + helper.goldGiven2 );
		FPI.lastLastFloor = Master.stats.lastFloor;
		FPI.lastFloor = Mathf.Max( LevelEventMonitor.numDoors, Master.stats.lastFloor );
	}

	public static void endGameplay( bool forMenu = false )
	{
		if( helper != null )
		{
			helper.destroy();

			helper = null;
			caller.Destroy();
			// Nulling the field makes the next caller access build a new, empty hub.
			_caller = null;
			PuppetMaster.gameState = ActiveState.Interface;
			PuppetMaster.SetUpdate( null, "updateForPause", ActiveState.Generic );
			
			PuppetMaster.CleanMode( ActiveState.Play );
			
			Pooled.clearPool();
			
			if( forMenu )
				Master.startScene( "dummy" );
		}
	}

	public static void pauseAsked()
	{
		if( canPause )
		{
			pause();
			FPI.instance.onPause();
		}
	}

	public static void pause()
	{
		gameState = ActiveState.Pause;
	}

	public static ActiveState gameState
	{
		get
		{
			return PuppetMaster.gameState;
		}
		set
		{
			PuppetMaster.gameState = value;
		}
	}

	public static ActiveState playState
	{
		get
		{
			return PuppetMaster.playState;
		}
		set
		{
			PuppetMaster.playState = value;
		}
	}

	public static void resumeAsked()
	{
		if( canPause )
		{
			resume();
			FPI.instance.onResume();
		}
	}

	public static void resume()
	{
		caller.Call( "resumeGame" );
		// Listeners for "resumeGame" run while the state is still Pause.
		gameState = playState;
	}

	private static bool _canPause = true;

	public static bool canPause
	{
		get
		{
			return _canPause;
		}
		// Setting the flag also adds or removes the per-frame pause poll.
		set
		{
			if( value )
			{
				PuppetMaster.SetUpdate( update, "updateForPause", ActiveState.Generic );
			}
			else
			{
				PuppetMaster.SetUpdate( null, "updateForPause", ActiveState.Generic );
			}
			_canPause = value;
		}
	}
}
