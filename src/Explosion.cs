using UnityEngine;

/// <summary>
/// A bomb's blast: on the frame after init2 it shakes the camera and hurts the live enemies within
/// radius, and half a second later it goes back to the pool.
/// </summary>
[RequireComponent( typeof( Puppet ) )]
public class Explosion : MonoBehaviour
{
	public int damage;
	public MainChar myMaster;
	public bool fromBomb;
	public float radius = 500;

	/// <summary>
	/// The blast waits a frame because the bomb sets up the kill count after calling this.
	/// </summary>
	public void init2()
	{
		Puppet pup = GetComponent<Puppet>();
		pup.WaitToDo( blow, 0, "blow" );
		pup.WaitToDo( end, 30, "end" );
	}

	private void blow()
	{
		GameMaster.camShaker.shake( 10 );
		foreach( BasicEnemy enemy in BasicEnemy.around( transform.position, radius ) )
			if( enemy.getHurt( damage, "bomb" ) && fromBomb )
				Powerup.addOnBlast();
	}

	private void end()
	{
		GameMaster.camShaker.stopShake();
		GetComponent<Pooled>().pool();
	}
}
