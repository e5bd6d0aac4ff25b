// Stand-in for the Unity engine (not the engine, no real solver): box colliders, their contact
// messages, gravity and push-out from solid colliders, and a ray cast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

// A box of the given size around its object.
public class Collider2D : Behaviour {
	public bool isTrigger;
	public Vector2 size = new Vector2(1, 1);

	// The body on this object or on a parent.
	internal Rigidbody2D body {
		get {
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D b) return b;
			return null;
		}
	}
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float gravityScale = 1;
	public float mass = 1;
	public void AddForce(Vector2 force) => velocity = velocity + force * (Time.deltaTime / mass);
}

public class Collision2D {
	public GameObject gameObject;
}

public struct RaycastHit2D {
	public Collider2D collider;
}

public static class Physics2D {
	public static bool queriesStartInColliders = true;
	internal static HashSet<(Collider2D, Collider2D)> contacts = new();

	static List<Collider2D> Live() => Engine.objects.Where(o => o.activeInHierarchy)
		.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

	// How far two boxes overlap on x and y; negative is the gap between them.
	static Vector2 Overlap(Collider2D a, Collider2D b) {
		Vector3 p = a.transform.position, q = b.transform.position;
		return new Vector2((a.size.x + b.size.x) / 2 - Math.Abs(p.x - q.x), (a.size.y + b.size.y) / 2 - Math.Abs(p.y - q.y));
	}

	internal static void Step() {
		var all = Live();
		var body = all.ToDictionary(c => c, c => c.body);
		foreach (var rb in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList()) {
			rb.velocity.y -= 9.81f * rb.gravityScale * Time.deltaTime;
			rb.transform.Translate(rb.velocity * Time.deltaTime);
			// A body in a solid collider that has no body is pushed out along the shallower axis.
			foreach (var c in all.Where(c => !c.isTrigger && body[c] == rb))
				foreach (var s in all.Where(s => !s.isTrigger && body[s] == null)) {
					var o = Overlap(c, s);
					var d = c.transform.position - s.transform.position;
					if (o.x <= 0 || o.y <= 0) continue;
					if (o.x < o.y) {
						rb.transform.Translate(new Vector3(d.x < 0 ? -o.x : o.x, 0, 0));
						rb.velocity.x = 0;
					} else {
						rb.transform.Translate(new Vector3(0, d.y < 0 ? -o.y : o.y, 0));
						rb.velocity = new Vector2(0, 0);
					}
				}
		}
		// Two colliders touch when one has a body and they are not of the same body.
		var now = new HashSet<(Collider2D, Collider2D)>();
		for (int i = 0; i < all.Count; i++)
			for (int j = i + 1; j < all.Count; j++) {
				var o = Overlap(all[i], all[j]);
				if ((body[all[i]] || body[all[j]]) && body[all[i]] != body[all[j]] && o.x > -0.01f && o.y > -0.01f) now.Add((all[i], all[j]));
			}
		foreach (var p in now) Tell(p, contacts.Contains(p) ? "Stay" : "Enter");
		foreach (var p in contacts.Where(p => !now.Contains(p)).ToList()) Tell(p, "Exit");
		contacts = now;
	}

	static void Tell((Collider2D a, Collider2D b) p, string phase) {
		bool trigger = p.a.isTrigger || p.b.isTrigger;
		Tell(p.a, p.b, trigger, phase);
		Tell(p.b, p.a, trigger, phase);
	}

	// Sent to the scripts on the collider's own object.
	static void Tell(Collider2D self, Collider2D other, bool trigger, string phase) {
		if (!self.gameObject.activeInHierarchy) return;
		object arg = trigger ? other : new Collision2D { gameObject = other.body ? other.body.gameObject : other.gameObject };
		foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
			Engine.Send(m, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
	}

	// The nearest box the segment crosses; boxes that hold the origin are skipped unless
	// queriesStartInColliders is set.
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
		var d = direction.normalized * distance;
		var hit = new RaycastHit2D();
		float best = 2;
		foreach (var c in Live()) {
			Vector3 p = c.transform.position;
			float lo = 0, hi = 1;
			if (!Slab(origin.x, d.x, p.x, c.size.x / 2, ref lo, ref hi) || !Slab(origin.y, d.y, p.y, c.size.y / 2, ref lo, ref hi)) continue;
			bool inside = Math.Abs(origin.x - p.x) <= c.size.x / 2 && Math.Abs(origin.y - p.y) <= c.size.y / 2;
			if (inside && !queriesStartInColliders) continue;
			if (lo < best) {
				best = lo;
				hit.collider = c;
			}
		}
		return hit;
	}

	static bool Slab(float origin, float step, float centre, float half, ref float lo, ref float hi) {
		if (Math.Abs(step) < 1e-6f) return Math.Abs(origin - centre) <= half;
		float t1 = (centre - half - origin) / step, t2 = (centre + half - origin) / step;
		lo = Math.Max(lo, Math.Min(t1, t2));
		hi = Math.Min(hi, Math.Max(t1, t2));
		return lo <= hi;
	}
}
