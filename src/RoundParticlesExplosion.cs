using UnityEngine;

/// <summary>
/// A burst that throws its particles out in a circle, evenly spaced, and goes back to the pool once
/// they are gone.
/// </summary>
public class RoundParticlesExplosion : NormalParticleExplosion
{
	public void explode()
	{
		throwOut( true, ( i, count ) => Quaternion.Euler( new Vector3( 0, 0, 360f * i / count ) ) * new Vector3( speed, 0, 0 ) );
	}
}
