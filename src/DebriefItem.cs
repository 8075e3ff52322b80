using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// A princess or item card of the debrief: flat until its floor is reached, then it turns over.
/// </summary>
public class DebriefItem : UI
{
	public void notYetAppeared()
	{
		transform.localScale = new Vector3( 0, 1, 1 );
	}

	public void appeared()
	{
		transform.localScale = new Vector3( 1, 1, 1 );
	}

	public void appear()
	{
		HOTween.To( transform, .2f, new TweenParms().Ease( EaseType.EaseOutCubic ).Prop( "localScale", new Vector3( 1, 1, 1 ) ) );
	}
}
