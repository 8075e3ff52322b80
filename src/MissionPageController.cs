/*
 * Controls the mission page: on Master.caller events it checks whether the mission quota is
 * reached, and it shows or hides the boss and infinite sub-pages when the page appears. It also
 * steps a two-stage continue sequence through Confirm. The handlers that set step and canGoOn are
 * not called inside this class. Step 1 makes Confirm hide the completed missions, and step 2 makes
 * Confirm hide the whole page. canGoOn is cleared on each accepted Confirm, so repeated presses
 * are ignored until the next handler re-arms it.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MissionPageController : MonoBehaviour {
	
	private MissionPage page;
	
	private bool canGoOn;
	
	private int step;
	
	private bool alreadyDidIt;
	
	private Page showInfinite;
	private Page showBoss;
	
	internal bool achievement;
	
	private void Awake(){
		
		// showInfinite is optional. One of the children "boss" or "sc_boss" must exist, because
		// the fallback lookup is used without a null check.
		if(transform.FindChild("showInfinite") != null){
			showInfinite = transform.FindChild("showInfinite").GetComponent<Page>();
		}
		
		if(transform.FindChild("boss") != null){			
			showBoss = transform.FindChild("boss").GetComponent<Page>();
		} else {
			showBoss = transform.FindChild("sc_boss").GetComponent<Page>();
		}
		page = GetComponent<MissionPage>();
		Master.caller.Listen("checkIfMissionsAreDone", onMissionDoneCheck0);
		// The second event forces the check even while this object is inactive in the hierarchy.
		Master.caller.Listen("checkIfMissionsAreDone2", onMissionDoneCheck1);
		achievement = page.achievementPage;
	}
	
	private void onMissionDoneCheck1(){
		onMissionDoneCheck(true);
	}
	private void onMissionDoneCheck0(){
		onMissionDoneCheck();
	}
	
	/// <summary>
	/// Returns true only when it raised MissionsFinished or AllMissionsFinished.
	/// </summary>
	private bool onMissionDoneCheck(bool forceCheck = false){
		if(gameObject.activeInHierarchy || forceCheck){
			int doneMissionCount = MissionMaster.getCompletedMissionCount();
			// The quota is 40 missions, or 70 once the story is finished.
			int numberOfMissions = 40;
			if(Master.stats.finishedStory){
				numberOfMissions = 70;
			}
			// && binds tighter than ||: this passes on an exact count, or when the count is within
			// two of the quota and no mission is enabled. With a quota of 70, 68 done and
			// noMissionEnabled passes because 68 > 67.
			if(doneMissionCount == numberOfMissions || doneMissionCount > numberOfMissions-3 && MissionMaster.noMissionEnabled ){
				
				if(doneMissionCount > numberOfMissions-3 && MissionMaster.noMissionEnabled && doneMissionCount != numberOfMissions && !Master.stats.finishedMissions){
					Flurry.logError("problemWithMissions", MissionMaster.getMissionStats());
					// The shortfall is queued as missions to add: 70 - 68 adds 2.
					Master.stats.numMissionsToAdd += numberOfMissions - doneMissionCount;
					MissionMaster.numMissionsToAdd = Master.stats.numMissionsToAdd;
				}
				
				//finito tutte le missioni
				if(!Master.stats.finishedMissions){
					Master.caller.Call("MissionsFinished");
					Master.stats.finishedMissions = true;
					StatsCentral.save();
					// The first pass only sets finishedMissions. AllMissionsFinished needs a later
					// call after the story is finished.
					return true;
				} else if(!Master.stats.finishedAllMissions || MissionMaster.getAchievement("CONQUEROR").missionStatus == MissionStatus.achievement){
					if(Master.stats.finishedStory){
						Master.caller.Call("AllMissionsFinished");
						MissionMaster.incrementMission("completedAllMissions", 1);
						Master.stats.finishedAllMissions = true;
						StatsCentral.save();
						MissionMaster.save();
						return true;
					}
				}
			}
		}
		return false;
	}
	private void onAllHighlighted(){
		UI.getPage("missionContinueButton").show(false,false);
		step = 1;
		canGoOn = true;
	}
	private void onShowCompleteFinished(){
		UI.getPage("missionContinueButton").show(false,false);
		step = 2;
		canGoOn = true;
	}
	private void onHideCompleteFinished(){
		// If no quota event fired, the missions are refilled. Otherwise Confirm waits for
		// goOnWithContinue, which re-arms step 2 through onGoOn.
		if(!onMissionDoneCheck()){
			//show normal refilled missions
			MissionMaster.getNewMissions(false);
			page.renewMissions();
			
		} else {
			//goon with ALL MISSIONS FINISHED
			Master.caller.Listen("goOnWithContinue", onGoOn);
		}
	}
	
	private void onGoOn(){
		UI.getPage("missionContinueButton").show(false,false);
		step = 2;
		canGoOn = true;
	}
	
	private void onShow(bool instant = false){
		
		MissionMaster.caller.Call("updateTotalFinishedOnShow");
		canGoOn = false;
		// The boss page shows only between finishing the missions and finishing the story.
		if(Master.stats.finishedMissions && !Master.stats.finishedStory){
			if(showBoss != null) 	showBoss.show(true,false);
		} else {
			if(showBoss)	  		showBoss.hide(true);
		}
		// After the story, locked progress replaces the missions with the infinite page, except on
		// the achievement page.
		if(MissionMaster.progressLocked && Master.stats.finishedStory && !achievement){
			//hide missions
			page.hideMissions();
			if(showInfinite != null)	showInfinite.show(true,false);
		} else if(page.missionsWereHidden){
			//show missions
			page.showMissions();
			if(showInfinite != null)	showInfinite.hide(true);
		}
	}
	
	public void Confirm(){
		if(canGoOn){
			if(step == 1){
				goOn();
			} else {
				goOn2();
			}
		}
	}
	private void goOn2(){
		
		canGoOn = false;
		page.hide(false);
		UI.getPage("missionContinueButton").hide(false);
	}
	
	private void onHide(){
		// Only the debrief variant schedules the next debrief screen, with a delay argument of 20.
		if(page.isDebrief){
			PuppetMaster.WaitToDo(FPI.instance.decideNextDebriefScreen, 20);
		}
	}
	
	internal void goOn(){
		canGoOn = false;
		page.hideCompleted();
		UI.getPage("missionContinueButton").hide(false);
	}
}
