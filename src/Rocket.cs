/*
 * The rocket that carries the main character. The hasPlayer setter attaches it under the player's
 * transform, stops its own main update and swaps the player's boots for the rocket's gloves and
 * feet; clearing the flag detaches it and reverses that. start seats the player, launch lights the
 * flame, getPlayerForFloor makes it rise from below until update catches the player, getDumped
 * throws it off spinning, and crash shows the wreck. boucane emits smoke while it is registered.
 */
using UnityEngine;

public class Rocket : BasicSimpleEntity, IPoolable {

	private bool _hasPlayer = false;
	private MainChar player;
	private Transform myVIP;
	private tk2dBaseSprite flame;
	private Vector3 rotateVec;
	private Pooled pool;
	private tk2dBaseSprite gloves;
	private tk2dBaseSprite feet;
	private int numFrames = 0;
	private Transform groundVIP;

	private ShadowCaster shad;

	public bool hasPlayer {
		get {return _hasPlayer;}
		set {
			// Only a change of value does anything; setting the same value again does nothing.
			if(value != _hasPlayer) {
				if(value) {
					if(!player.isDead) {
						player.myRocket = this;
						pup.SetUpdate(null, "mainUpdate");
						transform.parent = player.transform;
						// The offset is the local position of knightVIP with z set to 0.1 and then
						// negated, so a VIP at (10, 40, 0) puts the rocket at (-10, -40, -0.1)
						// under the player.
						Vector3 offset = myVIP.localPosition;
						offset.z = .1f;
						offset *= -1;
						transform.localPosition = offset;
						if(!player.explosiveStrikes) {
							gloves.renderer.enabled = true;
							feet.renderer.enabled = true;
							player.transform.FindChild("boot1").renderer.enabled = false;
							player.transform.FindChild("boot2").renderer.enabled = false;
						} else {
							gloves.renderer.enabled = false;
							feet.renderer.enabled = false;
						}
					}
				} else {
					transform.parent = player.transform.parent;
					gloves.renderer.enabled = false;
					feet.renderer.enabled = false;
					player.myRocket = null;
					if(!player.explosiveStrikes) {
						player.transform.FindChild("boot1").renderer.enabled = true;
						player.transform.FindChild("boot2").renderer.enabled = true;
					}
				}
				_hasPlayer = value;
			}
		}
	}

	public override void init () {
		player = MainChar.instance;
		pool = GetComponent<Pooled>();
		myVIP = transform.FindChild("knightVIP");
		gloves = transform.FindChild("knightVIP").FindChild("gloves").GetComponent<tk2dBaseSprite>();
		// Armor 0 and 1 both use "gloves_000". Boots is lowered only above 1, so boots 0, 1 and 2
		// give "feet_000", "feet_001" and "feet_001".
		int gloveNum = player.myStats.armor;
		if(gloveNum > 0) {
			gloveNum--;
		}
		gloves.spriteId = gloves.GetSpriteIdByName("gloves_00" + gloveNum);
		feet = transform.FindChild("knightVIP").FindChild("feet").GetComponent<tk2dBaseSprite>();
		groundVIP = transform.FindChild("groundVIP");
		int bootNum = player.myStats.boots;
		if(bootNum > 1) {
			bootNum--;
		}
		feet.spriteId = feet.GetSpriteIdByName("feet_00" + bootNum);
		gloves.renderer.enabled = false;
		feet.renderer.enabled = false;
		flame = transform.FindChild("flame").GetComponent<tk2dBaseSprite>();
		shad = GetComponent<ShadowCaster>();
		base.init();
	}

	public void savePlayer() {
		hasPlayer = true;
		flame.renderer.enabled = true;
		flame.enabled = true;
		pup.SetUpdate(boucane, "boucane");
	}

