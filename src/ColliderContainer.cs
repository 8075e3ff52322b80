/*
 * Forwards trigger hits on this collider to an ICollidable mediator, passing this object's layer
 * name and the other collider's bounds.
 */
using UnityEngine;

/**
 * Simplification of a sprite collider
 */
public class ColliderContainer : MonoBehaviour
{
	public MonoBehaviour mediator;
	private ICollidable _mediator;

	private void Awake()
	{
		// The inspector field must hold a component that implements ICollidable, or this cast
		// throws.
		_mediator = (ICollidable)mediator;
	}

	public void setMediator( ICollidable mediator )
	{
		_mediator = mediator;
		this.mediator = (MonoBehaviour)mediator;
	}

	/**
	 * Just send the collision to the mediator function  
	 */
	private void OnTriggerEnter( Collider other )
	{
		ColliderContainer oc = other.GetComponent<ColliderContainer>();
		if( oc == null )
			_mediator.enterCollision( other.gameObject, LayerMask.LayerToName( gameObject.layer ), other.bounds );
		else
		{
			// Hits between two colliders that share one mediator are dropped; otherwise the other
			// side's mediator object is reported.
			if( oc.mediator != mediator )
				_mediator.enterCollision( oc.mediator.gameObject, LayerMask.LayerToName( gameObject.layer ), other.bounds );
		}
	}
	
}
