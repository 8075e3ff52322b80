using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// The per-object version of PuppetMaster: updates and waits by id that run only while its state
/// runs, named tweens, and listening on the Caller that SetCaller gave its state.
/// </summary>
public class Puppet : MonoBehaviour
{
	private static Dictionary<ActiveState, Caller> callers = new Dictionary<ActiveState, Caller>();

	public ActiveState state = ActiveState.Play;

	private Dictionary<string, Action> updates = new Dictionary<string, Action>();
	private Dictionary<string, KeyValuePair<Action, int>> waits = new Dictionary<string, KeyValuePair<Action, int>>();
	private Dictionary<string, Tweener> tweens = new Dictionary<string, Tweener>();
	private bool waitsSuspended;
	private bool _visible = true;

	public static void SetCaller( ActiveState mode, Caller caller )
	{
		callers[mode] = caller;
	}

	/// <summary>
	/// Shows or hides every renderer of the object and its children.
	/// </summary>
	public bool visible
	{
		get { return _visible; }
		set
		{
			_visible = value;
			foreach( Renderer r in GetComponentsInChildren<Renderer>( true ) )
				r.enabled = value;
		}
	}

	public void SetUpdate( Action update, string id )
	{
		if( update == null )
			updates.Remove( id );
		else
			updates[id] = update;
	}

	public void WaitToDo( Action todo, int frames, string id )
	{
		waits[id] = new KeyValuePair<Action, int>( todo, frames );
	}

	public void SuspendWaitToDo()
	{
		waitsSuspended = true;
	}

	public void ResumeWaitToDo()
	{
		waitsSuspended = false;
	}

	public void Listen( string signal, Action action )
	{
		callers[state].Listen( signal, action );
	}

	public void CancelListen( string signal, Action action )
	{
		callers[state].CancelListen( signal, action );
	}

	/// <summary>
	/// Starts a tween under that id, in place of the one that had it.
	/// </summary>
	public void Tween( object target, float duration, TweenParms parms, string id )
	{
		Tween( HOTween.To( target, duration, parms ), id );
	}

	/// <summary>
	/// Kills the tween under that id and keeps the new one there; null leaves none.
	/// </summary>
	public void Tween( Tweener tween, string id )
	{
		Tweener old;
		if( tweens.TryGetValue( id, out old ) && old != tween )
			old.Kill();
		if( tween == null )
			tweens.Remove( id );
		else
			tweens[id] = tween;
	}

	public Tweener GetTween( string id )
	{
		Tweener tween;
		tweens.TryGetValue( id, out tween );
		return tween;
	}

	private void Update()
	{
		if( state != ActiveState.Generic && state != PuppetMaster.gameState )
			return;
		foreach( string id in updates.Keys.ToArray() )
		{
			Action update;
			if( updates.TryGetValue( id, out update ) )
				update();
		}
		if( waitsSuspended )
			return;
		foreach( string id in waits.Keys.ToArray() )
		{
			KeyValuePair<Action, int> wait;
			if( !waits.TryGetValue( id, out wait ) )
				continue;
			if( wait.Value <= 0 )
			{
				waits.Remove( id );
				wait.Key();
			}
			else
				waits[id] = new KeyValuePair<Action, int>( wait.Key, wait.Value - 1 );
		}
	}
}
