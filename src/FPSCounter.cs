using UnityEngine;

/// <summary>
/// Shows the average frame rate every half second on a tk2dTextMesh on the same object.
/// </summary>
public class FPSCounter : MonoBehaviour
{
	private tk2dTextMesh display;
 
	private float updateInterval = 0.5F;
 
	private float accum = 0f;
	// FPS accumulated over the interval
 
	private int frames = 0;
	// Frames drawn over the interval
 
	private float timeleft;
	// Left time for current interval
 
	private void Start()
	{
		display = GetComponent<tk2dTextMesh>();
		timeleft = updateInterval;
	}
 
	private void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame's rate is scaled by timeScale; a frame while time is stopped (deltaTime 0) adds 0.
		// For example, 30 frames at 1/60 s fill 0.5 s and show 60.00.
		accum += Time.deltaTime > 0f ? Time.timeScale / Time.deltaTime : 0f;
		++frames;
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{	
			display.text = ( accum / frames ).ToString( "f2" );
			display.Commit();
			
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
	}
	
}
