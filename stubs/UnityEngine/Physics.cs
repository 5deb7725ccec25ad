// Stand-in for the Unity 4 engine (UnityEngine), which is not rebuilt here: colliders as
// axis-aligned boxes, bodies that move by their velocity, raycasts, sphere overlaps and trigger
// messages, written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The world box of this collider; a plain collider is a point at its transform.</summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		/// <summary>Casts a ray against this collider alone; a ray that starts inside it misses.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			if (!Physics.Enter(bounds, ray.origin, ray.direction, out float distance) || distance > maxDistance)
			{
				return false;
			}
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = this };
			return true;
		}
	}

	/// <summary>A box centred on its transform, scaled by its world scale; rotation is ignored.</summary>
	public class BoxCollider : Collider
	{
		/// <summary>Host: the box's size before scaling.</summary>
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				var world = Vector3.Scale(size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)));
				return new Bounds(transform.position, world);
			}
		}
	}

	public class CharacterController : Collider
	{
		bool tracked;
		Vector3 lastPosition;

		/// <summary>How far the transform moved over the last frame, per second.</summary>
		public Vector3 velocity { get; private set; }

		internal void Track()
		{
			Vector3 now = transform.position;
			velocity = tracked ? (now - lastPosition) / Time.deltaTime : Vector3.zero;
			lastPosition = now;
			tracked = true;
		}
	}

	/// <summary>A body of mass 1 without gravity of its own: it moves by its velocity each physics step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		public Vector3 position
		{
			get => transform.position;
			set => transform.position = value;
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity = velocity + force;
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>The nearest enabled collider on the mask's layers along the ray, triggers included.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			bool found = false;
			var ray = new Ray(origin, direction);
			if (ray.direction == Vector3.zero)
			{
				return false;
			}
			foreach (Collider c in Colliders(layerMask))
			{
				if (c.Raycast(ray, out RaycastHit hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		/// <summary>Every enabled collider on the mask's layers whose box meets the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c =>
			{
				Bounds b = c.bounds;
				Vector3 min = b.min, max = b.max;
				var nearest = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
				return (nearest - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}

		// Enabled colliders of active objects, on the mask's layers.
		static Collider[] Colliders(int layerMask)
		{
			return Host.Objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
				.SelectMany(o => o.components.OfType<Collider>().Where(c => c.enabled)).ToArray();
		}

		/// <summary>Where a ray from outside the box enters it; false from inside or on a miss.</summary>
		internal static bool Enter(Bounds box, Vector3 origin, Vector3 direction, out float distance)
		{
			distance = 0;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] min = { box.min.x, box.min.y, box.min.z }, max = { box.max.x, box.max.y, box.max.z };
			if (Enumerable.Range(0, 3).All(i => o[i] > min[i] && o[i] < max[i]))
			{
				return false;
			}
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min[i] || o[i] > max[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near >= 0;
		}

		internal static void TrackControllers()
		{
			foreach (GameObject o in Host.Objects.Where(o => o.activeInHierarchy).ToArray())
			{
				foreach (CharacterController c in o.components.OfType<CharacterController>())
				{
					c.Track();
				}
			}
		}

		internal static void Reset() => touching = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// The physics step: bodies move by their velocity, then each pair of overlapping colliders
		/// with a trigger among them gets OnTriggerEnter, OnTriggerStay or OnTriggerExit.
		/// </summary>
		internal static void Step()
		{
			foreach (GameObject o in Host.Objects.Where(o => o.activeInHierarchy).ToArray())
			{
				Rigidbody body = o.rigidbody;
				if (body != null && !body.isKinematic)
				{
					body.position = body.position + body.velocity * Time.fixedDeltaTime;
				}
			}
			Collider[] all = Colliders(~0);
			var now = new HashSet<(Collider, Collider)>();
			var messages = new List<(Collider, Collider, string)>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a.bounds, b.bounds))
					{
						now.Add((a, b));
						messages.Add((a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter"));
					}
				}
			}
			foreach ((Collider a, Collider b) in touching.Where(pair => !now.Contains(pair)))
			{
				messages.Add((a, b, "OnTriggerExit"));
			}
			touching = now;
			foreach ((Collider a, Collider b, string message) in messages)
			{
				Tell(a, b, message);
				Tell(b, a, message);
			}
		}

		static void Tell(Collider to, Collider other, string message)
		{
			if (to != null)
			{
				to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			}
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
			return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
		}
	}
}
