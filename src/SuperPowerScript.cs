/*
 * Makes a character's sprites flash while a potion effect runs. StartPotion gives each body sprite
 * (all except rockets, feet, gloves, flame and the boost clone) an endless yoyo color tween toward
 * colors[level]. Each tween is stored on the Puppet as "potionFlash" plus the sprite name.
 * StartPotionFade restarts those tweens from black at six times the speed, and StopPotion, Suspend
 * and Resume act only while potioning is true.
 */
using UnityEngine;

public class SuperPowerScript : MonoBehaviour
{
	private tk2dBaseSprite[] whatIControl;

	[SerializeField]
	public Color[] colors;

	private Puppet pup;

	private bool potioning;

	private int level;

	private void Start()
	{
		// Sprites are collected once here, so children added later are not controlled.
		whatIControl = GetComponentsInChildren<tk2dBaseSprite>();
		pup = GetComponent<Puppet>();
	}

	public void StartPotion( int level )
	{
		potioning = true;
		this.level = level;

		foreach( tk2dBaseSprite s in whatIControl )
		{
			if( s.name.IndexOf( "rocket" ) == -1 &&
				s.name != "feet" &&
				s.name != "gloves" &&
				s.name != "flame" && 
				s.name != "boost(Clone)" )
			{
				// Level 6 starts from black and other levels from white; colors must have more
				// than level entries.
				if( level != 6 )
					s.color = new Color( 1f, 1f, 1f, 1f );
				else
					s.color = new Color( 0f, 0f, 0f, 1f );
				pup.Tween( s, .35555556f,
					new Holoville.HOTween.TweenParms()
						.Ease( Holoville.HOTween.EaseType.EaseInOutQuad )
						.Prop( "color", colors[level] )
						.Loops( -1, Holoville.HOTween.LoopType.Yoyo ),
					"potionFlash" + s.name );
				pup.GetTween( "potionFlash" + s.name ).GoToAndPlay( 0, true );
			}
		}
	}
	
	public void StartPotionFade()
	{
		foreach( tk2dBaseSprite s in whatIControl )
		{
			if( s.name.IndexOf( "rocket" ) == -1 &&
				s.name != "feet" &&
				s.name != "gloves" &&
				s.name != "flame" && 
				s.name != "boost(Clone)" )
			{
				Holoville.HOTween.Tweener t = pup.GetTween( "potionFlash" + s.name );
				// The position is saved before the reset and restored after it, so the flash keeps
				// its phase while switching to a black start.
				float time = t.position;
				s.color = new Color( 0f, 0f, 0f, 1f );
				t.ResetAndChangeParms(
					Holoville.HOTween.TweenType.To,
					t.duration,
					new Holoville.HOTween.TweenParms()
						.Ease( Holoville.HOTween.EaseType.EaseInOutQuad )
						.Prop( "color", colors[level] )
						.Loops( -1, Holoville.HOTween.LoopType.Yoyo ) );
				t.position = time;
				// Six times faster: a half-cycle of about 0.356 s becomes about 0.059 s.
				t.timeScale *= 6;
			}
		}
	}

	public void StopPotion()
	{
		if( potioning )
		{
			foreach( tk2dBaseSprite s in whatIControl )
			{
				if( s.name.IndexOf( "rocket" ) == -1 &&
					s.name != "feet" &&
					s.name != "gloves" &&
					s.name != "flame" && 
					s.name != "boost(Clone)" )
				{
					s.color = new Color( 0f, 0f, 0f, 1f );
					pup.Tween( null, "potionFlash" + s.name );
				}
			}
			potioning = false;
		}
	}

	public void Suspend()
	{
		if( potioning )
		{
			foreach( tk2dBaseSprite s in whatIControl )
			{
				if( s.name.IndexOf( "rocket" ) == -1 &&
					s.name != "feet" &&
					s.name != "gloves" &&
					s.name != "flame" && 
					s.name != "boost(Clone)" )
				{
					// Sprites are set to black while the tweens are held, and Resume sets black
					// again before playing.
					s.color = new Color( 0f, 0f, 0f, 1f );
					pup.GetTween( "potionFlash" + s.name ).Pause();
				}
			}
		}
	}

	public void Resume()
	{
		if( potioning )
		{
			foreach( tk2dBaseSprite s in whatIControl )
			{
				if( s.name.IndexOf( "rocket" ) == -1 &&
					s.name != "feet" &&
					s.name != "gloves" &&
					s.name != "flame" && 
					s.name != "boost(Clone)" )
				{
					s.color = new Color( 0f, 0f, 0f, 1f );
					pup.GetTween( "potionFlash" + s.name ).Play();
				}
			}
		}
	}
}
