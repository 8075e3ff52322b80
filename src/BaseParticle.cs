/*
 * Base for particles: each update call moves and spins the particle by per-call velocities in its
 * parent's space, then reports whether it is still on screen.
 */
using UnityEngine;

public class BaseParticle : MonoBehaviour
{
	public static Camera particleCam;

	protected Transform par;

	private float maxX;
	private float maxY;

	public float vY;
	public float vX;
	public float vR;

	protected Transform myTrans;

	private void Start()
	{
		// particleCam must be assigned before any particle starts, because the screen bounds are
		// read from it only once here.
		maxX = particleCam.pixelWidth + 30;
		maxY = particleCam.pixelHeight + 30;
		par = transform.parent;
		myTrans = transform;
	}
	
	public virtual bool update()
	{
		myTrans.Translate( vX, vY, 0f, par );
		myTrans.Rotate( 0f, 0f, vR );
		Vector3 pos = particleCam.WorldToScreenPoint( myTrans.position );
		// Inside means within a 30-pixel margin around the screen.
		return ( pos.x > -30 && pos.x < maxX && pos.y > -30 && pos.y < maxY );
	}
	
}
