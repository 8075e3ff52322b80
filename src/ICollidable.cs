using UnityEngine;

/// <summary>
/// Receives the collisions that its ColliderContainers hand over: the other object, the layer of
/// the container that was touched and the bounds of what touched it.
/// </summary>
public interface ICollidable
{
	void enterCollision( GameObject other, string layerName, Bounds bounds );
}
