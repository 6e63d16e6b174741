using UnityEngine;

/// <summary>
/// The thrown dagger. While active it flies straight and hides at a solid wall or at the end of
/// its flight; portals move it.
/// </summary>
public class Dagger : MonoBehaviour
{
	public bool active;
	public LayerMask collisionMask;
	public float speed = 25f;
	public float flightTimeMax = 0.4f;

	private float direction = 1;
	private float flightTime;

	// Update is called once per frame
	void Update ()
	{
		if (active && !GameManager.paused) {
			flightTime += Time.deltaTime;
			float step = speed * Time.deltaTime;
			RaycastHit2D hit = Physics2D.Raycast (transform.position, Vector2.right * direction, step, collisionMask);
			if (hit) {
				// it stops at the wall, so a teleport lands there
				transform.Translate (new Vector3 (hit.distance * direction, 0, 0));
				HideDagger ();
			} else {
				transform.Translate (new Vector3 (step * direction, 0, 0));
				if (flightTime >= flightTimeMax) {
					HideDagger ();
				}
			}
		}
	}

	public bool GetActive ()
	{
		return active;
	}

	// thrown from the player, flying left when flipX
	public void SetPosition (float x, float y, bool flipX)
	{
		transform.position = new Vector3 (x, y, transform.position.z);
		direction = flipX ? -1 : 1;
		GetComponent<SpriteRenderer> ().flipX = flipX;
		GetComponent<SpriteRenderer> ().enabled = true;
		flightTime = 0;
		active = true;
	}

	public void HideDagger ()
	{
		active = false;
		GetComponent<SpriteRenderer> ().enabled = false;
	}

	public void Teleport (Vector3 position)
	{
		transform.position = position;
	}

	// comes out flying the other way
	public void TeleportFlip (Vector3 position)
	{
		transform.position = position;
		direction = -direction;
		GetComponent<SpriteRenderer> ().flipX = direction < 0;
	}
}
