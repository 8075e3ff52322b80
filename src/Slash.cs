/*
 * Plays a numbered slash animation and shows the renderer only while the clip runs. Start hides
 * the renderer and hooks a completion callback that hides it again.
 */
using UnityEngine;

public class Slash : MonoBehaviour {
	
	private tk2dAnimatedSprite sprite;
	private Renderer render;
	
	// Use this for initialization
	void Start () {
		render = renderer;
		sprite = GetComponent<tk2dAnimatedSprite>();
		sprite.animationCompleteDelegate = onAnimComplete;
		render.enabled = false;
	}
	
	public void slash(int attNumber) {
		render.enabled = true;
		sprite.Play("slash" + attNumber);
	}

	private void onAnimComplete(tk2dAnimatedSprite sprite, int clipId) {
		render.enabled = false;
	}
}
