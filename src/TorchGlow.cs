/*
 * Faint white glow sprite whose animator stops while the game is paused; MakeBrighter raises its
 * alpha from 0.05 to 0.15.
 */
using UnityEngine;

public class TorchGlow : MonoBehaviour {
	private SpriteRenderer spriteRenderer;
	private float brightness = 0.05f;
	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.color = new Color(1f, 1f, 1f, brightness);
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameManager.paused)
		{
			if (!animator.enabled) {
				animator.enabled = true;
			}
		}
		else {
			 animator.enabled = false;
		}
	}

	public void MakeBrighter() {
		brightness = 0.15f;
		// Looks up the renderer directly, so this does not depend on Start having cached it.
		GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, brightness);
	}
}
