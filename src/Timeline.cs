using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays frames, one an engine frame, that pose the named children and run instructions. A label
/// names the frame that its part starts at; that part ends where the next label starts. Reaching
/// the end stops the Timeline and calls "timelineStop" on its caller.
/// </summary>
public class Timeline : MonoBehaviour
{
	public Caller caller = new Caller();

	protected FrameInTransform[][] frames;
	protected Instruction[] instructions;
	protected Dictionary<string, int> labels;

	private int current;
	private int end;
	private bool playing;

	protected virtual void Awake()
	{
		getFile();
	}

	/// <summary>
	/// Fills frames, instructions and labels; a Timeline of its own has none.
	/// </summary>
	protected virtual void getFile()
	{
		frames = new FrameInTransform[0][];
		instructions = new Instruction[0];
		labels = new Dictionary<string, int>();
	}

	private int length
	{
		get { return Math.Max( frames.Length, instructions.Length ); }
	}

	public void Play()
	{
		playing = true;
		end = length;
	}

	public void Play( string label )
	{
		current = labels[label];
		playing = true;
		end = labels.Values.Where( f => f > current ).DefaultIfEmpty( length ).Min();
	}

	/// <summary>
	/// Goes back to the first frame and stops there.
	/// </summary>
	public void Stop()
	{
		Stop( 0 );
	}

	public void Stop( int frame )
	{
		playing = false;
		current = frame;
		pose( frame );
	}

	public void Stop( string label )
	{
		Stop( labels[label] );
	}

	private void Update()
	{
		if( !playing )
			return;
		if( current >= end )
		{
			playing = false;
			caller.Call( "timelineStop" );
			return;
		}
		pose( current );
		Instruction todo = current < instructions.Length ? instructions[current] : null;
		current++;
		if( todo == null )
			return;
		if( todo.type == "sound" )
			AudioController.Play( todo.param );
		else if( todo.type == "event" )
			caller.Call( todo.param );
	}

	private void pose( int frame )
	{
		if( frame >= frames.Length )
			return;
		foreach( FrameInTransform part in frames[frame] )
		{
			Transform t = transform.FindChild( part.name );
			if( t == null )
				continue;
			if( part.position.HasValue )
				t.localPosition = part.position.Value;
			if( part.rotation.HasValue )
				t.localRotation = Quaternion.Euler( part.rotation.Value );
			if( part.scale.HasValue )
				t.localScale = part.scale.Value;
			tk2dBaseSprite sprite = t.GetComponent<tk2dBaseSprite>();
			if( part.color.HasValue && sprite != null )
				sprite.color = part.color.Value;
		}
	}
}
