using UnityEngine;

/// <summary>
/// A particle that falls: forceY is added to its vertical speed on each update.
/// </summary>
public class NormalParticle : BaseParticle
{
	[SerializeField]
	protected float forceY = -.5f;

	public override bool update()
	{
		vY += forceY;
		return base.update();
	}
}
