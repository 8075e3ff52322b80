/*
 * A princess particle that floats with a pointer object in tow. showPrincess sets its sprite,
 * shifts it 25 units away from the player's half and spawns the pointer, so it must run before
 * update. update slows the particle within 300 of either side, moves the pointer onto it, and
 * pools the pointer once the base update reports that the particle has finished.
 */
using UnityEngine;

public class PrincessParticle : NormalParticle {

	private float maxX2;
	private float minX2;

	private tk2dSprite sprite;

	private Transform pointer;

	void Awake() {
		minX2 = Master.minX;
		maxX2 = Master.maxX;
		sprite = GetComponent<tk2dSprite>();
		myTrans = transform;
		forceY = - .2f;
	}

	public override bool update() {
		float x = myTrans.position.x;
		if(x < minX2 + 300 || x > maxX2 - 300) {
			vX *= .99f;
		}
		bool status = base.update();

		pointer.position = myTrans.position;
		if(!status) {
			pointer.GetComponent<Pooled>().pool();
		}
		return status;
	}

	public void showPrincess(int lvl) {
		sprite.spriteId = sprite.GetSpriteIdByName("princess6_00" + lvl);

		float half = (minX2 + maxX2) * .5f;
		float playerPos = MainChar.instance.transform.position.x;
		if(playerPos > half) {
			playerPos = - 25;
		} else {
			playerPos = 25;
		}
		myTrans.Translate(new Vector3(playerPos, 15, 0f));
		pointer = Pooled.instantiate("princessPointer").transform;
		pointer.position = myTrans.position;
	}

	public void similiInit() {
	}
}
