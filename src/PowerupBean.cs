/*
 * Runs a floating pickup that bobs vertically, plays a periodic glimmer animation and, when the
 * player touches it, turns translucent and unusable for hiddenTimerMax seconds. A pickup sets the
 * player's bean flag and starts icon 4 on the PowerIconManager for the same duration. HandleState
 * clears the flag and restores the pickup when the hidden timer runs out.
 */
using UnityEngine;

public class PowerupBean : MonoBehaviour
{
	private Animator animator;
	private SpriteRenderer spriteRenderer;

	private float glimmerTimer = 0;
	private float glimmerTimerMax = 2f;
	private float state = 1f;

	public GameObject pickupGfx;

	private float startY;
	private float distance = 0;
	private float direction = 1f;
	private Vector3 velocity;
	private float maxDistance = 0.5f;
	private float moveSpeed = 0.4f;
	private bool active = true;
	private float hiddenTimer = 0;
	private float hiddenTimerMax = 8f;

	// Start is called before the first frame update
	void Start()
    {
		// A random head start on the travel counter, plus a random direction, gives each pickup
		// its own phase. For example, distance 0.3 upward places it 0.3 above startY, so it rises
		// 0.2 more and then bobs between startY and startY + 0.5.
		distance = Random.Range(0f, 0.4f);
		animator = GetComponent<Animator>();
		spriteRenderer = GetComponent<SpriteRenderer>();
		startY = transform.position.y;
		direction = Random.Range(0, 2);
		if (direction <= 0)
		{
			direction = -1;
		}
		else
		{
			direction = 1;
		}
		Vector3 tempPos = new Vector3(transform.position.x, startY + direction * distance,
			transform.position.z);
		transform.position = tempPos;
		glimmerTimer = Random.Range(0f, 1.8f);
	}

    // Update is called once per frame
    void Update()
    {
		//get passed the game manager
		if (!GameManager.paused)
		{ 
			if (!animator.enabled)
			{
				animator.enabled = true;
			}
			HandleGlimmer();
			HandleMovement();
			HandleState();
		}
		else
		{
			// Disabling the animator freezes the glimmer while paused, and timers and movement
			// stop too because none of the handlers run.
			animator.enabled = false;
		}
    }

	private void HandleState()
	{
		if (!active)
		{
			hiddenTimer += Time.deltaTime;
			if (hiddenTimer >= hiddenTimerMax)
			{
				hiddenTimer = 0;
				active = true;
				spriteRenderer.color = new Color(1, 1, 1, 1);
				GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().bean = false;
			}
		}
	}

	private void HandleGlimmer()
	{
		//handle glimmer timer
		if (state == 1)
		{
			if (active)
			{ 
				glimmerTimer += 1 * Time.deltaTime;
				// Once the glimmer starts, state stays 2 and this timer stops until SetIdle or a
				// pickup sets state back to 1.
				if (glimmerTimer >= glimmerTimerMax)
				{
					glimmerTimer = 0;
					animator.SetBool("glimmer", true);
					state = 2;
				}
			}
		}
	}

	private void HandleMovement()
	{

		velocity = new Vector3(0, direction * moveSpeed * Time.deltaTime, 0);
		distance += moveSpeed * Time.deltaTime;
		if (distance > maxDistance)
		{
			distance = 0;
			direction *= -1;
		}
		transform.Translate(velocity);
	}

	public void SetIdle()
	{
		state = 1;
		animator.SetBool("glimmer", false);
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.name == "Player")
		{
			if (active)
			{
				GameObject.FindGameObjectWithTag("AudioHandler").GetComponent<AudioHandler>().
					PlaySfx((int)AudioHandler.SoundID.powerPickup);
				Vector3 gfxVec = new Vector3(transform.position.x, transform.position.y, -4f);
				Instantiate(pickupGfx, gfxVec, Quaternion.identity);
				active = false;
				spriteRenderer.color = new Color(1, 1, 1, 0.3f);
				animator.SetBool("glimmer", false);
				state = 1;
				glimmerTimer = 0;
				collision.gameObject.GetComponent<Player>().bean = true;
				// Passing hiddenTimerMax keeps the icon's countdown equal to the time this pickup
				// stays hidden.
				GameObject.FindGameObjectWithTag("PowerIconManager").GetComponent<PowerIconManager>().
					ActivateIcon(4f, hiddenTimerMax);
			}
		}
	}

}
