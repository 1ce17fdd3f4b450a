// Stand-in for the Unity engine's 2D physics, kept plain: axis-aligned bounds, dynamic bodies that
// fall under gravity, stop on solid colliders and are slowed by their friction, line and circle
// queries by layer mask, and the trigger and collision messages sent to both sides as bounds start,
// keep and stop touching.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		/// <summary>The layer's index; a name the project settings lack gets the next free layer.</summary>
		public static int NameToLayer(string name)
		{
			int i = names.IndexOf(name);
			if (i >= 0 && name != "") return i;
			names.Add(name);
			return names.Count - 1;
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
		public static int GetMask(params string[] layers) { int m = 0; foreach (string n in layers) m |= 1 << NameToLayer(n); return m; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public float mass = 1;
		public float angularVelocity;
		public bool simulated = true;
		public bool freezeRotation;
		public RigidbodyType2D bodyType;
		public bool isKinematic { get { return bodyType != RigidbodyType2D.Dynamic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (isKinematic) return;
			velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}
		public void MovePosition(Vector2 p) { position = p; }
		public void Sleep() { }
		public void WakeUp() { }
	}

	/// <summary>A collider's surface: its friction (the engine's default 0.4).</summary>
	public class PhysicsMaterial2D : Object
	{
		public float friction = Physics2D.DefaultFriction;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;
		public Rigidbody2D attachedRigidbody { get { return (Rigidbody2D)gameObject.GetComponentInParent(typeof(Rigidbody2D)); } }
		internal virtual Vector2 LocalSize { get { return Vector2.one; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector2 size = LocalSize;
				Vector3 center = transform.TransformPoint(new Vector3(offset.x, offset.y, 0));
				// A box turns with its object, as in the engine, and its bounds enclose it; a circle's stay.
				Quaternion r = this is CircleCollider2D ? Quaternion.identity : transform.rotation;
				Vector3 right = r * Vector3.right, up = r * Vector3.up;
				float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y);
				return new Bounds(new Vector3(center.x, center.y, 0), new Vector3(Math.Abs(right.x) * w + Math.Abs(up.x) * h, Math.Abs(right.y) * w + Math.Abs(up.y) * h, 0));
			}
		}
		public bool OverlapPoint(Vector2 p) { return bounds.Contains(p); }
		public bool IsTouching(Collider2D other) { return Physics2D.Touching(this, other); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 LocalSize { get { return size; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 LocalSize { get { return new Vector2(radius * 2, radius * 2); } }
	}

	public class PolygonCollider2D : BoxCollider2D { }
	public class EdgeCollider2D : BoxCollider2D { }
	public class CapsuleCollider2D : BoxCollider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Collider2D otherCollider;
		public ContactPoint2D[] contacts = new ContactPoint2D[0];
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
		public Vector2 relativeVelocity;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		public const int DefaultRaycastLayers = ~(1 << 2);
		const float Skin = 0.01f, RestGap = 0.001f;
		/// <summary>The friction of a collider without a material, as the engine's default material has.</summary>
		internal const float DefaultFriction = 0.4f;
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		// The same contacts in the order the colliders were made, so that messages go out in a fixed order.
		static List<(Collider2D, Collider2D)> touchingInOrder = new List<(Collider2D, Collider2D)>();

		internal static void Reset() { touching.Clear(); touchingInOrder.Clear(); }

		static List<Collider2D> Colliders()
		{
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider2D col && col.enabled) all.Add(col);
			return all;
		}

		static bool Overlap(Bounds a, Bounds b, float skin)
		{
			return a.min.x < b.max.x + skin && a.max.x > b.min.x - skin && a.min.y < b.max.y + skin && a.max.y > b.min.y - skin;
		}

		internal static bool Touching(Collider2D a, Collider2D b) { return touching.Contains((a, b)) || touching.Contains((b, a)); }

		/// <summary>Whether a dynamic body is stopped by this collider.</summary>
		static bool Blocks(Collider2D c, Rigidbody2D body)
		{
			if (c.isTrigger || c.attachedRigidbody == body) return false;
			Rigidbody2D other = c.attachedRigidbody;
			return other == null || other.isKinematic;
		}

		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			List<Collider2D> all = Colliders();
			// Kinematic bodies move by their velocity alone, through everything, before the others.
			foreach (GameObject go in Engine.Objects())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null || !go.activeInHierarchy || !body.simulated || body.bodyType != RigidbodyType2D.Kinematic) continue;
				go.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0);
			}
			foreach (GameObject go in Engine.Objects())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null || !go.activeInHierarchy || !body.simulated || body.isKinematic) continue;
				body.velocity += gravity * body.gravityScale * dt;
				List<Collider2D> own = all.FindAll(c => c.attachedRigidbody == body && !c.isTrigger);
				Vector3 start = go.transform.position;
				go.transform.position = start + new Vector3(body.velocity.x * dt, 0, 0);
				if (Resolve(own, all, body, true, out _)) body.velocity.x = 0;
				Vector3 mid = go.transform.position;
				go.transform.position = mid + new Vector3(0, body.velocity.y * dt, 0);
				if (Resolve(own, all, body, false, out float friction))
				{
					// Like the engine, a body held up by a solid collider is slowed along it by its weight
					// and the two surfaces' friction; after the move, so a velocity set each step holds.
					body.velocity.x = Mathf.MoveTowards(body.velocity.x, 0, friction * -gravity.y * body.gravityScale * dt);
					body.velocity.y = 0;
				}
			}
			Contacts(all);
		}

		/// <summary>Pushes the body out of solid colliders along one axis; true when it hit one. The
		/// friction is that of the surfaces it was pushed up off, else 0.</summary>
		static bool Resolve(List<Collider2D> own, List<Collider2D> all, Rigidbody2D body, bool alongX, out float friction)
		{
			bool hit = false;
			friction = 0;
			foreach (Collider2D mine in own)
				foreach (Collider2D c in all)
				{
					if (!Blocks(c, body) || GetIgnoreLayerCollision(mine.gameObject.layer, c.gameObject.layer)) continue;
					Bounds a = mine.bounds, b = c.bounds;
					if (!Overlap(a, b, -0.0001f)) continue;
					// Pushed out the shorter way: a collider that came up or down into the body (a lift) is met by the y pass.
					if (alongX && Math.Min(a.max.y - b.min.y, b.max.y - a.min.y) < Math.Min(a.max.x - b.min.x, b.max.x - a.min.x)) continue;
					Vector3 p = body.transform.position;
					// Out of the collider the shorter way, as the engine pushes, whichever way the body moves.
					float push;
					if (alongX) push = a.max.x - b.min.x < b.max.x - a.min.x ? b.min.x - a.max.x : b.max.x - a.min.x;
					else push = a.max.y - b.min.y < b.max.y - a.min.y ? b.min.y - a.max.y : b.max.y - a.min.y;
					// Like the engine's contact offset, a body landing on a collider rests a hair above its top.
					if (!alongX && push > 0)
					{
						push += RestGap;
						friction = Math.Max(friction, (float)Math.Sqrt(Friction(mine) * Friction(c)));
					}
					body.transform.position = alongX ? new Vector3(p.x + push, p.y, p.z) : new Vector3(p.x, p.y + push, p.z);
					hit = true;
				}
			return hit;
		}

		/// <summary>A collider's friction; the engine mixes two as the root of their product.</summary>
		static float Friction(Collider2D c) { return c.sharedMaterial != null ? c.sharedMaterial.friction : DefaultFriction; }

		static void Contacts(List<Collider2D> all)
		{
			List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null || ra == rb || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
					if (Overlap(a.bounds, b.bounds, a.isTrigger || b.isTrigger ? 0 : Skin)) now.Add((a, b));
				}
			HashSet<(Collider2D, Collider2D)> nowSet = new HashSet<(Collider2D, Collider2D)>(now);
			foreach ((Collider2D a, Collider2D b) in now)
				Send(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
			// A contact ended by switching a collider off ends silently, as in the engine the game was
			// made with (IronMaiden rides on that: it switches its platform off under the player).
			foreach ((Collider2D a, Collider2D b) in touchingInOrder)
				if (!nowSet.Contains((a, b)) && a.enabled && b.enabled) Send(a, b, "Exit");
			touching.Clear();
			touching.UnionWith(now);
			touchingInOrder = now;
		}

		static void Send(Collider2D a, Collider2D b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			Deliver(a, b, message, trigger);
			Deliver(b, a, message, trigger);
		}

		static void Deliver(Collider2D self, Collider2D other, string message, bool trigger)
		{
			if (self.destroyed || other.destroyed) return;
			object arg = trigger ? other : (object)new Collision2D { collider = other, otherCollider = self, relativeVelocity = other.attachedRigidbody != null ? other.attachedRigidbody.velocity : Vector2.zero };
			foreach (GameObject go in Receivers(self))
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !c.destroyed && go.activeInHierarchy) Engine.Call(mb, message, arg);
		}

		static IEnumerable<GameObject> Receivers(Collider2D c)
		{
			yield return c.gameObject;
			Rigidbody2D body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject) yield return body.gameObject;
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end) { return Linecast(start, end, DefaultRaycastLayers); }
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue;
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (Segment(start, end, c.bounds, out float t) && t < bestT)
				{
					bestT = t;
					best = new RaycastHit2D { collider = c, point = start + (end - start) * t, distance = (end - start).magnitude * t };
				}
			}
			return best;
		}

		/// <summary>Slab test of a segment against a box; t is where it enters, from 0 to 1.</summary>
		static bool Segment(Vector2 a, Vector2 b, Bounds box, out float t)
		{
			float t0 = 0, t1 = 1;
			t = 0;
			for (int axis = 0; axis < 2; axis++)
			{
				float s = axis == 0 ? a.x : a.y, d = (axis == 0 ? b.x : b.y) - s;
				float lo = axis == 0 ? box.min.x : box.min.y, hi = axis == 0 ? box.max.x : box.max.y;
				if (Math.Abs(d) < 1e-9f) { if (s < lo || s > hi) return false; continue; }
				float e0 = (lo - s) / d, e1 = (hi - s) / d;
				if (e0 > e1) { float x = e0; e0 = e1; e1 = x; }
				t0 = Math.Max(t0, e0); t1 = Math.Min(t1, e1);
				if (t0 > t1) return false;
			}
			t = t0;
			return true;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) { return OverlapCircleAll(point, radius, DefaultRaycastLayers); }
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float dx = point.x - Mathf.Clamp(point.x, b.min.x, b.max.x), dy = point.y - Mathf.Clamp(point.y, b.min.y, b.max.y);
				if (dx * dx + dy * dy <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			Collider2D[] all = OverlapCircleAll(point, radius, layerMask);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>The project's layer collision matrix: pairs of layers whose colliders neither block nor touch.</summary>
		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			if (ignore) ignoredLayers.Add((Math.Min(a, b), Math.Max(a, b)));
			else ignoredLayers.Remove((Math.Min(a, b), Math.Max(a, b)));
		}
		public static bool GetIgnoreLayerCollision(int a, int b) { return ignoredLayers.Contains((Math.Min(a, b), Math.Max(a, b))); }
	}
}
