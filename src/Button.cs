/// <summary>
/// A button calls the FPI method that it names, with itself, when it is pressed while enabled and
/// available.
/// </summary>
public class Button : UI
{
	public string action;
	public bool available = true;

	public void invoke()
	{
		if( enabled && available )
			call( action );
	}

	/// <summary>
	/// The controller pressed it.
	/// </summary>
	private void select()
	{
		invoke();
	}
}