	public void getDumped() {
		hasPlayer = false;
		pup.SetUpdate(dumpedUpdate, "mainUpdate");
		flame.renderer.enabled = false;
		flame.enabled = false;
		pup.SetUpdate(null, "boucane");
		vX = player.vX * .5f;
		vY = player.vY * .5f;
		// A near-zero throw is pushed to ±0.5 so the rocket always drifts sideways and turns. The
		// spin per frame is -vX / (1 + 0.5 × rocket), so vX 4 with rocket 2 gives -2 degrees.
		if(vX > -.5f && vX < .5f) {
			if(Random.value > .5) {
				vX = -.5f;
			} else {
				vX = .5f;
			}
		}

		if(!GameMaster.helper.inBoss) {
			GameMaster.camShaker.stopShake();
		}
		rotateVec = new Vector3(0, 0, -vX / (1 + MainChar.instance.myStats.rocket * .5f));
	}

	public override void update () {
		base.update();
		Vector3 playerPos = player.transform.position;
		Vector3 vipPos = myVIP.position;

		Vector3 pos = transform.position;
		pos.x = playerPos.x;
		transform.position = pos;

		// Setting hasPlayer here also clears the main update, so the catch and its two broadcasts
		// happen only once.
		if(vipPos.y >= playerPos.y && !player.isDead) {
			player.getReadyForFloor();
			hasPlayer = true;
			GameMaster.caller.Call("enterFloorCutscene");
			GameMaster.caller.Call("stopLava");
		}
	}

	private void dumpedUpdate() {
		base.update();
		vY -= .3f;
		transform.Rotate(rotateVec);
		// Falls with 0.3 gravity per frame and is pooled once it drops below y -1400.
		if(transform.position.y < -1400) {
			similiDestroy();
		}
	}

	public void similiDestroy() {
		// Clears the field directly instead of going through hasPlayer, so pooling does no
		// reparenting or sprite swapping.
		_hasPlayer = false;
		pool.pool();
		shad.disable();
	}

	public void similiInit() {
		player = MainChar.instance;
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
		shad.start();
		foreach(tk2dBaseSprite sp in GetComponentsInChildren<tk2dBaseSprite>()) {
			sp.color = new Color(1, 1, 1, 1);
		}
	}

	public void start(Vector3 startPosition) {
		// Lines groundVIP up with startPosition and moves the player onto the LocalVIP child
		// before attaching.
		Vector3 groundDiff = transform.FindChild("groundVIP").localPosition;
		Vector3 startPos = startPosition - groundDiff;
		startPos.z = transform.position.z;
		transform.position = startPos;
		Vector3 playerPos = GetComponentInChildren<LocalVIP>().transform.position;
		playerPos.z = player.transform.position.z;
		player.transform.position = playerPos;
		flame.renderer.enabled = false;
		flame.enabled = false;
		pup.SetUpdate(null, "boucane");
		hasPlayer = true;
	}

	public void launch() {
		flame.renderer.enabled = true;
		flame.enabled = true;
		pup.SetUpdate(boucane, "boucane");
	}

	public void getPlayerForFloor() {
		// Starts below the player at y -1100 and rises at 25 per frame so that update can detect
		// the catch.
		vY = 25;
		Vector3 getFloorPos = player.transform.position;
		myTrans.position = new Vector3(getFloorPos.x, -1100, getFloorPos.z + .1f);
		flame.renderer.enabled = true;
		flame.enabled = true;
		pup.SetUpdate(update, "mainUpdate");
		pup.SetUpdate(boucane, "boucane");
		gloves.renderer.enabled = false;
		feet.renderer.enabled = false;
	}

	private void boucane() {
		// Smoke spawns every second frame, 10 units lower for each rocket level.
		if( (numFrames++) % 2 == 0 ) {
			GameObject smog = Pooled.instantiate("MainChar/smoke");
			smog.GetComponent<Smoke>().vY = -15;
			smog.transform.position = groundVIP.position + new Vector3(Random.Range(-10, 10), Random.Range(-10, 10) - 20 - MainChar.instance.myStats.rocket * 10, -10);
			smog.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 300)));
		}
	}

	internal void crash() {
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		// Crashed sprite names are one above the rocket level, so rocket 2 shows
		// "rocket_crashed3".
		sprite.spriteId = sprite.GetSpriteIdByName("rocket_crashed" + (MainChar.instance.myStats.rocket + 1));
		flame.renderer.enabled = false;
		flame.enabled = false;
		pup.SetUpdate(null, "boucane");
		pup.SetUpdate(null, "mainUpdate");
		gloves.renderer.enabled = false;
		feet.renderer.enabled = false;
	}
}
