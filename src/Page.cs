using System.Linq;
using UnityEngine;

/// <summary>
/// A screen or a part of one. Shown, it is active, slides in with its Tween2PhasesPageAddon, plays
/// its Timeline from the start and gets "onShow"; hidden, it gets "onHide", calls "hide" on its
/// caller and goes inactive once it has slid out.
/// </summary>
public class Page : UI
{
	public Caller caller = new Caller();

	/// <summary>
	/// UI.showGroup and UI.hideGroup show and hide the pages of a group together; shown on its
	/// own, a page takes the place of the others of its group.
	/// </summary>
	public string group;

	public bool shown { get; private set; }

	/// <summary>
	/// Hides the other shown pages of its group first, unless overrideGroup shows it beside them.
	/// </summary>
	public virtual void show( bool overrideGroup = false, bool instant = false )
	{
		if( !overrideGroup && !string.IsNullOrEmpty( group ) )
			foreach( Page other in pages.ToArray() )
				if( other != this && other.group == group )
					other.hide( instant );
		if( shown )
			return;
		shown = true;
		gameObject.SetActive( true );
		Tween2PhasesPageAddon slide = GetComponent<Tween2PhasesPageAddon>();
		if( slide != null )
			slide.slideIn( instant );
		Timeline anim = GetComponent<Timeline>();
		if( anim != null )
		{
			anim.Stop();
			anim.Play();
		}
		SendMessage( "onShow", instant, SendMessageOptions.DontRequireReceiver );
	}

	public void hide( bool instant = false )
	{
		if( !shown )
			return;
		shown = false;
		SendMessage( "onHide", null, SendMessageOptions.DontRequireReceiver );
		caller.Call( "hide" );
		Tween2PhasesPageAddon slide = GetComponent<Tween2PhasesPageAddon>();
		if( slide != null && !instant )
			slide.slideOut( () => gameObject.SetActive( shown ) );
		else
			gameObject.SetActive( false );
	}
}
