using System;

/// <summary>
/// The full-screen transition: its Timeline closes the screen, runs todo at the "transit" event,
/// opens it again and the page hides at the end.
/// </summary>
public class Transition : Page
{
	public Action todo;

	protected override void Awake()
	{
		base.Awake();
		Timeline anim = GetComponent<Timeline>();
		anim.caller.Listen( "transit", transit );
		anim.caller.Listen( "timelineStop", () => hide( true ) );
	}

	private void transit()
	{
		Action act = todo;
		todo = null;
		if( act != null )
			act();
	}
}
