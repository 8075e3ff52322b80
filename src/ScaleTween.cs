/*
 * Start saves the resting scale and loops a yoyo tween toward it times amount; disable kills the
 * tween and restores that scale.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Makes its object pulse until disabled.
/// </summary>
public class ScaleTween : MonoBehaviour
{
	/// <summary>
	/// At 1.1, each peak is a tenth larger.
	/// </summary>
	public float amount = 1.1f;
	private Tweener pulse;
	private Vector3 size;

	private void Start()
	{
		size = transform.localScale;
		pulse = HOTween.To( transform, .5f, new TweenParms().Ease( EaseType.EaseInOutQuad ).Prop( "localScale", size * amount ).Loops( -1, LoopType.Yoyo ) );
	}

	public void disable()
	{
		if( pulse != null )
		{
			pulse.Kill();
			transform.localScale = size;
		}
		enabled = false;
	}
}
