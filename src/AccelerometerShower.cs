/*
 * Moves a child named "dot" away from its starting local position by the tilt times amp, showing
 * either raw acceleration or the shaped AccelControls value.
 */
using UnityEngine;

public class AccelerometerShower : MonoBehaviour
{
	private Transform dot;
	private Vector3 start;
	[SerializeField]
	private float amp;
	[SerializeField]
	private bool raw;
	
	private void Start()
	{
		dot = transform.FindChild( "dot" );
		start = dot.transform.localPosition;
	}
	
	private void Update()
	{
		Vector3 target;
		if( raw )
			target = Input.acceleration;
		else
			target = AccelControls.value;
		Vector3 newPos = new Vector3();
		newPos.x = target.x * amp;
		newPos.y = target.y * amp;
		newPos += start;
		dot.transform.localPosition = newPos;
	}
}
