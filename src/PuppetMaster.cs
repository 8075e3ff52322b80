using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's frame scheduler. Each frame it runs the updates and the waits of Generic, then those
/// of the current gameState, so the work of a state stops while another state is current.
/// </summary>
public static class PuppetMaster
{
	public static ActiveState gameState = ActiveState.Interface;
	public static ActiveState playState = ActiveState.Play;

	private class Wait
	{
		public Action todo;
		public int frames;
		public string id;
	}

	private static Dictionary<ActiveState, Dictionary<string, Action>> updates = new Dictionary<ActiveState, Dictionary<string, Action>>();
	private static Dictionary<ActiveState, List<Wait>> waits = new Dictionary<ActiveState, List<Wait>>();
	private static GameObject driver;

	/// <summary>
	/// Runs todo after that many frames, in Generic.
	/// </summary>
	public static void WaitToDo( Action todo, int frames )
	{
		WaitToDo( todo, frames, null, ActiveState.Generic );
	}

	public static void WaitToDo( Action todo, int frames, ActiveState mode )
	{
		WaitToDo( todo, frames, null, mode );
	}

	/// <summary>
	/// A wait with an id replaces the one that had it.
	/// </summary>
	public static void WaitToDo( Action todo, int frames, string id, ActiveState mode )
	{
		drive();
		if( id != null )
			StopWaitToDo( id, mode );
		waitsOf( mode ).Add( new Wait { todo = todo, frames = frames, id = id } );
	}

	public static void StopWaitToDo( string id, ActiveState mode )
	{
		waitsOf( mode ).RemoveAll( w => w.id == id );
	}

	/// <summary>
	/// Runs update every frame under that id; null removes it.
	/// </summary>
	public static void SetUpdate( Action update, string id, ActiveState mode )
	{
		drive();
		if( update == null )
			updatesOf( mode ).Remove( id );
		else
			updatesOf( mode )[id] = update;
	}

	public static void CleanMode( ActiveState mode )
	{
		updates.Remove( mode );
		waits.Remove( mode );
	}

	private static Dictionary<string, Action> updatesOf( ActiveState mode )
	{
		if( !updates.ContainsKey( mode ) )
			updates[mode] = new Dictionary<string, Action>();
		return updates[mode];
	}

	private static List<Wait> waitsOf( ActiveState mode )
	{
		if( !waits.ContainsKey( mode ) )
			waits[mode] = new List<Wait>();
		return waits[mode];
	}

	private static void drive()
	{
		if( !driver )
		{
			driver = new GameObject( "PuppetMaster" );
			driver.AddComponent<Driver>();
			UnityEngine.Object.DontDestroyOnLoad( driver );
		}
	}

	private static void run( ActiveState mode )
	{
		foreach( string id in updatesOf( mode ).Keys.ToArray() )
		{
			Action update;
			if( updatesOf( mode ).TryGetValue( id, out update ) )
				update();
		}
		foreach( Wait w in waitsOf( mode ).ToArray() )
		{
			if( waitsOf( mode ).Contains( w ) && w.frames-- <= 0 )
			{
				waitsOf( mode ).Remove( w );
				w.todo();
			}
		}
	}

	private class Driver : MonoBehaviour
	{
		private void Update()
		{
			ActiveState current = gameState;
			run( ActiveState.Generic );
			if( current != ActiveState.Generic )
				run( current );
		}
	}
}
