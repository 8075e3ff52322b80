/*
 * A floating bubble pickup whose reward depends on myType ("potion", "gold", "life", "horn" or
 * "bomb") and on lvl, which init clamps to 1–7. init sets physics and event listeners, init2 picks
 * sprites, size and a launch velocity from the spawn position, and update damps it near the side
 * edges and drops spark particles. When a player kills it, die hands out the reward. A bomb's
 * blast also absorbs the other live bombs and sizes its explosion from their levels, through the
 * static addedPower, blastStats and numDead shared by all instances.
 */
using UnityEngine;

public class Powerup : BasicEnemy {

	/// <summary>
	/// Sums the lvl of the bombs absorbed by the current blast; onCountBombs adds to it and blast
	/// reads it.
	/// </summary>
	private static int addedPower = 0;
	public int lvl;

	private tk2dSprite potion;
	private tk2dSprite bubble;
	private SphereCollider theCollider;

	public string myType;

	/// <summary>
	/// Popup of the most recent blast, which addOnBlast updates; it stays null until blast runs for
	/// the first time.
	/// </summary>
	static private PtsClip blastStats = null;
    static public int numDead = 0;

	public bool group = false;

	private float timeBetweenSpark;

	public override void init() {
		maxHealth = 1;
		base.init();
		speedToGive = 0;
		fX = 0.95f;
		fY = 0.95f;
		floatiness = 1;

		if(lvl < 1) {
			lvl = 1;
		} else if(lvl > 7) {
			lvl = 7;
		}

		pup.Listen("exitFloorCutscene", continueSustain);
		pup.Listen("bossBegan", onBossBegan);
		pup.CancelListen("spawnSpecial", retreatOnFloor);
		pup.Listen("bomb", onCountBombs);
	}

	/// <summary>
	/// Runs on the "bomb" broadcast. Calling dieFeedback directly removes the bomb without going
	/// through die, so it gives no reward of its own.
	/// </summary>
	void onCountBombs() {
		if(myType == "bomb" && !isDead) {
			addedPower += lvl;
			dieFeedback("");
		}
	}

	public override void init2() {
		if(myType != "bomb") {		
			potion = transform.FindChild("item").GetComponent<tk2dSprite>();
		} else {
			potion = transform.FindChild("inside").GetComponent<tk2dSprite>();
			GetComponent<Timeline>().Stop(lvl);
		}
		bubble = GetComponent<tk2dSprite>();
		theCollider = GetComponent<SphereCollider>();
		changeVisual();
		int speed;
		int side = 1;

		Vector3 pos = myTrans.position;
		// Pickups within 125 of a side move inward. Between those margins, grouped ones head
		// toward the center and single ones pick a side at random.
		if(pos.x < centerMinX + 125) {
			side = 1;
		} else if(pos.x > centerMaxX - 125) {
			side = -1;
		} else {
			if(group) {
				if(pos.x > GameMaster.centerX) {
					side = -1;
				} else {
					side = 1;
				}
			} else if(Random.value > .5f) {
				side = -1;
			}
		}

		// This is 0 at y 0 and 1 at y -768. At y -700 it is about 0.91, so vY is Random.Range(-9,
		// 9), an integer from -9 to 8, plus 13.7 plus 5.
		float precentFloor = pos.y / -768;
		speed = Random.Range(12, 14) * side;
		vX = speed;
		vY = Random.Range(-9, 9) + precentFloor * 15;
		if(precentFloor > .8f) {
			vY += 5;
		}
		if(precentFloor < .2f) {
			vY -= 3;
		}
		// This overwrites the -2 that changeVisual set when sustainTimeInit is -1, giving -4 plus
		// 2 × precentFloor instead.
		sustainTreshold = -2 + precentFloor * 2;
		if(sustainTimeInit == -1) {
			sustainTreshold -= 2;
		}
	}
	void onBossBegan() {
		if(!isDead && myType == "horn") {
			pool.pool();
		}
	}

	public override void update() {
		float extraX;
		Vector3 myPos = myTrans.position;
		// Past 100 units from an edge, vX shrinks each frame in proportion to the overshoot: 50
		// units past multiplies it by 0.985.
		if(myPos.x > centerMaxX - 100) {
			extraX = myPos.x - (centerMaxX - 100);
			vX *= (1 - extraX * .0003f);
		} else
		if(myPos.x < centerMinX + 100) {
			extraX = (centerMinX + 100) - myPos.x;
			vX *= (1 - extraX * .0003f);
		}

		// The timer drains faster at higher speed: at speed 13 it loses 0.84 per frame, then
		// restarts at 1 or 2.
		timeBetweenSpark -= Mathf.Sqrt(vX * vX + vY * vY) * .06f + .06f;
		if(timeBetweenSpark < 0) {
			timeBetweenSpark = Random.Range(1, 3);
			GameObject dot = Pooled.instantiate("powerSpark");
			dot.transform.position = myPos;
			dot.transform.Translate(new Vector3(Random.Range(-45, 45), Random.Range(-45, 45), Random.Range(-10, 10)));
		}

		base.update();
	}

	protected override void commonInit() {
		base.commonInit();
		forceY = -.3f;
		// basicGravity is static, so this value reaches every entity that reads it.
		BasicEntity.basicGravity = forceY;
		health = 1;
		fX = .95f;
		fY = .95f;

		invincibleSpawn();
		group = false;
	}
	
	protected override void giveSpeed(int speedToGive) {
	}

	protected override void spawnBonus() {
	}

	/// <summary>
	/// Damage of type "bomb" never hurts a pickup; every other type goes through the base class.
	/// </summary>
	public override bool getHurt (float dmg, string hurtType = "player") {
		if(hurtType != "bomb") {
			return base.getHurt(dmg, hurtType);
		} else {
			return false;
		}
	}

