/*
 * Makes the title bob up and down and play a glimmer animation at intervals. In idle state, every
 * two seconds the glimmer flag is set; EndGlimmer clears it and returns to idle so the count
 * starts again.
 */
using UnityEngine;

public class TitleText : MonoBehaviour {

	private Animator animator;

	private float glimmerTimer;
	private float glimmerTimerMax = 2f;
	private float state = 1f;
	// 1 = idle
	// 2 = glimmering

	private float direction = 1f;
	private float distance;
	private float maxDistance = 0.3f;
	private float moveSpeed = 0.2f;
	private Vector3 velocity;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		
	}
	
	// Update is called once per frame
	void Update () {
		HandleGlimmer();
		HandleMovement();
	}


	void HandleGlimmer() {
		if (state == 1f) {
			glimmerTimer += Time.deltaTime;
			if (glimmerTimer >= glimmerTimerMax) {
				glimmerTimer = 0f;
				state = 2f;
				animator.SetBool("glimmer", true);
				
			}
		}
	}

	void EndGlimmer() {
		animator.SetBool("glimmer", false);
		state = 1f;
	}

	void HandleMovement() {
		velocity = new Vector3(0f, direction * moveSpeed * Time.deltaTime, 0f);
		distance += moveSpeed * Time.deltaTime;
		// At moveSpeed 0.2 each leg lasts about 1.5 seconds, so the text moves 0.3 units one way
		// before the direction flips.
		if (distance > maxDistance) {
			distance = 0;
			direction *= -1f;
		}
		transform.Translate(velocity);
	}
}
