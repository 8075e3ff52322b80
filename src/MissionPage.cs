using System;
using UnityEngine;

/// <summary>
/// A missions page: its MissionStripe children show the slots, or the achievements. On the
/// debrief it flashes the cleared missions, hides them, shows their replacements, and tells its
/// MissionPageController when each step is over.
/// </summary>
public class MissionPage : Page
{
	public bool achievementPage;
	public bool isDebrief;
	public bool missionsWereHidden;

	private MissionStripe[] stripes;
	private MissionStripe[] renewing = new MissionStripe[0];
	private int pending;

	protected override void Awake()
	{
		base.Awake();
		stripes = GetComponentsInChildren<MissionStripe>( true );
		foreach( MissionStripe stripe in stripes )
			stripe.achievement = achievementPage;
	}

	private void onShow()
	{
		instantUpdate();
		if( isDebrief )
			PuppetMaster.WaitToDo( highlightCleared, 20, ActiveState.Generic );
	}

	public void instantUpdate()
	{
		foreach( MissionStripe stripe in stripes )
			stripe.update( false, false );
	}

	/// <summary>
	/// Each cleared stripe flashes; "onAllHighlighted" once all have finished.
	/// </summary>
	private void highlightCleared()
	{
		pending = Array.FindAll( stripes, s => s.cleared ).Length;
		foreach( MissionStripe stripe in stripes )
			stripe.update( false, true );
	}

	internal void stripeHighlighted()
	{
		if( --pending == 0 )
			SendMessage( "onAllHighlighted" );
	}

	/// <summary>
	/// The cleared missions leave their slots and their stripes play "hide"; then
	/// "onHideCompleteFinished".
	/// </summary>
	public void hideCompleted()
	{
		renewing = Array.FindAll( stripes, s => s.cleared );
		pending = renewing.Length;
		foreach( MissionStripe stripe in renewing )
		{
			stripe.infos.mission = null;
			whenStopped( stripe, "onHideCompleteFinished" );
			stripe.GetComponent<Timeline>().Play( "hide" );
		}
	}

	/// <summary>
	/// The hidden stripes show their new missions; then "onShowCompleteFinished".
	/// </summary>
	public void renewMissions()
	{
		pending = 0;
		foreach( MissionStripe stripe in renewing )
		{
			stripe.update( true, false );
			if( stripe.infos.mission != null )
			{
				pending++;
				whenStopped( stripe, "onShowCompleteFinished" );
				stripe.SendMessage( "show" );
			}
		}
		if( pending == 0 )
			SendMessage( "onShowCompleteFinished" );
	}

	public void hideMissions()
	{
		missionsWereHidden = true;
		foreach( MissionStripe stripe in stripes )
			stripe.gameObject.SetActive( false );
	}

	public void showMissions()
	{
		missionsWereHidden = false;
		foreach( MissionStripe stripe in stripes )
			stripe.gameObject.SetActive( true );
		instantUpdate();
	}

	/// <summary>
	/// Sends the message to this page once the stripe's Timeline and the others pending have
	/// stopped.
	/// </summary>
	private void whenStopped( MissionStripe stripe, string message )
	{
		Caller anim = stripe.GetComponent<Timeline>().caller;
		Action done = null;
		done = () =>
		{
			anim.CancelListen( "timelineStop", done );
			if( --pending == 0 )
				SendMessage( message );
		};
		anim.Listen( "timelineStop", done );
	}
}
