// Stand-in for the HOTween tween library (Holoville.HOTween): a small working replacement that
// tweens float, int, Vector3 and Color fields or properties of any object with the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseOutQuad, EaseInOutQuad, EaseOutCubic }
	public enum LoopType { Restart, Yoyo }
	public enum TweenType { To }

	public class HOTween
	{
		internal static List<Tweener> tweens = new List<Tweener>();
		private static GameObject driver;

		public static Tweener To( object p_target, float p_duration, TweenParms p_parms )
		{
			if( !driver )
			{
				driver = new GameObject( "HOTween" );
				driver.AddComponent<Driver>();
				UnityEngine.Object.DontDestroyOnLoad( driver );
			}
			Tweener t = new Tweener( p_target, p_duration, p_parms );
			tweens.Add( t );
			return t;
		}

		private class Driver : MonoBehaviour
		{
			private void Update()
			{
				foreach( Tweener t in tweens.ToArray() )
					t.step( Time.deltaTime );
			}
		}
	}

	public class TweenParms
	{
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal int loops = 1;
		internal LoopType loopType;
		internal TweenDelegate.TweenCallback onUpdate;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Ease( EaseType p_easeType ) { ease = p_easeType; return this; }
		public TweenParms Prop( string p_propName, object p_endVal ) { props.Add( new KeyValuePair<string, object>( p_propName, p_endVal ) ); return this; }
		public TweenParms OnUpdate( TweenDelegate.TweenCallback p_function ) { onUpdate = p_function; return this; }
		public TweenParms OnComplete( TweenDelegate.TweenCallback p_function ) { onComplete = p_function; return this; }
		public TweenParms Loops( int p_loops, LoopType p_loopType ) { loops = p_loops; loopType = p_loopType; return this; }
	}

	public class Tweener
	{
		private readonly object target;
		private TweenParms parms;
		private object[] starts;
		private float elapsed;
		private bool paused;

		public float duration { get; private set; }
		public float timeScale { get; set; } = 1;
		public bool isComplete { get; private set; }

		internal Tweener( object target, float duration, TweenParms parms )
		{
			this.target = target;
			ResetAndChangeParms( TweenType.To, duration, parms );
		}

		/// <summary>
		/// Time elapsed since the start, over all the loops.
		/// </summary>
		public float position
		{
			get { return elapsed; }
			set { elapsed = value; apply(); }
		}

		/// <summary>
		/// Starts again from the values that the target has now.
		/// </summary>
		public void ResetAndChangeParms( TweenType p_tweenType, float p_newDuration, TweenParms p_newParms )
		{
			duration = p_newDuration;
			parms = p_newParms;
			starts = parms.props.Select( p => get( p.Key ) ).ToArray();
			elapsed = 0;
			isComplete = false;
		}

		/// <summary>
		/// p_forceLoopsRestart is ignored and true is always returned; in HOTween the result tells
		/// whether the tween reached its end and completed.
		/// </summary>
		public bool GoToAndPlay( float p_time, bool p_forceLoopsRestart )
		{
			paused = false;
			position = p_time;
			return true;
		}

		public void Pause() { paused = true; }
		public void Play() { paused = false; }

		public void Kill()
		{
			HOTween.tweens.Remove( this );
		}

		internal void step( float dt )
		{
			if( paused || isComplete )
				return;
			elapsed += dt * timeScale;
			apply();
			if( parms.onUpdate != null )
				parms.onUpdate();
			if( isComplete )
			{
				Kill();
				if( parms.onComplete != null )
					parms.onComplete();
			}
		}

		private void apply()
		{
			int loop = duration <= 0 ? 0 : (int)( elapsed / duration );
			float t = duration <= 0 ? 1 : elapsed / duration - loop;
			if( parms.loops >= 0 && loop >= parms.loops )
			{
				isComplete = true;
				loop = parms.loops - 1;
				t = 1;
			}
			if( parms.loopType == LoopType.Yoyo && loop % 2 == 1 )
				t = 1 - t;
			t = ease( t );
			for( int i = 0; i < starts.Length; i++ )
				set( parms.props[i].Key, lerp( starts[i], parms.props[i].Value, t ) );
		}

		private float ease( float t )
		{
			switch( parms.ease )
			{
				case EaseType.EaseOutQuad: return -t * ( t - 2 );
				case EaseType.EaseInOutQuad: return t < .5f ? 2 * t * t : -1 + ( 4 - 2 * t ) * t;
				case EaseType.EaseOutCubic: return 1 + ( t - 1 ) * ( t - 1 ) * ( t - 1 );
				default: return t;
			}
		}

		/// <summary>
		/// Only int, float and Vector3 are handled by type; any other start value is cast to Color,
		/// so a Vector2, Quaternion or string member throws here, while HOTween tweens those too.
		/// </summary>
		private static object lerp( object from, object to, float t )
		{
			if( from is int )
				return (int)Math.Round( (int)from + ( Convert.ToSingle( to ) - (int)from ) * t );
			if( from is float )
				return (float)from + ( Convert.ToSingle( to ) - (float)from ) * t;
			if( from is Vector3 )
				return (Vector3)from + ( (Vector3)to - (Vector3)from ) * t;
			Color a = (Color)from, b = (Color)to;
			return new Color( a.r + ( b.r - a.r ) * t, a.g + ( b.g - a.g ) * t, a.b + ( b.b - a.b ) * t, a.a + ( b.a - a.a ) * t );
		}

		private MemberInfo member( string name )
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			return (MemberInfo)target.GetType().GetProperty( name, all ) ?? target.GetType().GetField( name, all );
		}

		private object get( string name )
		{
			MemberInfo m = member( name );
			return m is PropertyInfo ? ( (PropertyInfo)m ).GetValue( target ) : ( (FieldInfo)m ).GetValue( target );
		}

		private void set( string name, object value )
		{
			MemberInfo m = member( name );
			if( m is PropertyInfo )
				( (PropertyInfo)m ).SetValue( target, value );
			else
				( (FieldInfo)m ).SetValue( target, value );
		}
	}
}

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
