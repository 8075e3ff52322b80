using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Throws its NormalParticle children out from where it stands and moves them on each frame of its
/// Puppet's state. A particle that leaves the screen is hidden; when none is left the explosion
/// stops.
/// </summary>
[RequireComponent( typeof( Puppet ) )]
public class NormalParticleExplosion : MonoBehaviour
{
	public float speed = 12;

	private List<NormalParticle> flying = new List<NormalParticle>();
	private bool poolWhenDone;

	/// <summary>
	/// straight throws them upward in a narrow sheaf, otherwise they fan out to both sides.
	/// poolWhenDone puts the explosion back in the pool once it stops.
	/// </summary>
	public void explode( bool straight, bool poolWhenDone )
	{
		float spread = straight ? .1f : .5f;
		throwOut( poolWhenDone, ( i, count ) => new Vector3( Random.Range( -speed, speed ) * spread, Random.Range( speed * .5f, speed ), 0 ) );
	}

	/// <summary>
	/// Starts every particle from the centre at velocity( its index, the number of particles ).
	/// </summary>
	protected void throwOut( bool poolWhenDone, System.Func<int, int, Vector3> velocity )
	{
		this.poolWhenDone = poolWhenDone;
		flying.Clear();
		NormalParticle[] all = GetComponentsInChildren<NormalParticle>( true );
		for( int i = 0; i < all.Length; i++ )
		{
			Vector3 v = velocity( i, all.Length );
			all[i].vX = v.x;
			all[i].vY = v.y;
			all[i].transform.localPosition = Vector3.zero;
			all[i].gameObject.SetActive( true );
			flying.Add( all[i] );
		}
		GetComponent<Puppet>().SetUpdate( update, "particles" );
	}

	private void update()
	{
		foreach( NormalParticle p in flying.ToArray() )
		{
			if( !p.update() )
			{
				p.gameObject.SetActive( false );
				flying.Remove( p );
			}
		}
		if( flying.Count == 0 )
			stop();
	}

	/// <summary>
	/// Hides the particles still flying and stops moving them.
	/// </summary>
	public void stop()
	{
		GetComponent<Puppet>().SetUpdate( null, "particles" );
		foreach( NormalParticle p in flying )
			p.gameObject.SetActive( false );
		flying.Clear();
		if( poolWhenDone )
			GetComponent<Pooled>().pool();
	}
}
