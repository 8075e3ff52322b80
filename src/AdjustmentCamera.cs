using UnityEngine;

/// <summary>
/// The screen adjustment of the UI camera: while it runs, the left stick's vertical axis zooms the
/// camera; confirming keeps the zoom in the stats.
/// </summary>
public class AdjustmentCamera : UI
{
	private bool adjusting;

	public void start()
	{
		adjusting = true;
	}

	public void confirm()
	{
		adjusting = false;
		Master.stats.camRatio = GetComponent<tk2dCamera>().zoomScale;
	}

	private void Update()
	{
		if( adjusting )
		{
			tk2dCamera cam = GetComponent<tk2dCamera>();
			cam.zoomScale = Mathf.Clamp( cam.zoomScale + MultiPlayerInterface.GetAxisStatic( ControllerAxis.LY ) * .005f, .8f, 1.2f );
		}
	}
}
