using UnityEngine;

/// <summary>
/// Shows its object's shadow, the child "shadow", while the object is in use.
/// </summary>
public class ShadowCaster : MonoBehaviour
{
	public void start()
	{
		shadow.enabled = true;
	}

	public void disable()
	{
		shadow.enabled = false;
	}

	private Renderer shadow
	{
		get { return transform.FindChild( "shadow" ).renderer; }
	}
}
