using UnityEngine;

/// <summary>
/// Moves its object by casting rays from the edges of its box collider. collisionMask is solid
/// from every side, oneWayMask only from above while moving down.
/// </summary>
public class Controller2D : MonoBehaviour
{
	public LayerMask collisionMask;
	public LayerMask oneWayMask;
	public CollisionInfo collisions;
	public bool horizontalCollision;

	private const float skinWidth = 0.015f;
	private const int rayCount = 4;

	public void Move (Vector3 velocity)
	{
		collisions = new CollisionInfo ();
		horizontalCollision = false;
		Vector2 size = GetComponent<BoxCollider2D> ().size;
		// the rays start a skin inside the box, spread along its sides
		float halfX = size.x / 2 - skinWidth;
		float halfY = size.y / 2 - skinWidth;
		float spacingX = 2 * halfX / (rayCount - 1);
		float spacingY = 2 * halfY / (rayCount - 1);
		Vector3 position = transform.position;

		if (velocity.x != 0) {
			float directionX = velocity.x < 0 ? -1 : 1;
			float rayLength = Mathf.Abs (velocity.x) + skinWidth;
			for (int i = 0; i < rayCount; i++) {
				Vector2 origin = new Vector2 (position.x + directionX * halfX, position.y - halfY + i * spacingY);
				RaycastHit2D hit = Physics2D.Raycast (origin, Vector2.right * directionX, rayLength, collisionMask);
				if (hit) {
					velocity.x = (hit.distance - skinWidth) * directionX;
					rayLength = hit.distance;
					horizontalCollision = true;
					collisions.left = directionX == -1;
					collisions.right = directionX == 1;
				}
			}
		}

		if (velocity.y != 0) {
			float directionY = velocity.y < 0 ? -1 : 1;
			float rayLength = Mathf.Abs (velocity.y) + skinWidth;
			for (int i = 0; i < rayCount; i++) {
				Vector2 origin = new Vector2 (position.x + velocity.x - halfX + i * spacingX, position.y + directionY * halfY);
				RaycastHit2D hit = Physics2D.Raycast (origin, Vector2.up * directionY, rayLength, collisionMask);
				if (directionY == -1) {
					// a one-way platform holds only what comes down onto it, not what is already inside
					RaycastHit2D oneWayHit = Physics2D.Raycast (origin, Vector2.down, rayLength, oneWayMask);
					if (oneWayHit && oneWayHit.distance > 0 && (!hit || oneWayHit.distance < hit.distance)) {
						hit = oneWayHit;
					}
				}
				if (hit) {
					velocity.y = (hit.distance - skinWidth) * directionY;
					rayLength = hit.distance;
					collisions.below = directionY == -1;
					collisions.above = directionY == 1;
				}
			}
		}

		transform.Translate (velocity);
	}

	public struct CollisionInfo
	{
		public bool above, below;
		public bool left, right;
	}
}
