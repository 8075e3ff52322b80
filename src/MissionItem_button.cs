using UnityEngine;

/// <summary>
/// The skip button of a mission stripe: the page's controller navigation selects and presses it,
/// and it hands that on to its stripe.
/// </summary>
public class MissionItem_button : MonoBehaviour
{
	private MissionStripeController controller;

	public void init( MissionStripeController controller )
	{
		this.controller = controller;
	}

	private void highlight()
	{
		controller.highlight();
	}

	private void unhighlight()
	{
		controller.unhighlight();
	}

	private void select()
	{
		controller.select();
	}
}
