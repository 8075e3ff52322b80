/*
 * Page shown when a key is won. show() plays a sound, stops any earlier burst, hides the swipe and
 * moves sc_debrief_missions 120 along z. The Timeline's "ShineText", "PrincessParticles" and
 * "finished" events play the swipe, cast particles and finally enable Confirm. Hiding moves the
 * debrief page back by 120 and raises goOnWithContinue, which MissionPageController listens for,
 * so the two translations must stay paired.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class NewKeyScreen : Page {
	
	private bool canGoOn;
	public bool willBeatBoss = true;
	
	private RoundParticlesExplosion burst;
	
	override public void show(bool overrideGroup = false, bool instant = false){
		AudioController.Play("save_princess_00");
		
		if(burst)	burst.stop();
		
		canGoOn = false;
		base.show(overrideGroup, instant);
		transform.FindChild("swipe").gameObject.SetActive(false);
		
		UI.getPage("sc_debrief_missions").transform.Translate(0,0,120);
	}
	
	/// <summary>
	/// Ignored until the timeline's "finished" event sets canGoOn.
	/// </summary>
	public void Confirm(){
		if(canGoOn){
			UI.getPage("keyContinueButton").hide(false);
			hide(false);
		}
	}
	
	private void Start(){
		Caller caller = GetComponent<Timeline>().caller;
		caller.Listen("finished", onFinishedAnim);
		caller.Listen("ShineText", shine);
		caller.Listen("PrincessParticles", castParticles);
	}
	
	private void castParticles(){
		burst = Pooled.instantiate("starburst").GetComponent<RoundParticlesExplosion>();
		burst.transform.parent = transform;
		burst.transform.localPosition = new Vector3(679,-367,0.5f);
		burst.explode();
		
		// willBeatBoss defaults to true and also shows the "beatBoss" group.
		if(willBeatBoss)	UI.showGroup("beatBoss", true);
	}
	
	private void shine(){
		tk2dAnimatedSprite swipe = transform.FindChild("swipe").GetComponent<tk2dAnimatedSprite>();
		swipe.gameObject.SetActive(true);
		swipe.animationCompleteDelegate = onTheShineComplete;
		swipe.Play();
	}
	
	private void onTheShineComplete(tk2dAnimatedSprite sprite, int clipId){
		sprite.gameObject.SetActive(false);
	}
	
	private void onHide(){
		Master.caller.Call("goOnWithContinue");
		UI.getPage("sc_debrief_missions").transform.Translate(0,0,-120);
	}
	
	private void onFinishedAnim(){
		canGoOn = true;
		UI.getPage("keyContinueButton").show(false,false);
	}
}
