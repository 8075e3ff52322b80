using UnityEngine;

/// <summary>
/// The controller's axes and buttons, read through the engine's input under their names.
/// </summary>
public static class MultiPlayerInterface
{
	public static float GetAxisStatic( ControllerAxis axis )
	{
		return Input.GetAxis( axis.ToString() );
	}

	public static bool GetButtonStatic( ControllerButton button )
	{
		return Input.GetButton( button.ToString() );
	}
}
