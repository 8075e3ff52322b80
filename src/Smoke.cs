/*
 * Smoke puff whose vertical speed grows by 5% each frame before the base movement runs.
 */
using UnityEngine;

public class Smoke : BasicSimpleEntity, IPoolable {

    public void similiInit() {

    }

	public override void update () {
		vY *= 1.05f;
		base.update ();
	}

	public override void init () {
		vZ = 0.001f;
		base.init ();
	}
}
