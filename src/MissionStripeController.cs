/*
 * Drives one mission stripe: select and unselect animations, a cleared highlight that pays the
 * reward, and skipping (buying) the mission for gold. A purchase runs as a chain of Timeline
 * "timelineStop" callbacks: hide, then reShow, which gives a new mission and plays "show", then
 * unbuy, which saves and re-enables input. Each handler cancels its own listener before the next
 * one is added, so each animation stop reaches only one step. The buying flag blocks re-entry
 * while the chain runs.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MissionStripeController : MonoBehaviour {
	
	private Timeline anim;
	private MissionStripe stripe;
	
	
	private bool buying;
	
	private Timeline animInside;
	
	private float startingZ;
	
	private void Start () {
		anim = GetComponent<Timeline>();
		// Requires a child "shop_item_symb" with a Timeline. Start also requires "flash" and
		// "missionGlow" through setFlashVisible.
		animInside = transform.FindChild("shop_item_symb").GetComponent<Timeline>();
		stripe = GetComponent<MissionStripe>();
		MissionItem_button bot = GetComponentInChildren<MissionItem_button>();
		if(bot != null)	bot.init(this);
		Master.caller.Listen("checkCanBeBought", canBeBought);
		setFlashVisible(false);
		startingZ = transform.localPosition.z;
	}
	
	private void canBeBought(){
		// The shop's "quests" section is marked buyable only while gold covers this stripe and
		// missions are neither all finished nor locked.
		if(stripe.canBeBought(Master.stats.golds) && !Master.stats.finishedAllMissions && !MissionMaster.progressLocked){
			Shop.sectionCanBeBought("quests");
		}
	}
	
	private void onUnavailable(){
		anim.Stop(0);
	}
	
	private void setFlashVisible(bool val){
		transform.FindChild("flash").renderer.enabled = val;
		foreach(tk2dSprite elem in transform.FindChild("missionGlow").GetComponentsInChildren<tk2dSprite>()) elem.renderer.enabled = val;
	}
	
	private void highlightOnCleared(){
		setFlashVisible(true);
		anim.caller.Listen("timelineStop", nextMove);
		anim.Play("cleared");
		// The reward is added when the cleared animation starts, not when it ends.
		Master.stats.golds += stripe.infos.mission.reward;
		MissionMaster.caller.Call("updateTotalFinished");
		AudioController.Play("complete_mission_00");
	}
	
	
	public void buy(){
		// Page input is disabled until unbuy re-enables it.
		if(stripe.canBeBought(Master.stats.golds) && !buying){
			Flurry.addParam("mission", stripe.infos.mission.id);
			Flurry.logEvent("buy_mission", false);
			
			AudioController.Play("ingame_loot_02");
			
			UI.getPage("sc_missions").GetComponent<ControllerPage>().disable();
			
			// Costs skipFor gold. The status is set to finished before updateTotalFinished, so the
			// total includes this mission.
			Master.stats.golds -= stripe.infos.mission.skipFor;
			stripe.buy();
			stripe.infos.mission.missionStatus = MissionStatus.finished;	
			MissionMaster.caller.Call("buyingAMission");
			buying = true;
			
			MissionMaster.caller.Call("updateTotalFinished");
			
			// Listens before hide() so the stop of the hide animation triggers reShow.
			anim.caller.Listen("timelineStop", reShow);
			hide();
			
			UI.getPage("sc_missions").GetComponent<MissionPage>().instantUpdate();
			Shop.checkIfSomethingCanBeBought();
		}
	}
	
	private void reShow(){
		AudioController.Play("screen_swap_00");
		
		// Cancelled before the show animation plays, so its stop goes only to unbuy.
		anim.caller.CancelListen("timelineStop", reShow);
		
		MissionMaster.giveMission(stripe.slot);
		stripe.update(true, false);
		anim.caller.Listen("timelineStop", unbuy);
		anim.Play("show");
		
		UI.getPage("sc_missions").GetComponent<ControllerPage>().checkIfSelectedButtonIsAvailable();
		
	}
	
	private void nextMove(){
		setFlashVisible(false);
		anim.caller.CancelListen("timelineStop", nextMove);
		stripe.finishHighlight();
	}
	
	private void hide(){
		anim.Play("hide");
	}
	private void unbuy(){
		anim.caller.CancelListen("timelineStop", unbuy);
		MissionMaster.save();
		StatsCentral.save();
		buying = false;
		
		UI.getPage("sc_missions").GetComponent<ControllerPage>().enable();
		
		// The completion check runs only after the replacement mission is saved.
		Master.caller.Call("checkIfMissionsAreDone");
		setFlashVisible(false);
	}
	
	private void showNoMission(){
		// Clears buying and notifies buyingAMissionFinished, as show() does.
		if(buying){
			MissionMaster.caller.Call("buyingAMissionFinished");
			buying = false;
		}
	}
	
	public void highlight(){
		anim.Play("select");
		animInside.Play("select");
		
		Vector3 pos = transform.localPosition;
		// A highlighted stripe sits 5 below its starting z. The unhighlight methods restore
		// startingZ.
		pos.z = startingZ - 5f;
		transform.localPosition = pos;
	}
	
	public void highlightInstant(){
		// The instant variants stop the opposite animation instead of playing one.
		anim.Stop("unselect");
		animInside.Stop("unselect");
		
		Vector3 pos = transform.localPosition;
		pos.z = startingZ - 5f;
		transform.localPosition = pos;
	}
	
	public void unhighlight(){
		anim.Play("unselect");
		animInside.Play("unselect");
		
		Vector3 pos = transform.localPosition;
		pos.z = startingZ;
		transform.localPosition = pos;
	}
	
	public void unhighlightInstant(){
		anim.Stop("select");
		animInside.Stop("select");
		Vector3 pos = transform.localPosition;
		pos.z = startingZ;
		transform.localPosition = pos;
	}
	
	public void select(){
		buy();
	}
	
	private void show(){
		anim.Play("show");
		if(buying){
			MissionMaster.caller.Call("buyingAMissionFinished");
			buying = false;
		}
	}
}