	protected override void die(MainChar player, string hurtType) {
		MissionMaster.incrementMission("item", 1);
		if(player) {
			givePower(player);
		}
		base.die(player, hurtType);
	}

	protected override void retreatOnFloor() {
		pup.SetUpdate(null, "mainUpdate");
		pup.SuspendWaitToDo();
	}

	void continueSustain() {
		pup.SetUpdate(update, "mainUpdate");
		pup.ResumeWaitToDo();
	}

	protected override void dieFeedback(string hurtType) {
		similiDestroy();
	}

	protected void givePower(MainChar player) {
		AudioController.Play("bubble_pop");
		if(myType == "potion") {
			AudioController.Play("potion_00");
			player.getPower();
		} else if(myType == "gold") {
			giveGold(player);
		} else if(myType == "life") {
			giveLife(player);
		} else if(myType == "horn") {
			giveMonster(player);
		} else if(myType == "bomb") {
			blast(player);
		}
	}

	/// <summary>
	/// addedPower must be zeroed before the "bomb" broadcast, which makes the other live bombs add
	/// their lvl. The sum becomes the damage, so absorbed bombs of lvl 2 and 3 give 5.
	/// </summary>
	private void blast(MainChar player) {
		addedPower = 0;
		GameMaster.caller.Call("bomb");
		GameObject bomb = Pooled.instantiate("BombExplosion");
		Explosion boom = bomb.GetComponent<Explosion>();
		boom.damage = addedPower;
		boom.myMaster = player;
		boom.fromBomb = true;
		Vector3 myPos = player.transform.position;
		boom.transform.position = myPos;
		boom.init2();
		GameObject count = GameMaster.helper.showPopup("bombPopup", myPos);
		// The popup starts at 0 and is kept in blastStats so that addOnBlast can count kills into
		// it once numDead is reset.
		count.GetComponent<PtsClip>().init2(0, true, true); // don't calculate points here (= not good)
		blastStats = count.GetComponent<PtsClip>();
		numDead = 0;
		AudioController.Play("bomb_boom");
	}

	void giveMonster(MainChar player) {
		MissionMaster.incrementMission("horn", 1);
		GameMaster.helper.spawnSpecialWave(lvl);
		AudioController.Play("monster_horn_01");
		AudioController.SetCategoryVolume("Music", 0, 0, ActiveState.Generic);
		if( !MainChar.instance.explosiveStrikes ) {
			AudioController.PlayMusic("Level " + Global.songNum + " Normal");
		}
		AudioController.SetCategoryVolume("Music", 1, 3, ActiveState.Generic);
	}

	void giveLife(MainChar player) {
		player.getLifePack(lvl);
		GameMaster.helper.showPopup("lifePopup", myTrans.position);
		AudioController.Play("life_up_01");
	}

	void giveGold(MainChar player) {
		int calc;
		// Levels 1 to 5 pay 100, 250, 500, 750 and 1000. Levels 6 and 7 fall to the default and
		// add 0, while cashExplosion caps its effect at level 5.
		switch(lvl) {
		case 1:
			calc = 100;
			break;
		case 2:
			calc = 250;
			break;
		case 3:
			calc = 500;
			break;
		case 4:
			calc = 750;
			break;
		case 5:
			calc = 1000;
			break;
		default:
			calc = 0;
			break;
		}
		cashExplosion(lvl);
		AudioController.Play("ingame_loot_01");
		GameMaster.helper.goldGiven += calc;
		GameObject count = GameMaster.helper.showPopup("spdPopup", myTrans.position);
		count.GetComponent<PtsClip>().init2(calc, true);
	}

	protected void cashExplosion(int lvl) {
		if(lvl < 1) {
			lvl = 1;
		} else if(lvl > 5) {
			lvl = 5;
		}
		GameObject expl = Pooled.instantiate("enemies/particles/coinExplosionLv" + lvl);
		Vector3 myPos = myTrans.position;
		expl.transform.position = myPos;
		expl.GetComponent<NormalParticleExplosion>().explode(looksStraight, true);
	}

	protected override void addCombo(MainChar player) {
	}

	private void changeVisual() {
		// A sustainTimeInit of -1 keeps sustainTime at -1; otherwise gold lasts 60, life 80 and
		// every other type 160.
		if(sustainTimeInit != -1) {
			if(myType == "gold") {
				sustainTime = 60;
			} else if(myType == "life") {
				sustainTime = 80;
			} else {
				sustainTime = 160;
			}
		} else {
			sustainTime = -1;
			sustainTreshold = -2;
		}
		if(myType != "life") {
			if(myType == "horn" || (myType == "potion" && lvl >= 5)) {
				bubble.scale = new Vector3(1, 1, 1);
				theCollider.radius = 68;
			} else {
				bubble.scale = new Vector3(.75f, .75f, 1);
				theCollider.radius = 51;
			}
			// Non-life sprites are named with lvl - 1 and life sprites with lvl: gold at lvl 3
			// shows "gold2", and life at lvl 3 shows "life3".
			potion.spriteId = potion.GetSpriteIdByName(myType + (lvl - 1));
		} else {
			potion.spriteId = potion.GetSpriteIdByName(myType + lvl);
			bubble.scale = new Vector3(.75f, .75f, 1);
			theCollider.radius = 51;
		}
	}

	/// <summary>
	/// Expects blast to have run so that blastStats is set; each call raises the shown kill count
	/// by one.
	/// </summary>
	static public void addOnBlast() {
		blastStats.setVal(++numDead);
		MissionMaster.incrementMission("bombKill", 1);
	}
}
