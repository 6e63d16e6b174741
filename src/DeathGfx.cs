using UnityEngine;

/// <summary>
/// The dead player's sprite. It flies off with the player's last velocity and falls.
/// </summary>
public class DeathGfx : MonoBehaviour
{
	private Vector3 velocity;
	private float gravity = -60.0f;

	// Update is called once per frame
	void Update ()
	{
		if (!GameManager.paused) {
			velocity.y += gravity * Time.deltaTime;
			transform.Translate (velocity * Time.deltaTime);
		}
	}

	public void SetValues (Vector3 playerVelocity, bool flipX)
	{
		velocity = playerVelocity;
		GetComponent<SpriteRenderer> ().flipX = flipX;
	}
}
