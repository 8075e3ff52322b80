using UnityEngine;

/// <summary>
/// A pooled thing that moves by its speed, in units a frame, while its Puppet's state runs.
/// </summary>
[RequireComponent( typeof( Puppet ) )]
public class BasicSimpleEntity : MonoBehaviour
{
	protected Puppet pup;
	protected Transform myTrans;

	public float vX;
	public float vY;
	public float vZ;

	public virtual void init()
	{
		pup = GetComponent<Puppet>();
		myTrans = transform;
		pup.SetUpdate( update, "mainUpdate" );
	}

	public virtual void update()
	{
		myTrans.position = myTrans.position + new Vector3( vX, vY, vZ );
	}
}
