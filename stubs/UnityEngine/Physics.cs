// Stand-in for the Unity engine: plain physics with axis-aligned boxes, casts and the character controller.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	public class Collider : Component
	{
		public bool isTrigger;

		/// <summary>
		/// Every collider is an axis-aligned box that ignores rotation; a CharacterController is a
		/// box here, not Unity's capsule.
		/// </summary>
		internal virtual Vector3 HalfSize { get { return Vector3.zero; } }

		internal virtual Vector3 Centre { get { return Vector3.zero; } }

		internal Vector3 Min { get { return transform.position + Centre - HalfSize; } }

		internal Vector3 Max { get { return transform.position + Centre + HalfSize; } }

		internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>()) return t.GetComponent<Rigidbody>();
				return null;
			}
		}

		internal static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax, int skipAxis = -1)
		{
			for (int i = 0; i < 3; i++)
				if (i != skipAxis && !(aMin[i] < bMax[i] - Physics.Skin && aMax[i] > bMin[i] + Physics.Skin)) return false;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;

		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 HalfSize { get { return size / 2; } }

		internal override Vector3 Centre { get { return center; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;

		public float height = 2;

		public Vector3 center;

		public float slopeLimit = 45;

		public bool isGrounded { get; private set; }

		internal override Vector3 HalfSize { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }

		internal override Vector3 Centre { get { return center; } }

		public CollisionFlags Move(Vector3 motion)
		{
			var hits = new List<ControllerColliderHit>();
			var flags = CollisionFlags.None;
			var side = new Vector3(motion.x, 0, motion.z);
			// Motion is applied one axis at a time, up, then x, then z, then down, and stops flat
			// at the first box, with no step climbing or sliding as in Unity's controller.
			if (motion.y > 0 && Pass(1, motion.y, Vector3.up, hits)) flags |= CollisionFlags.Above;
			if (Pass(0, motion.x, side.normalized, hits) | Pass(2, motion.z, side.normalized, hits)) flags |= CollisionFlags.Sides;
			if (motion.y < 0 && Pass(1, motion.y, -Vector3.up, hits)) flags |= CollisionFlags.Below;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			foreach (var hit in hits)
				SendMessage("OnControllerColliderHit", hit);
			return flags;
		}

		bool Pass(int axis, float amount, Vector3 direction, List<ControllerColliderHit> hits)
		{
			if (amount == 0) return false;
			Vector3 min = Min, max = Max;
			float allowed = Math.Abs(amount);
			Collider blocker = null;
			foreach (var c in Physics.Solids(-1))
			{
				if (c.transform == transform || c.transform.IsChildOf(transform)) continue;
				Vector3 cMin = c.Min, cMax = c.Max;
				if (Overlap(min, max, cMin, cMax) || !Overlap(min, max, cMin, cMax, axis)) continue;
				float gap = amount > 0 ? cMin[axis] - max[axis] : min[axis] - cMax[axis];
				if (gap > -Physics.Skin && gap < allowed)
				{
					allowed = Math.Max(gap, 0);
					blocker = c;
				}
			}
			var position = transform.position;
			position[axis] += Math.Sign(amount) * allowed;
			transform.position = position;
			if (blocker == null) return false;
			var normal = Vector3.zero;
			normal[axis] = -Math.Sign(amount);
			hits.Add(new ControllerColliderHit { collider = blocker, normal = normal, moveDirection = direction, point = transform.position + Centre - Vector3.Scale(normal, HalfSize) });
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public bool isKinematic;
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 normal, point, moveDirection;

		public GameObject gameObject { get { return collider.gameObject; } }

		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		internal const float Skin = 1E-04f;

		internal static IEnumerable<Collider> Solids(int layerMask)
		{
			return Scene.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
				.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && !c.isTrigger).ToList();
		}

		static bool Cast(Vector3 centre, Vector3 half, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = default(RaycastHit);
			direction.Normalize();
			float best = distance;
			foreach (var c in Solids(layerMask))
			{
				Vector3 min = c.Min - half, max = c.Max + half;
				if (Collider.Overlap(centre, centre, min, max)) continue;
				float enter = 0, exit = float.MaxValue;
				int face = -1;
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					if (Math.Abs(direction[i]) < 1E-06f)
					{
						if (centre[i] <= min[i] || centre[i] >= max[i]) exit = -1;
						continue;
					}
					float t1 = (min[i] - centre[i]) / direction[i], t2 = (max[i] - centre[i]) / direction[i];
					if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); face = i; }
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (face < 0 || enter > exit || enter > best) continue;
				best = enter;
				var normal = Vector3.zero;
				normal[face] = -Math.Sign(direction[face]);
				hit = new RaycastHit { collider = c, point = centre + direction * enter - Vector3.Scale(normal, half) };
			}
			return hit.collider != null;
		}

		/// <summary>
		/// The default mask -1 takes every layer, while Unity's default skips the Ignore Raycast
		/// layer.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = -1)
		{
			return Cast(origin, Vector3.zero, direction, out hitInfo, distance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			// The sphere is swept as a cube with half-width radius, so hits near its corners come
			// earlier than in Unity.
			return Cast(origin, new Vector3(radius, radius, radius), direction, out hitInfo, distance, layerMask);
		}

		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = -1)
		{
			var d = point2 - point1;
			var half = new Vector3(Math.Abs(d.x) / 2 + radius, Math.Abs(d.y) / 2 + radius, Math.Abs(d.z) / 2 + radius);
			return Cast((point1 + point2) / 2, half, direction, out hitInfo, distance, layerMask);
		}
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "Player", "Enemy", "EnemyBullet" };

		public static int NameToLayer(string layerName)
		{
			// Names come from a fixed table, not from the project's layer settings as in Unity.
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
		}
	}
}
