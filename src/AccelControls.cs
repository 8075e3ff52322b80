/*
 * Turns device tilt into an x/y steering vector, with a dead zone and a response that is clamped.
 */
using UnityEngine;

public class AccelControls : MonoBehaviour
{
	public static Vector3 value
	{
		get
		{
			Vector3 accel = Input.acceleration;
			accel.z = 0f;
			if( accel.magnitude < 0.05f )
			{
				accel.Set( 0, 0, 0 );
			}
			else
			{
				// Signed square times 14: a tilt of 0.2 gives 0.56, and about 0.27 already reaches
				// the clamp at 1.
				accel.x *= 14 * Mathf.Abs( accel.x );
				accel.y *= 14 * Mathf.Abs( accel.y );
				accel.x = Mathf.Clamp( accel.x, -1, 1 );
				accel.y = Mathf.Clamp( accel.y, -1, 1 );
			}
			return accel;
		}
	}
	
}
