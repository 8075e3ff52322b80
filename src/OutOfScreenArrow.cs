/*
 * Marks a followed transform's x position at a fixed height: beginFollow reveals and places it,
 * each call to update moves it to the target's x at y -800, and endFollow hides it.
 */
using UnityEngine;

public class OutOfScreenArrow : MonoBehaviour {

	public Transform toFol;
	private Transform myTrans;

	void Awake() {
		renderer.enabled = false;
		myTrans = transform;
	}

	public void beginFollow() {
		renderer.enabled = true;
		update();
	}

	public void update() {
		Vector3 v = toFol.position;
		v.y = -800;
		v.z = transform.position.z;
		myTrans.position = v;
	}

	public void endFollow() {
		renderer.enabled = false;
	}
}
