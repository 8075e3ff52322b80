/*
 * Popup that hides itself and stops its Timeline, then plays the Timeline and reappears after the
 * delay set through the Puppet's WaitToDo. This runs on the first init and again each time the
 * popup is reused from the pool.
 */
using UnityEngine;

public class bomb_poppup: PtsClip {

	Timeline anim;
	Puppet pup;
	[SerializeField]int delay = 15;
	
	public override void init ()
	{
		anim = GetComponent<Timeline>();
		pup = GetComponent<Puppet>();
		base.init ();
		commonInit();
	}

	public override void similiInit ()
	{
		commonInit();
	}

	void commonInit()
	{
		anim.Stop();
		pup.visible = false;
		pup.WaitToDo( ()=>{ anim.Play(); pup.visible = true;}, delay, "start" );
	}
}
