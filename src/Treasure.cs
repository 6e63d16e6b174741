/*
 * Collectible that bobs and glimmers while the game is unpaused and freezes its animator when
 * paused. Start randomizes bob offset, direction and glimmer timer so neighbouring treasures move
 * out of step. On contact with the player it plays a sound, raises both the level and player
 * treasure counts, spawns a pickup effect and destroys itself.
 */
using UnityEngine;

public class Treasure : MonoBehaviour {

	private Animator animator;
	public GameObject pickupGfx;
	private float glimmerTimer;
	private float glimmerTimerMax = 2f;
	private float state = 1f;
	 // 1 = idle

	private float direction = 1f;
	private float distance;
	private float startY;
	private float maxDistance = 0.5f;
	private float moveSpeed = 0.4f;
	private Vector3 velocity;

	// Use this for initialization
	void Start () {
		distance = Random.Range(0f, 0.4f);
		animator = GetComponent<Animator>();
		startY = transform.position.y;
		// Integer Random.Range excludes the upper bound, so this yields 0 or 1, mapped to -1 or 1.
		direction = Random.Range(0, 2);
		if (direction <= 0) {
			direction = -1f;
		}
		else {
			direction = 1f;
		}
		// Because distance keeps its random start value, the first leg is shorter; for example 0.3
		// leaves 0.2 before the first turn.
		Vector3 startPos = new Vector3(transform.position.x, startY + (direction * distance), transform.position.z);
		transform.position = startPos;
		glimmerTimer = Random.Range(0f, 1.8f);
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameManager.paused)
		{
			if (!animator.enabled) {
				animator.enabled = true;
			}
			HandleGlimmer();
			HandleMovement();
		}
		else {
			 animator.enabled = false;
		}
	}

	void HandleGlimmer() {
		if (state == 1) {
			glimmerTimer += 1f * Time.deltaTime;
			if (glimmerTimer >= glimmerTimerMax) {
				glimmerTimer = 0f;
				animator.SetBool("glimmer", true);
				state = 2;

			}
		}
	}

	void HandleMovement() {
		velocity = new Vector3(0f, direction * moveSpeed * Time.deltaTime, 0f);
		distance += moveSpeed * Time.deltaTime;
		if (distance > maxDistance) {
			distance = 0;
			direction *= -1f;
		}
		transform.Translate(velocity);
	}


	/// <summary>
	/// Returns to idle so HandleGlimmer counts toward the next glimmer.
	/// </summary>
	public void SetIdle() {
		state = 1f;
		animator.SetBool("glimmer", false);
	}

	void OnCollisionEnter2D (Collision2D collision) {
		if (collision.gameObject.name == "Player") {
			GameObject.FindGameObjectWithTag("AudioHandler").GetComponent<AudioHandler>().PlaySfx(17);
			GameObject.Find("LevelManager").GetComponent<LevelManager>().treasures += 1;
			collision.gameObject.GetComponent<Player>().IncrementTreasures();
			Vector3 pickupSpawnPos = new Vector3(transform.position.x, transform.position.y, -4f);
			Instantiate(pickupGfx, pickupSpawnPos, Quaternion.identity);
			Destroy(this.gameObject);
		}
	}
}
