/*
 * Page shown when a princess is saved, filled per item number before it is shown. Timeline events
 * drive the text shine, the particle burst and finally the continue button. Confirm is accepted
 * only after the "finished" event. It hides the page and schedules the next debrief screen.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class NewPrincessScreen : Page {
	
	[SerializeField] private string[] itemNames;
	[SerializeField] private string[] itemDesc;
	
	private bool canGoOn;
	
	private RoundParticlesExplosion burst;
	
	/// <summary>
	/// num is 1-based: itemNames and itemDesc need at least num entries, and a num of 0 indexes -1.
	/// </summary>
	public void prepareToShowItemNumber(int num){
		string id = null;
		// The item id is num padded to two digits: 3 gives "03" and 12 gives "12".
		if(num < 10){
			id = "0"+num;
		} else {
			id = ""+num;
		}
		string princId = null;
		// The princess id is num - 1 padded the same way: 10 gives "09" and 12 gives "11". It is
		// then appended after "newPrinc_princess_0", so 3 gives "newPrinc_princess_002".
		if(num <= 10){
			princId = "0"+(num-1);
		} else {
			princId = ""+(num-1);
		}
		// show() runs first and resets canGoOn and the swipe before the sprites and texts are set.
		show();
		Master.caller.Call("transit");
		tk2dSprite princessPic = transform.FindChild("savedPrincess").GetComponent<tk2dSprite>();
		princessPic.spriteId = princessPic.GetSpriteIdByName("newPrinc_princess_0"+princId);
		transform.FindChild("newItem/pic").GetComponent<tk2dSprite>().spriteId = princessPic.GetSpriteIdByName("newPrinc_item_"+id);
		tk2dTextMesh name = transform.FindChild("newItem/itemName").GetComponent<tk2dTextMesh>();
		tk2dTextMesh desc = transform.FindChild("newItem/description").GetComponent<tk2dTextMesh>();
		name.text = itemNames[num-1];
		desc.text = itemDesc[num-1];
		desc.Commit();
		name.Commit();
	}
	
	override public void show(bool overrideGroup = false, bool instant = false){
		AudioController.Play("save_princess_00");
		
		if(burst)	burst.stop();
		
		canGoOn = false;
		base.show(overrideGroup, instant);
		transform.FindChild("swipe").gameObject.SetActive(false);
	}
	
	public void Confirm(){
		if(canGoOn){
			UI.getPage("princessContinueButton").hide(false);
			hide(false);
			// The delay argument of 20 gives the hide a head start before the next debrief screen
			// is chosen.
			PuppetMaster.WaitToDo(FPI.instance.decideNextDebriefScreen, 20);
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
	
	private void onFinishedAnim(){
		canGoOn = true;
		UI.getPage("princessContinueButton").show(false,false);
	}
}
