/*
 * Runs the game's front-end flow from one shared instance. It wires UI button handlers, audio and
 * language settings, the purchase flow, the mission and achievement definitions, scene transitions
 * and the end-of-run debriefing. begin registers event listeners and missions, then schedules
 * checkMissions, which restores saved settings and later offers the unlock prompt. Screen changes
 * go through transitTo, which hands an action to the Transition page fetched in init, so init must
 * run first. After a run, showDied leads to decideNextDebriefScreen, which picks a princess,
 * mission or normal debrief; normalDebrief animates the cards and a distance/gold count, and
 * endDebrief commits records and saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;

public class FPI{
	/// <summary>
	/// Single shared instance, created when the type is first used; the static finishedStory
	/// reaches instance state through it.
	/// </summary>
	public static FPI instance=new FPI();
	/// <summary>
	/// Set by init; transitTo dereferences it, so init must run before any screen change.
	/// </summary>
	private Transition transit;
	/// <summary>
	/// Gold total the debrief count starts from: normalDebrief recomputes it, and updateDist writes
	/// it plus the shown distance into Master.stats.golds.
	/// </summary>
	public static int beginGameGold;
	/// <summary>
	/// Distance the debrief counter tweens up to; endDebrief compares it with the stored best
	/// distance.
	/// </summary>
	public static int runDistance;
	/// <summary>
	/// goldGiven and goldGiven2 are always used as a sum, both for the displayed gold and for the
	/// best-gold record.
	/// </summary>
	public static int goldGiven;
	public static int goldGiven2;
	/// <summary>
	/// Grows by goldDiff in each normalDebrief; endDebrief writes it to Master.stats.golds as the
	/// final total.
	/// </summary>
	public static int endGameGold;
	/// <summary>
	/// Highest floor reached; each floor above lastLastFloor is a newly freed princess to show in
	/// the debrief.
	/// </summary>
	public static int lastFloor;
	/// <summary>
	/// Set in showDied only when the timer is enabled and the boss is finished; endDebrief clears
	/// it.
	/// </summary>
	public static bool showTime;
	/// <summary>
	/// Tweened by its name "distanceShown" in beginDebriefCount, so renaming it breaks that tween.
	/// </summary>
	public int distanceShown;
	private Tweener tween;
	/// <summary>
	/// True from showDied until endDebrief; while true, restartGO and gotoShop only end the debrief
	/// instead of leaving the screen.
	/// </summary>
	private bool debriefing=false;
	/// <summary>
	/// Last distance written to the UI; updateDist refreshes only after the shown value has moved
	/// more than 10 past it.
	/// </summary>
	private int lastDistanceShown;
	/// <summary>
	/// Floors whose princess cards were already revealed; normalDebrief and
	/// beginDebriefPrincessUnlock advance it card by card.
	/// </summary>
	public static int lastLastFloor;
	/// <summary>
	/// True while the princess cards animate; restartGO ignores input during that time.
	/// </summary>
	private bool showingPrincesses=false;
	public static bool missionCleaned;
	/// <summary>
	/// Copy of lastLastFloor taken in showDied; showPrincess advances it one floor per call without
	/// touching the static.
	/// </summary>
	private int lastLastFloor2;
	/// <summary>
	/// Gold change between the start and the end of the debrief count, computed in normalDebrief
	/// and added to endGameGold.
	/// </summary>
	private int goldDiff;
	public bool killedBoss;
	/// <summary>
	/// Counts updateDist calls since the last loot sound, so the sound plays at most every third
	/// refresh.
	/// </summary>
	private int lastUpdate;
	/// <summary>
	/// Pitch of the loot sound; starts at 0.85 in normalDebrief and rises by 0.01 each time the
	/// sound plays.
	/// </summary>
	private float pitchShift;
	/// <summary>
	/// Page most recently shown among the shop tabs; transitInShop slides it out. begin sets it to
	/// the armory page.
	/// </summary>
	private Tween2PhasesPageAddon lastShownPage;
	/// <summary>
	/// Page most recently shown among the menu screens; transitInMenu slides it out. begin sets it
	/// to the shop page.
	/// </summary>
	private Tween2PhasesPageAddon lastShownPage2;
	/// <summary>
	/// Language captured when the sound page opens, so closeSoundControls can log only a real
	/// change.
	/// </summary>
	private Language lastLanguage;
	/// <summary>
	/// Context attached to the purchase analytics event: "splash" at start, "popup" from
	/// showUnlock, and "shop" after the shop or the unlock popup has been used.
	/// </summary>
	private string buyContext;


	public void init(){
		// Must run before any transitTo, which writes to transit.
		transit=(Transition)UI.getPage("Transition");
	}
	
	public void begin(){
		// The OuyaShop instance is not kept here; the shop is then used only through static calls
		// such as askForBuy and isGamePurchased.
		new OuyaShop();
		// Maps music names to a group number: title and shop share 0, and each level's calm and
		// normal tracks share that level's number.
		AudioController.assoc.Add("Title",0);
		AudioController.assoc.Add("Shop",0);
		AudioController.assoc.Add("Level 1 Calm",1);
		AudioController.assoc.Add("Level 1 Normal",1);
		AudioController.assoc.Add("Level 2 Calm",2);
		AudioController.assoc.Add("Level 2 Normal",2);

		UI.getPage("sc_title").show();
		buyContext="splash";
		// The black fade covers the title until showUnlockMaybe hides it after checkMissions has
		// run.
		UI.getPage("sc_blackFade").show(true,true);
		Master.caller.Call("transit");
		// Listeners for store results and mission milestones; they fire later from other code
		// through Master.caller.
		Master.caller.Listen("MissionsFinished",showHaveKey);
		Master.caller.Listen("purchaseCancelled",onCancelled);
		Master.caller.Listen("AllMissionsFinished",allMissionsFinished);
		Master.caller.Listen("BossKilled",onBossKilled);
		Master.caller.Listen("BoughtGame",onGameBought);
		Master.caller.Listen("alreadyBought",onGameBoughtAlready);
		
		// Missions must be registered here before checkMissions reads mission state and before any
		// popup can fire.
		beginMissions();
		
		// Deferred so that saved stats and UI items exist before settings are restored from them.
		PuppetMaster.WaitToDo(checkMissions,5,ActiveState.Generic);
		// Initial pages for the two slide trackers; transitInShop and transitInMenu dereference
		// these, so they must be set before either is called.
		lastShownPage=UI.getPage("armory").GetComponent<Tween2PhasesPageAddon>();
		lastShownPage2=UI.getPage("sc_shop").GetComponent<Tween2PhasesPageAddon>();
	}

	void onCancelled ()
	{
		Flurry.logEvent("purchase_cancelled");
	}
	

	/// <summary>
	/// The seven language handlers share one pattern: set the translator, persist the choice in
	/// stats, then highlight the matching button.
	/// </summary>
	public void englishLanguage(UI bt){
		Translator.language=Language.english;
		Master.stats.language=Language.english;
		selectLang("bt_english");
	}
	
	void selectLang (string str)
	{
		// Clears the highlight on all seven language buttons before setting it on the chosen one;
		// str must be one of these seven names.
		UI.getItem("bt_french").GetComponent<MainMenuButtonSelect>().selectedForLang=false;
		UI.getItem("bt_german").GetComponent<MainMenuButtonSelect>().selectedForLang=false;
		UI.getItem("bt_italian").GetComponent<MainMenuButtonSelect>().selectedForLang=false;
		UI.getItem("bt_english").GetComponent<MainMenuButtonSelect>().selectedForLang=false;
		UI.getItem("bt_spanish").GetComponent<MainMenuButtonSelect>().selectedForLang=false;
		UI.getItem("bt_portuguese").GetComponent<MainMenuButtonSelect>().selectedForLang=false;
		UI.getItem("bt_chinese").GetComponent<MainMenuButtonSelect>().selectedForLang=false;
		UI.getItem(str).GetComponent<MainMenuButtonSelect>().selectedForLang=true;

	}
	
	public void frenchLanguage(UI bt){
		Translator.language=Language.french;
		Master.stats.language=Language.french;
		selectLang("bt_french");
	}
	
	public void germanLanguage(UI bt){
		Translator.language=Language.german;
		Master.stats.language=Language.german;
		selectLang("bt_german");
	}
	
	public void italianLanguage(UI bt){
		Translator.language=Language.italian;
		Master.stats.language=Language.italian;
		selectLang("bt_italian");
	}

	public void spanishLanguage(UI bt){
		Translator.language=Language.spanish;
		Master.stats.language=Language.spanish;
		selectLang("bt_spanish");
	}

	public void portugueseLanguage(UI bt){
		Translator.language=Language.portuguese;
		Master.stats.language=Language.portuguese;
		selectLang("bt_portuguese");
	}

	public void chineseLanguage(UI bt){
		Translator.language=Language.chinese;
		Master.stats.language=Language.chinese;
		selectLang("bt_chinese");
	}

	public void closeSoundControls(UI page){
		UI.getPage("sc_sounds").hide();
		// Settings are saved on close, which covers volume and language changes made on the page.
		StatsCentral.save();
		// While the game is paused the dark background stays, because the pause page beneath it
		// still needs it.
		if(!GameMaster.paused)
		hideDarkBG();
		// lastLanguage is captured in showVolumeControl, so this logs only when the player left
		// the page with a different language.
		if(lastLanguage!=Master.stats.language){
			Flurry.addParam("from",lastLanguage.ToString());
			Flurry.addParam("to",Master.stats.language.ToString());
			Flurry.addParam("num_died",Master.stats.numdied.ToString());
			Flurry.logEvent("change_language");
		}
		// Undoes the restriction from showVolumeControl, which left only buttons tagged "settings"
		// usable.
		UI.enableAllButtons();
	}

	public void showVolumeControl(UI bt){
		// Remembered so closeSoundControls can tell whether the language changed while the page
		// was open.
		lastLanguage=Master.stats.language;
		UI.getPage("sc_sounds").show();
		showDarkBG();
		UI.disableAllButtonsButTag("settings");
	}

	public void exitGame(UI bt){
		Application.Quit();
	}

	public void changeSFXVolume(Slider slider){
		AudioController.SetCategoryVolume("SFX",slider.percent,0,ActiveState.Generic);
		Master.stats.sfxPercent=slider.percent;
		// Plays a sample effect at the new volume as feedback while the slider moves.
		AudioController.Play("enemy_projectile");
	}
	
	public void BGM_left(UI bt){
		// Each arrow press steps the slider by a tenth of its range; changeValue then applies the
		// value, which for the BGM slider runs through changeBGMVolume.
		UI.getItem("bgm slider").GetComponent<Slider>().changeValue(UI.getItem("bgm slider").GetComponent<Slider>().percent-.1f);
	}
	
	public void SFX_left(UI bt){
		UI.getItem("sfx slider").GetComponent<Slider>().changeValue(UI.getItem("sfx slider").GetComponent<Slider>().percent-.1f);
	}
	
	public void BGM_right(UI bt){
		UI.getItem("bgm slider").GetComponent<Slider>().changeValue(UI.getItem("bgm slider").GetComponent<Slider>().percent+.1f);
	}
	
	public void SFX_right(UI bt){
		UI.getItem("sfx slider").GetComponent<Slider>().changeValue(UI.getItem("sfx slider").GetComponent<Slider>().percent+.1f);
	}

	public void changeBGMVolume(Slider slider){
		AudioController.SetCategoryVolume("MasterMusic",slider.percent,0,ActiveState.Generic);
		Master.stats.bgmPercent=slider.percent;
	}

	private void onGameBoughtAlready(){
		// Shared unlock state, also called from onGameBought: it swaps the prompt text, stops the
		// unlock button's pulse and marks the game unlocked.
		UI.setText("OnPressU","misc_ouya_see_kitten");
		UI.getItem("Unlock").GetComponent<ScaleTween>().disable();
		Master.stats.unlockedGame=true;
	}

	private void onGameBought (){
		showDarkBG();
		// The particle camera is pointed at the UI camera before the kitten page shows, so its
		// particles render in the interface.
		BaseParticle.particleCam=GameObject.Find("UI Camera").GetComponent<Camera>();
		UI.getPage("sc_kitten").show();
		UI.getPage("unlockContinueButton").hide();
		UI.getPage("pop_unlock").hide();
		// Applies the common unlock state before saving, so the save includes unlockedGame.
		onGameBoughtAlready();
		StatsCentral.save();
		Flurry.addParam("context",buyContext);
		Flurry.logEvent("bought_game");
	}



	/// <summary>
	/// Owned game: shows the kitten page again. Otherwise the unlock popups close and the store
	/// purchase starts; the result arrives later through the BoughtGame, alreadyBought or
	/// purchaseCancelled events.
	/// </summary>
	public void tryToBuyGame(UI page=null){
		if(Master.stats.unlockedGame){
			Debug.Log(" game already unlocked");
			BaseParticle.particleCam=GameObject.Find("UI Camera").GetComponent<Camera>();
			showDarkBG();
			UI.getPage("sc_kitten").show();
		}else{
			Debug.Log(" try to buy game");
			UI.getPage("unlockContinueButton").hide();
			UI.getPage("pop_unlock").hide();
			OuyaShop.askForBuy();
			hideDarkBG();
		}
	}

	public void hideKitten(UI page){
		hideDarkBG();
		UI.getPage("sc_kitten").hide();
		// First close only: input is frozen and hideKitten2 runs after a delay, then unlockedGame2
		// is set so later closes skip this.
		if(!Master.stats.unlockedGame2){
			ControllerInterface.freeze();
			PuppetMaster.WaitToDo(hideKitten2,30,ActiveState.Generic);
			hideDarkBG();
		}
		Master.stats.unlockedGame2=true;
		StatsCentral.save();
	}

	private void hideKitten2(){
		BaseParticle.particleCam=GameObject.Find("UI Camera").GetComponent<Camera>();
		Debug.Log(BaseParticle.particleCam);
		// Broadcasts the one-time post-purchase event, then gives control back to the player.
		Master.caller.Call("BoughtGame2");
		ControllerInterface.unFreeze();
	}

	private void checkMissions(){

		// A player who finished the missions but not the story is reminded of the boss.
		if(Master.stats.finishedMissions&&!Master.stats.finishedStory){
			UI.showGroup("beatBoss");
		}

		// Asks the store whether the game is owned; the answer comes back through the BoughtGame
		// or alreadyBought listeners.
		OuyaShop.isGamePurchased();

		// A returning player gets the saved camera zoom; the first launch opens the screen
		// adjustment page instead.
		if(Master.stats.alreadyPlayed){
			UI.getItem("UI Camera").GetComponent<tk2dCamera>().zoomScale=Master.stats.camRatio;
		}else{
			adjustCamera();
		}

		AudioController.SetCategoryVolume("SFX",Master.stats.sfxPercent,0,ActiveState.Generic);
		AudioController.SetCategoryVolume("MasterMusic",Master.stats.bgmPercent,0,ActiveState.Generic);
		// Moves the sliders to the saved values so they match the volumes just applied.
		UI.getItem("bgm slider").GetComponent<Slider>().changeValue(Master.stats.bgmPercent,true);
		UI.getItem("sfx slider").GetComponent<Slider>().changeValue(Master.stats.sfxPercent,true);

		AudioController.PlayMusic("Title");
		// The sound page is activated only around the language selection, where its language
		// buttons are looked up, and deactivated again afterwards.
		UI.getPage("sc_sounds").gameObject.SetActive(true);
		if(Master.stats.language!=Language.undefined)
			UI.getItem("bt_"+Master.stats.language).GetComponent<Button>().invoke();
		else{
			// No saved language: the system language name, lower-cased, picks the handler. Any
			// language not listed falls to the default case, which selects Chinese.
			string name=Application.systemLanguage.ToString().ToLower();
			switch (name){
			case "french":
				frenchLanguage(null);
				break;
			case "spanish":
				spanishLanguage(null);
				break;
			case "portuguese":
				portugueseLanguage(null);
				break;
			case "german":
				germanLanguage(null);
				break;
			case "italian":
				italianLanguage(null);
				break;
			case "chinese":
				chineseLanguage(null);
				break;
			case "english":
				englishLanguage(null);
				break;
			default:
				chineseLanguage(null);
				break;
			}
		}
		UI.getPage("sc_sounds").gameObject.SetActive(false);
		// Hands the saved mission count to MissionMaster.
		MissionMaster.numMissionsToAdd=Master.stats.numMissionsToAdd;

		// Chained delay: the unlock prompt comes a bit after settings are restored.
		PuppetMaster.WaitToDo(showUnlockMaybe,5,ActiveState.Generic);
	}

	private void showUnlockMaybe(){
		UI.getPage("sc_blackFade").hide();
		if(!Master.stats.unlockedGame){
			UI.getPage("unlockGameOnTitle").show();
		}
		// Runs on every launch, owned or not, after the fade is hidden.
		ShopItem.checkForAllBought();
	}

	void onBossKilled ()
	{
		UI.hideGroup("beatBoss");
	}

	private void beginMissions(){
		// Difficulty tiers, passed to each MissionVO as its last argument.
		int VERYEASY=250;
		int    EASY=750;
		int  SIMPLE=1500;
		int  MEDIUM=3000;
		int     HARD=6500;
		int VERYHARD=10000;

		// The objects built here are not stored; they take effect through their own constructors
		// and chained calls. Missions tagged Key(...) belong to groups that MissionMaster.unlock
		// opens later, e.g. "infinite" in showKilledBoss and "bombs" or "horns" in
		// unlockNewFeature.
		new MissionVO("monsters","swordKill",0,"m_monsters_0",75,VERYEASY);
		new MissionVO("monsters","swordKill",1,"m_monsters_1",25,EASY).ResetTrigger("hurt");
		new MissionVO("monsters","swordKill",2,"m_monsters_2",250,SIMPLE);
		new MissionVO("monsters","swordKill",3,"m_monsters_3",50,MEDIUM);
		new MissionVO("monsters","swordKill",4,"m_monsters_4",750,HARD).Key("infinite");
		new MissionVO("monsters","swordKill",5,"m_monsters_5",75,VERYHARD).ResetTrigger("hurt").Key("infinite");

		// Missions of type "update" are tested by their MissionCheck callback, e.g.
		// FPM.checkHeightBeforeTime, while ResetTrigger names the event that resets their
		// progress.
		new MissionVO("distance","update",0,"m_distance_0",500,VERYEASY).Pic("noFallDistance").MissionCheck(FPM.checkHeight).ResetTrigger("endGameSession");
		new MissionVO("distance","update",1,"m_distance_1",1000,EASY).MissionCheck(FPM.checkHeightBeforeTime).GoalParam1(2400).ResetTrigger("endGameSession");
		new MissionVO("distance","update",2,"m_distance_2",3500,SIMPLE).MissionCheck(FPM.checkHeightBeforeTime).GoalParam1(3000).ResetTrigger("endGameSession");
		new MissionVO("distance","update",3,"m_distance_3",7500,MEDIUM).MissionCheck(FPM.checkHeightBeforeTime).GoalParam1(4500).ResetTrigger("endGameSession");
		new MissionVO("distance","update",4,"m_distance_4",10000,HARD).MissionCheck(FPM.checkHeightBeforeTime).GoalParam1(3600).ResetTrigger("endGameSession").Key("infinite");
		new MissionVO("distance","update",5,"m_distance_5",20000,VERYHARD).MissionCheck(FPM.checkHeightBeforeTime).GoalParam1(5400).ResetTrigger("endGameSession").Key("infinite");

		new MissionVO("speed","update",2,"m_speed_2",225,SIMPLE).MissionCheck(FPM.checkSpeed);
		new MissionVO("speed","update",3,"m_speed_3",425,MEDIUM).MissionCheck(FPM.checkSpeed);
		new MissionVO("speed","update",4,"m_speed_4",800,HARD).MissionCheck(FPM.checkSpeed).Key("infinite");
		new MissionVO("speed","update",5,"m_speed_5",1200,VERYHARD).MissionCheck(FPM.checkSpeed).Key("infinite");

		new MissionVO("potion","potion",1,"m_potion_1",5,EASY);
		new MissionVO("potion","potionKill",2,"m_potion_2",25,SIMPLE).ResetTrigger("endGameSession");
		new MissionVO("potion","potionKill",3,"m_potion_3",125,MEDIUM);
		new MissionVO("potion","potion",4,"m_potion_4",3,HARD).ResetTrigger("endGameSession").Key("infinite");
		new MissionVO("potion","potionKill",5,"m_potion_5",50,VERYHARD).ResetTrigger("endGameSession").Key("infinite");

		new MissionVO("horn","horn",2,"m_horn_2",3,SIMPLE).Pic("hornLv1").Key("horns");
		new MissionVO("hornCritter","kingCritterKill",3,"m_hornCritter_3",2,MEDIUM).Pic("hornLv3").ResetTrigger("kingGone").Key("horns");
		new MissionVO("hornRibble","kingRibbleKill",3,"m_hornRibble_4",2,HARD).Pic("hornLv2").ResetTrigger("kingGone").Key("horns");
		new MissionVO("hornTryoshka","kingTryoshkaKill",4,"m_hornTryoshka_4",15,HARD).Pic("hornLv1").ResetTrigger("kingGone").Key("infinite");
		new MissionVO("hornCritter","kingCritterKill",4,"m_hornCritter_4",3,HARD).Pic("hornLv3").ResetTrigger("kingGone").Key("infinite");

		new MissionVO("item","item",1,"m_item_1",15,EASY);
		new MissionVO("item","item",2,"m_item_2",8,SIMPLE).ResetTrigger("endGameSession");
		new MissionVO("item","item",3,"m_item_3",35,MEDIUM);
		new MissionVO("item","item",4,"m_item_4",50,HARD).Key("infinite");
		new MissionVO("item","item",5,"m_item_5",35,VERYHARD).ResetTrigger("endGameSession").Key("infinite");

		new MissionVO("launch","perfectLaunch",0,"m_launch_0",1,VERYEASY);
		new MissionVO("launch","perfectLaunch",1,"m_launch_1",2,EASY);
		new MissionVO("launch","perfectLaunch",2,"m_launch_2",2,SIMPLE).ResetTrigger("failPerfectLaunch");
		new MissionVO("launch","perfectLaunch",3,"m_launch_3",4,MEDIUM).Key("infinite");
		new MissionVO("launch","perfectLaunch",4,"m_launch_4",5,HARD).Key("infinite");
		new MissionVO("launch","perfectLaunch",5,"m_launch_5",3,VERYHARD).ResetTrigger("failPerfectLaunch").Key("infinite");

		new MissionVO("gold","update",0,"m_gold_0",1500,VERYEASY).MissionCheck(FPM.checkGold);
		new MissionVO("gold","update",1,"m_gold_1",2500,EASY).MissionCheck(FPM.checkGold).ResetTrigger("endGameSession");
		new MissionVO("gold","update",2,"m_gold_2",25000,SIMPLE).MissionCheck(FPM.checkGold);
		new MissionVO("gold","update",3,"m_gold_3",20000,MEDIUM).MissionCheck(FPM.checkGold).ResetTrigger("endGameSession");
		new MissionVO("gold","update",4,"m_gold_4",100000,HARD).MissionCheck(FPM.checkGold).Key("infinite");
		new MissionVO("gold","update",5,"m_gold_5",75000,VERYHARD).MissionCheck(FPM.checkGold).ResetTrigger("endGameSession").Key("infinite");
		
		new MissionVO("noFallDistance","update",1,"m_noFallDistance_1",1000,EASY).MissionCheck(FPM.checkHeightWhereIFell).ResetTrigger("fellDown");
		new MissionVO("noFallDistance","update",2,"m_noFallDistance_2",2250,SIMPLE).MissionCheck(FPM.checkHeightWhereIFell).ResetTrigger("fellDown");
		new MissionVO("noFallDistance","update",3,"m_noFallDistance_3",5250,MEDIUM).MissionCheck(FPM.checkHeightWhereIFell).ResetTrigger("fellDown");
		new MissionVO("noFallDistance","update",4,"m_noFallDistance_4",7500,HARD).MissionCheck(FPM.checkHeightWhereIFell).ResetTrigger("fellDown").Key("infinite");
		new MissionVO("noFallDistance","update",5,"m_noFallDistance_5",15000,VERYHARD).MissionCheck(FPM.checkHeightWhereIFell).ResetTrigger("fellDown").Key("infinite");

		new MissionVO("speedBonus","combo",0,"m_speedBonus_0",3,VERYEASY);
		new MissionVO("speedBonus","speedBonusGenerated",2,"m_speedBonus_2",180,SIMPLE).Pic("speedBonus2").ResetTrigger("endGameSession");
		new MissionVO("speedBonus","speedBonusGenerated",3,"m_speedBonus_3",1000,MEDIUM).Pic("speedBonus2");
		new MissionVO("speedBonus","speedBonusGenerated",4,"m_speedBonus_4",500,HARD).Pic("speedBonus2").ResetTrigger("endGameSession").Key("infinite");

		new MissionVO("speedBonus","speedBonusGenerated",5,"m_speedBonus_5",1500,VERYHARD).Pic("speedBonus2").Key("infinite");

		new MissionVO("bomb","bombKill",1,"m_bomb_1",10,EASY).Key("bombs");
		new MissionVO("bomb","bombKill",2,"m_bomb_2",7,SIMPLE).ResetTrigger("endGameSession").Key("bombs");
		new MissionVO("bomb","bombKill",3,"m_bomb_3",30,MEDIUM).Key("bombs");
		new MissionVO("bomb","bombKill",4,"m_bomb_4",25,HARD).Key("infinite");
		new MissionVO("bomb","bombKill",5,"m_bomb_5",15,VERYHARD).ResetTrigger("endGameSession").Key("infinite");

		new MissionVO("goodie","goodie",2,"m_goodie_2",3,SIMPLE).Key("goodies");
		new MissionVO("goodie","goodie",3,"m_goodie_3",2,MEDIUM).ResetTrigger("endGameSession").Key("goodies");
		new MissionVO("goodie","goodie",4,"m_goodie_4",8,HARD).Key("infinite");
		new MissionVO("goodie","goodie",5,"m_goodie_5",3,VERYHARD).ResetTrigger("endGameSession").Key("infinite");

		new MissionVO("ceiling","ceiling",3,"m_ceiling_3",2,MEDIUM).ResetTrigger("endGameSession").Key("infinite");
		new MissionVO("ceiling","ceiling",4,"m_ceiling_4",10,HARD).Key("infinite");
		new MissionVO("ceiling","ceiling",5,"m_ceiling_5",3,VERYHARD).ResetTrigger("endGameSession").Key("infinite");

		new MissionVO("survival","update",1,"m_survival_1",1500,EASY).MissionCheck(FPM.checkDash).ResetTrigger("dash");
		new MissionVO("survival","noDashKill",2,"m_survival_2",10,SIMPLE);
		new MissionVO("survival","update",3,"m_survival_3",2100,MEDIUM).MissionCheck(FPM.checkDash).ResetTrigger("dash");
		new MissionVO("survival","noDashKill",4,"m_survival_4",10,HARD).Key("infinite");
		new MissionVO("survival","update",5,"m_survival_5",1800,VERYHARD).MissionCheck(FPM.checkDash).ResetTrigger("dash").Key("infinite");

		// Achievements are built the same way; the last argument is the count to reach.
		new AchievementVO("VANQUISHER OF EVIL","achievement_desc_01","killedBoss","boss",1);
		new AchievementVO("BOMBALICIOUS!","achievement_desc_02","bombKill2","bomb",15).ResetTrigger("bombEnd");
		new AchievementVO("CONQUEROR","achievement_desc_03","completedAllMissions","mission_flag",1);
		new AchievementVO("KNIGHT OF THE ROUND TABLE","achievement_desc_04","allBought","knight_round_table",55);
		new AchievementVO("FASTER THAN THE SPEED OF LIGHT","achievement_desc_05","killedBoss","faster_speed_light",1).MissionCheck(FPM.checkTimeBossKill).GoalParam1(12600);
		new AchievementVO("SKY'S THE LIMIT","achievement_desc_06","update","sky_limit",100000).MissionCheck(FPM.checkHeight);

		// Sets the maximum of the missions-finished gauge.
		MissionFinishedGauge.setMax(40);

		// Starts the missions only after every mission and achievement above is registered.
		MissionMaster.startMissions();
		
		MissionMaster.caller.Listen("accomplished",onMissionAccomplished);
		MissionMaster.caller.Listen("accomplishedAchievement",onAchievementAccomplished);
	}
	
	private void onAchievementAccomplished (string p)
	{
		// p is the slot index as text; it must parse to an int and index
		// MissionMaster.achievements.
		AchievementVO mission=(AchievementVO)MissionMaster.achievements[int.Parse(p)].mission;
		MissionPopup.showPopup(mission.pic,mission.description,true,mission.title);
		// Saved at once only when no gameplay helper exists; during a run, endDebrief saves the
		// missions.
		if(GameMaster.helper==null)
			MissionMaster.save();

		Flurry.logEvent(mission.title);
	}
	
	private void onMissionAccomplished (string p)
	{
		// p is a slot index in text form; the popup shows that slot's mission without a title.
		MissionVO mission=MissionMaster.slots[int.Parse(p)].mission;
		MissionPopup.showPopup(mission.pic,mission.description,false,string.Empty);
	}

	public void showQuests(UI bt){
		// After all missions are finished the alternate missions page is shown; both pages go
		// through the menu slide tracker.
		if(Master.stats.finishedAllMissions){
			transitInMenu(UI.getPage("sc_missions2"));
			UI.getPage("sc_missions2").show();
		}else{
			transitInMenu(UI.getPage("sc_missions"));
			UI.getPage("sc_missions").show();
		}
	}
	
	/// <summary>
	/// Copies the current distance, truncated to int, into the mission's progress and succeeds once
	/// it reaches the goal.
	/// </summary>
	public bool checkHeight(MissionSlot mission){
		mission.mission.advancement=(int)GameMaster.helper.currentDist;
		return mission.mission.advancement>=mission.mission.goal;
	}

	public bool checkHeightBeforeTime(MissionSlot mission){
		mission.mission.advancement=(int)GameMaster.helper.currentDist;
		// advParam1 counts calls and is compared before the increment. With goalParam1 = 2400,
		// once it has counted 2400 updates the mission is disabled, though this call still reports
		// distance against the goal.
		if(mission.mission.advParam1++>=mission.mission.goalParam1){
			mission.disableMission();
		}
		return mission.mission.advancement>=mission.mission.goal;
	}
	
	public void hideParent(UI bt){
		// Hides the page containing the pressed button.
		UI.getParent(bt.gameObject).hide();
	}

	public void beginGameplay(UI bt){
		Global.infiniteMode=false;
		// Story mode after finishing the story locks mission progress; beginGameplayInfinite and
		// gotoShop2 apply the matching rules.
		if(Master.stats.finishedStory){
			MissionMaster.progressLocked=true;
		}
		commonBeginGameplay();
	}
	
	private void commonBeginGameplay(){
		UI.getPage("sc_mainMainMenu").hide();
		// The camera tween is needed to finish before gameplay really starts: beginGameplayForReal
		// runs on its completion and only then allows pausing.
		Transform cam=GameObject.Find("gameplayCam").transform;
		GameMaster.caller.Call("initializeGameplay0");
		// Two-stage start: initializeGameplay0 is sent now and initializeGameplay when the 1.8 s
		// camera move ends.
		HOTween.To(cam,1.8f,new TweenParms().Ease(EaseType.EaseInOutQuad).Prop("localPosition",new Vector3(0,-768,-305)).OnComplete(beginGameplayForReal));
		AudioController.SetCategoryVolume("Music",.7f,1,ActiveState.Generic);
		AudioController.PlayMusic("Shop");
	}
	
	private void beginGameplayForReal(){
		GameMaster.caller.Call("initializeGameplay");
		GameMaster.canPause=true;
	}

	public void beginGameplayInfinite(UI bt){
		// Infinite mode never locks mission progress.
		Global.infiniteMode=true;
		MissionMaster.progressLocked=false;
		commonBeginGameplay();
	}

	public void showMainMenu(UI bt){
		// Pausing is disabled before the transition; showMainMenuP, called from the pause screen,
		// skips this.
		GameMaster.canPause=false;
		transitTo(showMainMenu2);
	}

	public void showMainMenuP(UI bt){
		transitTo(showMainMenu2);
	}

	public void showMainMenu2(){
		AudioController.SetCategoryVolume("Music",1,0,ActiveState.Generic);
		AudioController.PlayMusic("Title");
		// The infinite button is available only after the story is finished.
		UI.getItem("bt_infinite").GetComponent<Button>().available=Master.stats.finishedStory;
		// A player who has already played gets the menu; a first-timer goes from the title to the
		// intro movie after a delay.
		if(Master.stats.alreadyPlayed){
			UI.getPage("sc_mainMainMenu").show();
			if(Master.stats.showArrows){
				UI.getPage("arrowsForInfinite").show();
			}else{
				UI.getPage("arrowsForInfinite").hide();
			}
		}else{
			UI.getPage("sc_title").hide();
			PuppetMaster.WaitToDo(showIntro,20,ActiveState.Generic);
		}
		UI.getPage("MissionOverviewForLaunch").hide(true);
		if(!Global.infiniteMode){
			Master.startScene("gameplay");
		}else{
			Master.startScene("gameplay");
		}
		// The gameplay camera is moved back to its menu position a moment after the scene starts.
		PuppetMaster.WaitToDo(showMainMenu3,1,ActiveState.Generic);
	}

	private void showMainMenu3(){
		Transform cam=GameObject.Find("gameplayCam").transform;
		cam.localPosition=new Vector3(0,-27,-305);
	}


	/// <summary>
	/// Restart path: reloads the gameplay scene with GameMaster.ready cleared, sends
	/// initializeGameplay0 through the scheduler, then calls beginGameplayForReal after a further
	/// delay, keeping the two stages in order.
	/// </summary>
	private void beginGameplay2(){
		UI.getPage("sc_mainMenu").hide();
		UI.getPage("sc_title").hide();
		GameMaster.ready=false;
		Master.startScene("gameplay");
		
		PuppetMaster.WaitToDo(delegate(){GameMaster.caller.Call("initializeGameplay0");},0,ActiveState.Generic);
		PuppetMaster.WaitToDo(beginGameplayForReal,2,ActiveState.Generic);
	}


	public void showMissionsToDo(){
		UI.getPage("MissionOverviewForLaunch").show();
		UI.showGroup("missionForLaunch");
	}

	/// <summary>
	/// Handler for the debrief restart: does nothing while princess cards animate. During the count
	/// it only ends the debrief, so a second press is needed to restart. After a boss kill it goes
	/// to the boss-kill menu. Otherwise it transitions into a new run and closes the debrief and
	/// pause pages.
	/// </summary>
	public void restartGO(UI bt=null){
		if(!showingPrincesses){
			if(debriefing){
				endDebrief();
			}else if(killedBoss){			
				// Cleared first so that a later press cannot schedule showKilledBoss a second
				// time.
				killedBoss=false;
				UI.getPage("sc_debrief").hide();
				PuppetMaster.WaitToDo(showKilledBoss,60,ActiveState.Generic);
			}else{
				GameMaster.canPause=false;
				transitTo(restartGO2);
				UI.getPage("sc_debrief").hide();
				UI.getPage("goldRecord").hide();
				UI.getPage("distRecord").hide();
				UI.getPage("timeRecord").hide();
				UI.getPage("sc_pause").hide();
				UI.getPage("sc_pause2").hide();
				hideDarkBG();
			}
		}
	}

	void showKilledBoss ()
	{
		// Opens the missions keyed "infinite", sets a new goal, draws new missions and saves
		// before leaving for the menu.
		MissionMaster.unlock("infinite");
		MissionMaster.currentGoal=70;
		MissionMaster.getNewMissions(false);
		MissionMaster.save();
		UI.hideGroup("beatBoss",false);
		killedBoss=false;
		continueBossKilled(null);
	}
	
	public void continueBossKilled(UI bt){
		GameMaster.pause();
		UI.getPage("sc_debrief_killedBoss").hide();
		UI.getPage("bossKilledContinueButton").hide();
		showMainMenuFromKilled(bt);
	}
	
	/// <summary>
	/// Leaves a finished boss run: closes the result and pause pages, then transitions to
	/// showMainMenuFromKilled2, which ends gameplay and shows the main menu.
	/// </summary>
	private void showMainMenuFromKilled(UI bt){
		GameMaster.canPause=false;
		transitTo(restartGO2);
		UI.getPage("sc_debrief").hide();
		UI.getPage("goldRecord").hide();
		UI.getPage("distRecord").hide();
		UI.getPage("timeRecord").hide();
		UI.getPage("sc_pause").hide();
		UI.getPage("sc_pause2").hide();
		hideDarkBG();
		transitTo(showMainMenuFromKilled2);
	}
	
	private void showMainMenuFromKilled2(){
		GameMaster.canPause=false;
		GameMaster.endGameplay(false);
		showMainMenu2();
	}
	
	/// <summary>
	/// The popup helpers below share a pattern: show the page with its controller disabled, then
	/// after a delay show its continue button and enable it, so the popup cannot be dismissed until
	/// the continue button appears.
	/// </summary>
	public void newGameAsk(UI bt){
		Page page=UI.getPage("pop_newGame");
		page.show();
		page.GetComponent<ControllerPage>().disable();
		PuppetMaster.WaitToDo(newGameAsk2,30,ActiveState.Generic);
		showDarkBG();
	}
	
	private void newGameAsk2(){
		UI.getPage("newGameContinueButton").show();
		UI.getPage("pop_newGame").GetComponent<ControllerPage>().enable();
	}

	public void showTuto(){
		Page page=UI.getPage("pop_tuto");
		page.show();
		page.GetComponent<ControllerPage>().disable();
		PuppetMaster.WaitToDo(showTuto2,30,ActiveState.Generic);
		showDarkBG();
	}
	
	private void showTuto2(){
		UI.getPage("tutoContinueButton").show();
		UI.getPage("pop_tuto").GetComponent<ControllerPage>().enable();
	}
	
	public void showRoof(){
		Page page=UI.getPage("pop_roof");
		page.show();
		page.GetComponent<ControllerPage>().disable();
		PuppetMaster.WaitToDo(showRoof2,30,ActiveState.Generic);
		showDarkBG();
	}
	
	private void showRoof2(){
		UI.getPage("roofContinueButton").show();
		UI.getPage("pop_roof").GetComponent<ControllerPage>().enable();
	}

	public void showUnlock(UI bt=null){
		// Purchases made from this popup are logged with the "popup" context.
		buyContext="popup";
		Page page=UI.getPage("pop_unlock");
		page.show();
		page.GetComponent<ControllerPage>().disable();
		PuppetMaster.WaitToDo(showUnlock2,30,ActiveState.Generic);
		showDarkBG();
	}
	
	private void showUnlock2(){
		UI.getPage("unlockContinueButton").show();
		UI.getPage("pop_unlock").GetComponent<ControllerPage>().enable();
	}

	public void hideUnlock(UI bt){
		UI.getPage("pop_unlock").hide();
		// The context returns to "shop" only after a delay, not at the moment the popup closes.
		PuppetMaster.WaitToDo(delegate(){buyContext="shop";},30,ActiveState.Generic);
	}
	
	public void newGame(UI bt){
		// Wipes stats and missions and saves both at once, so the reset survives a restart even if
		// the intro is skipped.
		StatsCentral.reset();
		MissionMaster.resetAll();
		MissionMaster.save();
		StatsCentral.save();
		// The meter object may not exist, so it is moved only when found.
		if(GameObject.Find("missionsMeterDebriefing")!=null){
			Debug.Log(" yeah");
			GameObject.Find("missionsMeterDebriefing").transform.position=new Vector3(679,-204,0);
		}
		UI.getPage("pop_newGame").hide();
		UI.getPage("newGameContinueButton").hide();
		UI.hideGroup("beatBoss");
		hideDarkBG();
		showIntro();
	}

	public void restartGOP(UI bt){
		restartGO();
	}

	/// <summary>
	/// Called when the intro movie ends: starts a story run, then adjusts the music a moment later.
	/// </summary>
	public void goOnIntro(){
		beginGameplay(null);
		PuppetMaster.WaitToDo(delegate(){
			AudioController.PlayMusic("Title");
			AudioController.PlayMusic("Shop");
			AudioController.SetCategoryVolume("Music",.7f,1,ActiveState.Generic);},1,ActiveState.Generic);
	}
	
	public void beginStartGame(UI bt){
		Global.infiniteMode=false;
		gotoShop(null);
	}
	
	/// <summary>
	/// Marks the player as having played before, so later menu visits skip the intro.
	/// </summary>
	public void showIntro(){
		GameMaster.canPause=false;
		Master.stats.alreadyPlayed=true;
		Global.infiniteMode=false;
		UI.getPage("sc_mainMainMenu").hide();
		playMovie("Intro(c2).mp4",goOnIntro);
	}

	public void gotoShopP(UI page){
		gotoShop();
	}

	/// <summary>
	/// Same branch order as restartGO: during the count it only ends the debrief; after a boss kill
	/// it goes to showKilledBoss; otherwise it closes the records and moves to the shop through a
	/// transition.
	/// </summary>
	public void gotoShop(UI bt=null){
		GameMaster.canPause=false;
		if(debriefing){
			endDebrief();
		}else if(killedBoss){
			UI.getPage("sc_debrief").hide();
			PuppetMaster.WaitToDo(showKilledBoss,60,ActiveState.Generic);
		}else{
			UI.getPage("goldRecord").hide();
			UI.getPage("distRecord").hide();
			UI.getPage("timeRecord").hide();
			hideDarkBG();
			transitTo(gotoShop2);
			hideHud();
		}
	}
	
	public void gotoGameplay(UI page=null){
		transitTo(beginGameplay2);
	}

	public void showShop(UI bt=null){
		transitInMenu(UI.getPage("sc_shop"));
		UI.getPage("sc_pause").hide();
		UI.getPage("sc_pause2").hide();
		UI.getPage("sc_shop").show();
	}

	/// <summary>
	/// Runs behind the transition: ends gameplay, forces the interface state and sets the mission
	/// lock, open in infinite mode or before the story ends and closed otherwise.
	/// </summary>
	private void gotoShop2(){
		buyContext="shop";
		UI.getPage("MissionOverviewForLaunch").hide(true);
		GameMaster.endGameplay(true);
		if(GameMaster.gameState!=ActiveState.Interface)
			GameMaster.gameState=ActiveState.Interface;
		if(Global.infiniteMode||!Master.stats.finishedStory){
			MissionMaster.progressLocked=false;
		}else{
			MissionMaster.progressLocked=true;
		}

		AudioController.SetCategoryVolume("Music",1,0,ActiveState.Generic);
		// The music is stopped first unless the title track is playing.
		if(AudioController.GetCurrentMusicName()!="Title")
			AudioController.StopMusic();
		AudioController.PlayMusic("Shop");
		UI.getPage("sc_mainMenu").show();

		// The launcher, HUD, timer and mission overview are hidden instantly, since the transition
		// already covers the screen.
		UI.getPage("launcher").hide(true);
		UI.hideGroup("hud");
		UI.getPage("time").hide(true);
		UI.getPage("MissionOverviewForLaunch").hide(true);
	}

	public void showEndingCinematic(){
		// After a boss kill the outro leads to finishedStory. Otherwise it leads to
		// GameMaster.died and can be skipped by input.
		if(killedBoss){
			playMovie("outro(c2).mp4",delegate(){
				PuppetMaster.WaitToDo(finishedStory,20,ActiveState.Generic);
			});
		}else{
			playMovie("outro(c2).mp4",delegate{
				PuppetMaster.WaitToDo(GameMaster.died,20,ActiveState.Generic);
			},true);
		}
	}

	private void playMovie(string moviePath, Action todoAfter, bool cancel=false){
		UI.getPage("sc_blackFade").show();

		PuppetMaster.WaitToDo(delegate(){
			if(cancel){
				Handheld.PlayFullScreenMovie(moviePath,Color.black,FullScreenMovieControlMode.CancelOnInput);
			}else{
				Handheld.PlayFullScreenMovie(moviePath,Color.black,FullScreenMovieControlMode.Hidden);
			}
			UI.getPage("sc_blackFade").hide();
			todoAfter();
		},60,ActiveState.Generic);
	}

	public void goOnMissions(UI bt){
		UI.getPage("sc_debrief_missions").GetComponent<MissionPageController>().Confirm();
	}

	public void hideHud(bool instant=false){
		UI.hideGroup("hud",instant);
		UI.getPage("time").hide(instant);
	}

	private void restartGO2(){
		GameMaster.canPause=false;
		// Pausing stays off for a short delay after the restart.
		PuppetMaster.WaitToDo(delegate{
			GameMaster.canPause=true;},20,ActiveState.Generic);
		GameMaster.endGameplay(false);
		beginGameplay2();
		hideHud(true);
		UI.getPage("MissionOverviewForLaunch").hide(true);
	}

	public void showDarkBG(){
		UI.getPage("sc_darkBG").show();
	}

	public void hideDarkBG(){
		UI.getPage("sc_darkBG").hide();
	}

	public void showArmory(UI bt){
		transitInShop(UI.getPage("armory"));
		UI.getPage("armory").show();
	}

	/// <summary>
	/// Slides shop tabs. When the last press was "left", the old page leaves to +900 and the new
	/// one enters from -900; any other press mirrors this. Vertical offsets are zeroed, and the new
	/// page becomes the one to slide out next time.
	/// </summary>
	private void transitInShop(Page newPage){
		Tween2PhasesPageAddon newCast=newPage.GetComponent<Tween2PhasesPageAddon>();
		lastShownPage.hidePosition.y=0;
		newCast.showStartPosition.y=0;

		if(ControllerPage.lastPressed=="left"){
			lastShownPage.hidePosition.x=900;
			newCast.showStartPosition.x=-900;
		}else{
 			lastShownPage.hidePosition.x=-900;
			newCast.showStartPosition.x=900;
		}

		lastShownPage=newCast;
	}

	/// <summary>
	/// Same slide logic as transitInShop, tracked separately for menu screens through
	/// lastShownPage2.
	/// </summary>
	private void transitInMenu(Page newPage){
		Tween2PhasesPageAddon newCast=newPage.GetComponent<Tween2PhasesPageAddon>();
		lastShownPage2.hidePosition.y=0;
		newCast.showStartPosition.y=0;
		
		if(ControllerPage.lastPressed=="left"){
			lastShownPage2.hidePosition.x=900;
			newCast.showStartPosition.x=-900;
		}else{
			lastShownPage2.hidePosition.x=-900;
			newCast.showStartPosition.x=900;
		}
		
		lastShownPage2=newCast;
	}

	public void showAccessories(UI bt){
		transitInShop(UI.getPage("accessories"));
		UI.getPage("accessories").show();
	}

	public void showAchievements(UI bt){
		transitInMenu(UI.getPage("sc_achievements"));
		UI.getPage("sc_achievements").show();
	}

	public void goOnPrincess(UI bt){
		((NewPrincessScreen)UI.getPage("sc_newPrincess")).Confirm();
	}

	public void showPotions(UI bt){
		// The main potions tab is used once potionTab is set by unlockNewFeature level 3; before
		// that the alternate page shows.
		if(Master.stats.potionTab){
			transitInShop(UI.getPage("potions"));
			UI.getPage("potions").show();
			UI.getPage("potions").show();
		}else{
			transitInShop(UI.getPage("potions2"));
			UI.getPage("potions2").show();
			UI.getPage("potions2").show();
		}
	}

	internal void showDied(){
		// Music is dimmed and paused now, and debriefBGM restores it after a short delay.
		AudioController.SetCategoryVolume("Music",.1f,0,ActiveState.Generic);
		AudioController.PauseMusic();
		PuppetMaster.WaitToDo(debriefBGM,5,ActiveState.Generic);
		// Starts the debrief state; the forced updateDist below shows 0 m.
		lastDistanceShown=-5;
		debriefing=true;

		UI.getPage("distRecord").hide(true);
		UI.getPage("goldRecord").hide(true);
		UI.getPage("timeRecord").hide(true);
		// The time panel appears only for timed runs after the boss is finished; without it the
		// info block moves to x = 150.
		showTime=GameMaster.helper.timeEnabled&&Global.finishedBoss;
		if(killedBoss&&!Master.stats.finishedStory){
			UI.getPage("bt_restartOnKilledBoss").show();
			UI.getPage("normalButtons").hide();
		}else{
			UI.getPage("bt_restartOnKilledBoss").hide();
			UI.getPage("normalButtons").show();
		}
		if(!showTime){
			UI.getItem("timeInfo").SetActive(false);
			Vector3 pos=UI.getItem("debriefInfo").transform.localPosition;
			pos.x=150;
			UI.getItem("debriefInfo").transform.localPosition=pos;
		}else{
			UI.getItem("timeInfo").SetActive(true);
			Vector3 pos=UI.getItem("debriefInfo").transform.localPosition;
			pos.x=0;
			UI.getItem("debriefInfo").transform.localPosition=pos;
			// Run time and best time are divided by 6 before formatting.
			UI.setText("timeInput",GameMaster.helper.timify(GameMaster.helper.realTime/6));
			UI.setText("timeRecordInput",GameMaster.helper.timify(Master.stats.bestTime/6));
			// A best time of 0 means none is recorded yet, so the first timed run always sets it.
			if(GameMaster.helper.realTime<Master.stats.bestTime||Master.stats.bestTime==0){
				Master.stats.bestTime=GameMaster.helper.realTime;
				UI.getPage("timeRecord").show();
			}
		}

		distanceShown=0;
		// Records and death counts are kept per mode: normal and infinite.
		if(!Global.infiniteMode){
			UI.setText("distRecordInput",spacify(Master.stats.bestDistanceNormal)+" m");
			UI.setText("goldRecordInput",spacify(Master.stats.bestGoldNormal));
			Master.stats.numdied++;
		}else{
			UI.setText("distRecordInput",spacify(Master.stats.bestDistanceInfinite)+" m");
			UI.setText("goldRecordInput",spacify(Master.stats.bestGoldInfinite));
			Master.stats.numdiedInfinite++;
		}
		UI.setText("goldInput",spacify(goldGiven+goldGiven2));
		UI.setText("distInput",spacify(0)+" m");

		updateDist(true);
		
		// Snapshot used by decideNextDebriefScreen and showPrincess, which step through new floors
		// without changing lastLastFloor.
		lastLastFloor2=lastLastFloor;

		hideHud();
		// When new princesses were freed, the next screen waits a short delay; otherwise it is
		// chosen at once.
		if(lastLastFloor2<lastFloor)
		{
			PuppetMaster.WaitToDo(decideNextDebriefScreen,20,ActiveState.Generic);
		}else{
			decideNextDebriefScreen();			
		}
	}

	public void closeMeGameplay (UI page)
	{
		// Closes the popup and gives control back to gameplay.
		closeMe(page);
		MainChar.instance.lastStomped=true;
		GameMaster.gameState=ActiveState.Play;
	}
	
	public void closeMeGameplayRoof (UI page)
	{
		closeMe(page);
		// Closes the roof popup, then ends the run after a delay.
		PuppetMaster.WaitToDo(GameMaster.died,35,ActiveState.Generic);
	}
	
	public void closeMe (UI page)
	{
		((Page)page).hide();
		UI.getPage("newGameContinueButton").hide();
		UI.getPage("roofContinueButton").hide();
		UI.getPage("tutoContinueButton").hide();
		UI.getPage("unlockContinueButton").hide();
		hideDarkBG();
	}

	private void debriefBGM(){
		AudioController.SetCategoryVolume("Music",1,.3f,ActiveState.Generic);
		AudioController.PlayMusic("Title");
	}

	public void resume(UI bt){
		GameMaster.resumeAsked();
	}

	/// <summary>
	/// Priority: a newly freed princess first, then finished missions when progress is not locked,
	/// otherwise the normal debrief after asking for a missions check.
	/// </summary>
	public void decideNextDebriefScreen(){
		showDarkBG();
		if(lastLastFloor2<lastFloor){
			showPrincess();
		}else if(MissionMaster.aMissionHasFinished()&&!MissionMaster.progressLocked){
			showMissions();
		}else{
			Master.caller.Call("checkIfMissionsAreDone2");
			normalDebrief();
		}
	}

	private void showMissions(){
		UI.getPage("sc_debrief_missions").show();
	}

	private void showPrincess(){
		((NewPrincessScreen)UI.getPage("sc_newPrincess")).prepareToShowItemNumber(++lastLastFloor2);
		unlockNewFeature(lastLastFloor2);
		Flurry.addParam("num_died",Master.stats.numdied.ToString());
		Flurry.logEvent("release_princess_no"+lastLastFloor2);
	}
	
	private void showHaveKey(){
		BaseParticle.particleCam=GameObject.Find("UI Camera").GetComponent<Camera>();
		Page page=UI.getPage("sc_newKey");
		// Outside a debrief, closing the key page also removes the dark background.
		if(!debriefing)
			page.caller.Listen("hide",showBossMission);
		page.show();
		showDarkBG();
	}
	
	private void showBossMission()
	{
		hideDarkBG();
	}

	private void allMissionsFinished(){
		if(debriefing){
			// The debrief missions meter is moved back in z so the all-missions page shows in
			// front, then the debrief continues after a delay.
			if(GameObject.Find("missionsMeterDebriefing")){
				GameObject.Find("missionsMeterDebriefing").transform.Translate(0,0,-1000f);
			}
			UI.getPage("sc_allMissions").show();
			PuppetMaster.WaitToDo(delegate(){Master.caller.Call("goOnWithContinue");},10,ActiveState.Generic);
		}else{
			UI.getPage("sc_missions2").show();
		}
	}

	private void normalDebrief(){
		pitchShift=.85f;
		// Gold change since the count began. E.g. golds 1200, beginGameGold 1000, gifts 50 + 30:
		// goldDiff = 200, beginGameGold becomes 1280, golds is set to 1280 and endGameGold grows
		// by 200.
		goldDiff=Master.stats.golds-beginGameGold;
		beginGameGold=Master.stats.golds+goldGiven+goldGiven2;
		Master.stats.golds=beginGameGold;
		endGameGold+=goldDiff;

		// i runs from 10 down to 1. With lastLastFloor = 3, cards 1 to 3 show as revealed and 4 to
		// 10 stay hidden, so new cards can appear during the animation.
		for(int i=11;i-->1;){
			if(i>lastLastFloor){
				accessDebriefPrincess(i).notYetAppeared();
				accessDebriefItem(i).notYetAppeared();
			}else{
				accessDebriefPrincess(i).appeared();
				accessDebriefItem(i).appeared();
			}
		}

		// With new floors, the card chain runs first and then the count. E.g. lastLastFloor 2 and
		// lastFloor 3: card 3 is revealed, lastLastFloor ends at 4, then the count starts.
		if(lastLastFloor<lastFloor){
			showingPrincesses=true;
			lastLastFloor++;
			// Tagged "debrief" so endDebrief can cancel the pending step when the player skips.
			PuppetMaster.WaitToDo(beginDebriefPrincessUnlock,30,"debrief",ActiveState.Generic);
		}else{
			PuppetMaster.WaitToDo(beginDebriefCount,40,"debrief",ActiveState.Generic);
		}
		UI.getPage("sc_debrief").show();
	}

	DebriefItem accessDebriefPrincess (int num)
	{
		// Card names use two digits: 7 gives "princessOutline07", 10 gives "princessOutline10".
		string str;if(num<10){
			str="0"+num;
		}else{
			str=""+num;
		}
		return UI.getItem("princessOutline"+str).GetComponent<DebriefItem>();
	}

	DebriefItem accessDebriefItem (int num)
	{
		string str;
		if(num<10){
			str="0"+num;
		}else{
			str=""+num;
		}
		return UI.getItem("circle"+str).GetComponent<DebriefItem>();
	}

	/// <summary>
	/// Reveals the current princess card, schedules its item card and a flip sound, then either
	/// repeats for the next floor or starts the count.
	/// </summary>
	private void beginDebriefPrincessUnlock(){
		accessDebriefPrincess(lastLastFloor).appear();
		AudioController.Play("princess_card_flip_00");
		PuppetMaster.WaitToDo(accessDebriefItem(lastLastFloor).appear,13,"debrief2",ActiveState.Generic);
		PuppetMaster.WaitToDo(delegate{AudioController.Play("princess_card_flip_00");},13,"debrief2-2",ActiveState.Generic);
		lastLastFloor++;
		if(lastLastFloor<=lastFloor)
			PuppetMaster.WaitToDo(beginDebriefPrincessUnlock,33,"debrief",ActiveState.Generic);
		else
			PuppetMaster.WaitToDo(beginDebriefCount,33,"debrief",ActiveState.Generic);
	}

	private void beginDebriefCount(){
		showingPrincesses=false;
		// Count length grows with the square root of the distance: 10000 m gives 1 + 100 × 0.015 =
		// 2.5 s. updateDist runs on each tween update and endDebrief on completion.
		tween=HOTween.To(this,1+Mathf.Sqrt(runDistance)*.015f,new TweenParms().Ease(EaseType.EaseOutCubic).Prop("distanceShown",runDistance).OnUpdate(updateDist).OnComplete(endDebrief));
	}

	private void updateDist(){
		updateDist(false);
	}

	private void updateDist(bool forceUpdate){
		lastUpdate++;
		// Throttled: it refreshes only after more than 10 m of progress, unless forced.
		if(distanceShown-lastDistanceShown>10||forceUpdate){

			// Forced calls stay silent; otherwise the loot sound plays only after more than two
			// calls, each time at a slightly higher pitch.
			if(!forceUpdate&&lastUpdate>2){
				pitchShift+=.01f;
				AudioController.Play("loot_00").audio.pitch=pitchShift;
				lastUpdate=0;
			}
			int goldTemp=goldGiven+goldGiven2;
			// The stored gold rises with the counted distance, so each metre is one gold on top of
			// beginGameGold.
			Master.stats.golds=beginGameGold+distanceShown;
			int goldTemp2=goldTemp+distanceShown;
			UI.setText("distInput",spacify(distanceShown)+" m");
			UI.setText("goldInput",spacify(goldTemp2));
			// Record badges appear as soon as the running value passes the stored best of the
			// current mode.
			if(Global.infiniteMode){
				if(distanceShown>Master.stats.bestDistanceInfinite){
					UI.getPage("distRecord").show();
				}
				if(goldTemp2>Master.stats.bestGoldInfinite){
					UI.getPage("goldRecord").show();
				}
			}else{
				if(distanceShown>Master.stats.bestDistanceNormal){
					UI.getPage("distRecord").show();
				}
				if(goldTemp2>Master.stats.bestGoldNormal){
					UI.getPage("goldRecord").show();
				}
			}
			lastDistanceShown=distanceShown;
		}
	}

	public void adjustCamera(UI page=null){
		UI.getItem("UI Camera").GetComponent<AdjustmentCamera>().start();
		UI.getPage("sc_adjustScreen").show();
		showDarkBG();
	}

	/// <summary>
	/// Confirms the camera adjustment started by adjustCamera and closes its page.
	/// </summary>
	public void confirmScrenAdjust(UI page=null){
		UI.getItem("UI Camera").GetComponent<AdjustmentCamera>().confirm();
		UI.getPage("sc_adjustScreen").hide();
		hideDarkBG();
	}

	/// <summary>
	/// Ends the debrief immediately or on tween completion: kills the count and pending "debrief"
	/// steps, jumps the display to the final distance, commits gold and floor, and records bests
	/// before saving stats and missions.
	/// </summary>
	private void endDebrief(){
		Shop.checkIfSomethingCanBeBought();
		debriefing=false;
		if(tween!=null)tween.Kill();
		PuppetMaster.StopWaitToDo("debrief",ActiveState.Generic);
		distanceShown=runDistance;
		updateDist(true);
		// The final gold is endGameGold.
		Master.stats.golds=endGameGold;
		Master.stats.lastFloor=lastFloor;

		if(Global.infiniteMode){
			Master.stats.bestDistanceInfinite=Mathf.Max(runDistance,Master.stats.bestDistanceInfinite);
			Master.stats.bestGoldInfinite=Mathf.Max(goldGiven+goldGiven2+runDistance,Master.stats.bestGoldInfinite);
			// Also matches on a tie with the previous best, so an equal distance is logged again.
			if(runDistance==Master.stats.bestDistanceInfinite){
				Flurry.addParam("run_distance",runDistance.ToString());
				Flurry.logEvent("best_distance_infinite");
			}
		}else{
			Master.stats.bestDistanceNormal=Mathf.Max(runDistance,Master.stats.bestDistanceNormal);
			Master.stats.bestGoldNormal=Mathf.Max(goldGiven+goldGiven2+runDistance,Master.stats.bestGoldNormal);
		}
		StatsCentral.save();
		MissionMaster.save();
		FlurryEndSession.SendSession();
		showTime=false;
	}

	private void transitTo(Action act){
		transit.todo=act;
		transit.show();
	}

	/// <summary>
	/// Inserts a comma every three digits from the right, keeping a leading minus sign. E.g. 1000
	/// gives "1,000", 999 is unchanged, and -1234567 becomes "-1,234,567" (len 7 with offset 1;
	/// commas at 5, then 2).
	/// </summary>
	public static string spacify(int val){
		string str=val.ToString();
		List<char> str2=new List<char>(str.ToCharArray());
		int len=str2.Count;
		int offset=0;
		if(str.IndexOf("-")==0){
			len--;//counting the minus sign
			offset=1;
		}
		while(len-3>0){
			len-=3;
			str2.Insert(len+offset,',');
		}
		return new string(str2.ToArray());
	}

	internal void onPause (){
		// The alternate pause page is used once all missions are finished; onResume hides both.
		if(!Master.stats.finishedAllMissions){
			UI.getPage("sc_pause").show();
		}else{
			UI.getPage("sc_pause2").show();
		}
		showDarkBG();
		AudioController.SetCategoryVolume("Music",.5f,0,ActiveState.Generic);
	}
	
	internal void onResume (){
		UI.getPage("sc_pause").hide();
		UI.getPage("sc_pause2").hide();
		hideDarkBG();
		AudioController.SetCategoryVolume("Music",1,0,ActiveState.Generic);
	}
	/// <summary>
	/// Called per freed princess by showPrincess. Levels 1 to 5 add spawns or stats and unlock
	/// mission groups; 6 to 10 raise bomb, horn and heart stats. Any other level does nothing.
	/// </summary>
	public static void unlockNewFeature(int level){
		switch (level) {
		case 1:
			Master.stats.bonusSpawns.Add(new BonusVO("gold",475,1050,1.5f));
			break;
		case 2:
			Master.stats.bonusSpawns.Add(new BonusVO("bombs",700,1625));
			Master.stats.mainStats.bomb=1;
			MissionMaster.unlock("bombs");
			break;
		case 3:
			Master.stats.potionTab=true;
			// The potion spawn is added only when the player already has a potion stat above zero.
			if(Master.stats.mainStats.potion>0){
				Master.stats.bonusSpawns.Add(new BonusVO("potion",700,1825));
			}
			MissionMaster.unlock("potions");
			break;
		case 4:
			Master.stats.bonusSpawns.Add(new BonusVO("goodies",825,3075));
			MissionMaster.unlock("goodies");
			break;
		case 5:
			Master.stats.bonusSpawns.Add(new BonusVO("cor",1006,5075));
			Master.stats.mainStats.hornMin=1;
			Master.stats.mainStats.hornMax=1;
			MissionMaster.unlock("horns");
			break;
		case 6:
			Master.stats.mainStats.bomb=2;
			break;
		case 7:
			Master.stats.mainStats.hornMax=2;
			break;
		case 8:
			Master.stats.mainStats.hearts=2;
			break;
		case 9:
			Master.stats.mainStats.hornMax=3;
			break;
		case 10:
			Master.stats.mainStats.bomb=3;
			break;
		default:
			break;
		}
	}
	internal void finishedStory (){
		// Only the first story completion flags the boss kill for the debrief and turns on the
		// infinite-mode arrows.
		if(!Master.stats.finishedStory){
			instance.killedBoss=true;
			Master.stats.showArrows=true;
		}
		LevelEventMonitor.numDoors=10;
		GameMaster.died();
		// finishedStory is set only after GameMaster.died() has run.
		Master.stats.finishedStory=true;
	}

	public void privacyPolicy(UI bt){
		// Opens the privacy policy page in the system browser.
		Application.OpenURL("http://game-site.example/ios/privacypolicy.html");
	}
	
}
