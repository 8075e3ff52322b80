using System;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Slides its page in from showStartPosition and out to hidePosition, both offsets from the
/// page's place.
/// </summary>
public class Tween2PhasesPageAddon : MonoBehaviour
{
	public Vector3 hidePosition;
	public Vector3 showStartPosition;
	public float duration = .4f;

	private Vector3 place;
	private Tweener tween;

	private void Awake()
	{
		place = transform.localPosition;
	}

	public void slideIn( bool instant )
	{
		transform.localPosition = instant ? place : place + showStartPosition;
		slide( place, null );
	}

	public void slideOut( Action done )
	{
		slide( place + hidePosition, done );
	}

	private void slide( Vector3 to, Action done )
	{
		if( tween != null )
			tween.Kill();
		tween = HOTween.To( transform, duration, new TweenParms().Ease( EaseType.EaseInOutQuad ).Prop( "localPosition", to ).OnComplete( () =>
		{
			if( done != null )
				done();
		} ) );
	}
}
