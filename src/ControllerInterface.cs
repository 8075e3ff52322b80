/*
 * Each frame while not frozen, reads the controller through MultiPlayerInterface and reduces every
 * control group to a small integer (stick plus d-pad, shoulders, face buttons, start/system). An
 * event fires only when a value becomes nonzero and differs from the previous frame, so a held
 * input fires once. Events go to a ControllerPage on the same object when there is one, otherwise
 * to SendMessage. The static frozen flag pauses every instance at once, and the last-seen values
 * stay as they were while frozen.
 */
using UnityEngine;

public class ControllerInterface : MonoBehaviour
{
	private static bool frozen = false;
	
	private ControllerPage page;

	void Start ()
	{
	    // Null when the object has no ControllerPage, which sends every event through SendMessage
	    // instead.
	    page = GetComponent<ControllerPage>();
	}

	void Update ()
	{
		if (!frozen) {
			// Stick and d-pad are summed, scaled by 0.75 and rounded: a stick reading of 1.0 gives
			// 0.75, which becomes 1, and 0.6 gives 0.45, which becomes 0. Stick and d-pad both at
			// 1.0 give 1.5, which Mathf.RoundToInt turns into 2.
			int currentHorizontalAxis = Mathf.RoundToInt ((MultiPlayerInterface.GetAxisStatic (ControllerAxis.LX) +
			MultiPlayerInterface.GetAxisStatic (ControllerAxis.DX)) * 0.75f);
			int currentVerticalAxis = Mathf.RoundToInt ((MultiPlayerInterface.GetAxisStatic (ControllerAxis.LY) +
			MultiPlayerInterface.GetAxisStatic (ControllerAxis.DY)) * 0.75f);
			// LB counts -1 and RB counts +1, so holding both cancels to 0 and sends nothing.
			int currentShoulderAxis = (MultiPlayerInterface.GetButtonStatic (ControllerButton.LB) ? -1 : 0) + (MultiPlayerInterface.GetButtonStatic (ControllerButton.RB) ? 1 : 0);
			int currentYAxis = MultiPlayerInterface.GetButtonStatic (ControllerButton.Y) ? 1 : 0;
			// A counts +1 and B counts -1 on one "Confirm" channel, so pressing both together
			// sends nothing.
			int currentABAxis = (MultiPlayerInterface.GetButtonStatic (ControllerButton.A) ? 1 : 0) + (MultiPlayerInterface.GetButtonStatic (ControllerButton.B) ? -1 : 0);
			int currentXAxis = MultiPlayerInterface.GetButtonStatic (ControllerButton.X) ? 1 : 0;
			
			// START and SYS share one value, so either button alone sends "SYS2".
			int currentSysAxis = MultiPlayerInterface.GetButtonStatic(ControllerButton.START) || MultiPlayerInterface.GetButtonStatic(ControllerButton.SYS) ? 1 : 0;
			
			// Moving from -1 straight to 1 fires, because only a change to a nonzero value is
			// required. Returning to 0 never fires.
			if (currentHorizontalAxis != 0 && currentHorizontalAxis != lastHorizontalAxis) {
				if (page) {
	    			page.onInput("Horizontal", currentHorizontalAxis);
	    		} else {
	    			gameObject.SendMessage ("Horizontal", currentHorizontalAxis, SendMessageOptions.DontRequireReceiver);
				}
	    		}
	    		
 			if (currentVerticalAxis != 0 && currentVerticalAxis != lastVerticalAxis) {
	    			if (page) {
	    			// The page receives the vertical value with its sign flipped, while the
	    			// SendMessage path receives it unflipped.
	    			page.onInput("Vertical", currentVerticalAxis*-1);
	    		} else {
	    				SendMessage ("Vertical", currentVerticalAxis, SendMessageOptions.DontRequireReceiver);
					}
	    		}
	    		
  			if (currentShoulderAxis != 0 && currentShoulderAxis != lastShoulderAxis) {
	    			if (page) {
	    			page.onInput("Shoulders", currentShoulderAxis);
	    		} else {
	    				SendMessage ("Shoulders", currentShoulderAxis, SendMessageOptions.DontRequireReceiver);
					}
	    		}
	    		
	    	// The Y button goes out under the name "Start" and is tracked in lastPauseAxis.
	    	if (currentYAxis != 0 && currentYAxis != lastPauseAxis) {
	    			if (page) {
	    			page.onInput("Start", currentYAxis);
	    		} else {
	    				SendMessage ("Start", currentYAxis, SendMessageOptions.DontRequireReceiver);
					}
			}
			
	    		if(currentABAxis != 0 && currentABAxis != lastConfirmAxis){
	    			if (page) {
	    			page.onInput("Confirm", currentABAxis);
	    		} else {
	    				SendMessage("Confirm", currentABAxis, SendMessageOptions.DontRequireReceiver);
	    	}
	    }
	    			
	    		if (currentXAxis != 0 && currentXAxis != lastUAxis) {
	    			if (page) {
	    			page.onInput("U1", currentXAxis);
	    		} else {
	    				SendMessage ("U1", currentXAxis, SendMessageOptions.DontRequireReceiver);
	    	}
	    }
	    
	    if (currentSysAxis != 0 && currentSysAxis != lastSysAxis) {
					if (page) {
	    			page.onInput("SYS2", currentSysAxis);
	    		} else {
	    				SendMessage("SYS2", currentSysAxis, SendMessageOptions.DontRequireReceiver);
	    	}
	    }

 
				// These are stored only after every dispatch, so the comparisons above see the
				// previous frame.
				lastSysAxis = currentSysAxis;
 	    		lastShoulderAxis = currentShoulderAxis;
				lastPauseAxis = currentYAxis;
				lastConfirmAxis = currentABAxis;
				lastHorizontalAxis = currentHorizontalAxis;
				lastVerticalAxis = currentVerticalAxis;
				lastPauseAxis = currentYAxis;
				lastUAxis = currentXAxis;
			}
	}
	
	/// <summary>
	/// Last dispatched-frame values, starting at 0, so the first nonzero input after Start always
	/// fires.
	/// </summary>
	private int lastHorizontalAxis;
	
	private int lastShoulderAxis;
	
	private int lastVerticalAxis;
	
	private int lastPauseAxis;
	
	private int lastConfirmAxis;
	
	private int lastUAxis;
	
	private int lastSysAxis;
	
	
	private Vector2 convertRawJoystickCoordinates(float x, float y, float deadzoneRadius)
	{
		Vector2 perfectCoordinates = new Vector2 (x, y)
	;
	return perfectCoordinates;
	}
	
	// simply checks if the joystick coordinates are in the circular deadzone (coordinates relative to the center of the joystick will be: x*~0, y*~0)
	// it receives as parameters x, y, and the deadzone radius. 
	// it returns false if coordinates are outside the central deadzone , true if inside
	private bool testIfRawCoordinatesAreInDeadzone(float x, float y, float radius){
		// The comparison is strict, so a point exactly on the radius counts as outside, and a
		// radius of 0 never matches.
		float length = Mathf.Sqrt (x * x + y * y);
		return length < radius;
	}
	
	/// <summary>
	/// Static, so this stops input handling on every ControllerInterface in the scene.
	/// </summary>
	internal static void freeze(){
		frozen = true;
	}
	
	internal static void unFreeze(){
		frozen = false;
	}
}
