// Stand-in for Unity's colliders, Rigidbody, CharacterController and collision records (UnityEngine): sizes and world bounds; no physics runs.
namespace UnityEngine
{
	[System.Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		/// <summary>
		/// In this stub a plain Collider, or any subclass that does not override it, reports a
		/// zero-size box at its transform's position; Unity reports the world bounds of the actual
		/// collider shape.
		/// </summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		// World axis-aligned bounds of a local box (corners through the transform).
		internal Bounds WorldBox(Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f, min = Vector3.zero, max = Vector3.zero;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z));
				if (i == 0) { min = p; max = p; continue; }
				min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
				max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds => WorldBox(center, size);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds => WorldBox(center, Vector3.one * (2f * radius));
	}

	public class CharacterController : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public Vector3 center { get; set; }
		public override Bounds bounds => WorldBox(center, new Vector3(2f * radius, System.Math.Max(height, 2f * radius), 2f * radius));
		// Nothing to collide with: the move is made in full.
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			return CollisionFlags.None;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		// One fixed step's worth of the force goes into the velocity; nothing integrates it.
		public void AddForce(Vector3 force) { if (!isKinematic) velocity = velocity + force * Time.fixedDeltaTime; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; set; }
		/// <summary>
		/// A Collision built here has no contact points unless some are assigned; one sent by
		/// Unity's physics carries the contacts of the hit.
		/// </summary>
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Transform transform => collider != null ? collider.transform : null;
		public GameObject gameObject => collider != null ? collider.gameObject : null;
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; set; }
		public GameObject gameObject => collider != null ? collider.gameObject : null;
	}
}
