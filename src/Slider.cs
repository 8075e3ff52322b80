using UnityEngine;

/// <summary>
/// A slider from 0 to 1 that moves its "knob" child and calls the FPI method that it names, with
/// itself, on each change that is not silent.
/// </summary>
public class Slider : UI
{
	public string action;
	public float percent;
	public float length = 300;

	public void changeValue( float value, bool silent = false )
	{
		percent = Mathf.Clamp( value, 0, 1 );
		Transform knob = transform.FindChild( "knob" );
		if( knob != null )
			knob.localPosition = new Vector3( percent * length, 0, 0 );
		if( !silent )
			call( action );
	}
}
