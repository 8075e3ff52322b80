using UnityEngine;

/// <summary>
/// Shakes its object, the gameplay camera's parent, around where it rests until stopShake; the
/// shaking holds still while the game is not playing.
/// </summary>
public class Shaker : MonoBehaviour
{
	private Vector3 rest;
	private float strength;

	public void shake( float strength )
	{
		if( this.strength == 0 )
			rest = transform.localPosition;
		this.strength = strength;
	}

	public void stopShake()
	{
		if( strength > 0 )
			transform.localPosition = rest;
		strength = 0;
	}

	private void Update()
	{
		if( strength > 0 && PuppetMaster.gameState == ActiveState.Play )
			transform.localPosition = rest + new Vector3( Random.Range( -strength, strength ), Random.Range( -strength, strength ), 0 );
	}
}
