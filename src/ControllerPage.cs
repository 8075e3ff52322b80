using UnityEngine;

/// <summary>
/// Controller navigation of a page: the axes move the selection among its items, which get
/// "highlight" and "unhighlight", and Confirm sends "select" to the selected one.
/// </summary>
public class ControllerPage : MonoBehaviour
{
	/// <summary>
	/// The way of the last move: "left", "right", "up" or "down".
	/// </summary>
	public static string lastPressed;

	public GameObject[] items = new GameObject[0];
	public int selected;
	private bool disabled;

	public void onInput( string axis, int value )
	{
		if( disabled || items.Length == 0 )
			return;
		if( axis == "Horizontal" || axis == "Shoulders" )
		{
			lastPressed = value < 0 ? "left" : "right";
			move( value );
		}
		else if( axis == "Vertical" )
		{
			lastPressed = value < 0 ? "up" : "down";
			move( value );
		}
		else if( axis == "Confirm" && value > 0 )
			items[selected].SendMessage( "select", null, SendMessageOptions.DontRequireReceiver );
	}

	public void disable()
	{
		disabled = true;
	}

	public void enable()
	{
		disabled = false;
	}

	/// <summary>
	/// Moves off a selected item that can no longer be pressed.
	/// </summary>
	public void checkIfSelectedButtonIsAvailable()
	{
		if( !available( items[selected] ) && !move( 1 ) )
			move( -1 );
	}

	private void onShow()
	{
		if( items.Length > 0 )
			items[selected].SendMessage( "highlight", null, SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// To the nearest available item that way, if there is one; says whether it moved.
	/// </summary>
	private bool move( int way )
	{
		for( int i = selected + way; i >= 0 && i < items.Length; i += way )
		{
			if( available( items[i] ) )
			{
				items[selected].SendMessage( "unhighlight", null, SendMessageOptions.DontRequireReceiver );
				selected = i;
				items[selected].SendMessage( "highlight", null, SendMessageOptions.DontRequireReceiver );
				return true;
			}
		}
		return false;
	}

	private static bool available( GameObject item )
	{
		Button button = item.GetComponent<Button>();
		return item.activeInHierarchy && ( button == null || button.available && button.enabled );
	}
}
