// Stand-in for the Unity engine's 2D physics: axis-aligned boxes, ray casts and collision enters.
// No rigid bodies and no solver.
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour { }

	// centred on the transform
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Overlaps(BoxCollider2D other)
		{
			return Math.Abs(transform.position.x - other.transform.position.x) < (size.x + other.size.x) / 2
				&& Math.Abs(transform.position.y - other.transform.position.y) < (size.y + other.size.y) / 2;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;

		public Collision2D(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		// the nearest enabled box on an active object whose layer is in the mask; from inside a box, distance 0
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D nearest = new RaycastHit2D();
			foreach (GameObject obj in GameObject.all)
			{
				BoxCollider2D box = obj.GetComponent<BoxCollider2D>();
				if (box == null || !box.enabled || !obj.activeInHierarchy || (layerMask & (1 << obj.layer)) == 0)
				{
					continue;
				}
				float enter = 0;
				float exit = distance;
				Vector3 centre = obj.transform.position;
				if (Slab(origin.x, direction.x, centre.x, box.size.x / 2, ref enter, ref exit)
					&& Slab(origin.y, direction.y, centre.y, box.size.y / 2, ref enter, ref exit)
					&& (!nearest || enter < nearest.distance))
				{
					nearest.collider = box;
					nearest.distance = enter;
				}
			}
			return nearest;
		}

		// narrows [enter, exit] to where the ray is between the box's sides on one axis
		static bool Slab(float origin, float direction, float centre, float half, ref float enter, ref float exit)
		{
			if (direction == 0)
			{
				return origin > centre - half && origin < centre + half;
			}
			float t1 = (centre - half - origin) / direction;
			float t2 = (centre + half - origin) / direction;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter < exit;
		}
	}
}

namespace UnityEngine.Tilemaps
{
	public class TilemapRenderer : Renderer { }

	// counts as one box of the object's size, so enabling it makes that block solid
	public class TilemapCollider2D : BoxCollider2D { }
}
