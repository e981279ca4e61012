// Stand-in for Unity 4 physics (UnityEngine), plainly: a Rigidbody moves by its velocity under
// Physics.gravity, drag and the forces added, rests on the solid colliders below it and is stopped
// by the sides of those it runs into, as is a character controller it moves; colliders
// are axis-aligned boxes (boxes, spheres, character controllers, terrain planes); wheels hold the
// body up within their suspension distance and push it with their motor torque; triggers send
// OnTriggerEnter/Stay/Exit; Raycast hits every solid collider (all objects are on layer 0).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode { Force }

	public struct LayerMask {
		int mask;
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int v) { return new LayerMask { mask = v }; }
	}

	public struct RaycastHit {
		public Vector3 point, normal;
	}

	public struct JointSpring {
		public float spring, damper, targetPosition;
	}

	public class Joint : Component { }

	public class Rigidbody : Component {
		public Vector3 velocity, centerOfMass;
		public float drag, angularDrag = 0.05f, mass = 1;
		internal Vector3 force, torque, angularVelocity;

		public void AddForce(Vector3 f) { force += f; }
		public void AddForce(float x, float y, float z) { force += new Vector3(x, y, z); }
		public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode) { force += f; }
		public void AddRelativeForce(float x, float y, float z) { force += transform.rotation * new Vector3(x, y, z); }
		public void AddRelativeTorque(float x, float y, float z) { torque += new Vector3(x, y, z); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 d = transform.position - explosionPosition;
			if (d.magnitude <= explosionRadius) force += d.normalized * explosionForce * (1 - d.magnitude / explosionRadius);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// The top of the collider at the point's x and z, and its normal there.
		internal virtual bool SurfaceAt(Vector3 p, out float height, out Vector3 normal) {
			Bounds b = bounds;
			height = b.max.y;
			normal = Vector3.up;
			return b.ContainsXZ(p);
		}

		internal virtual bool Ray(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal) {
			return Physics.Slab(origin, direction, bounds, out distance, out normal);
		}

		internal Component Body {
			get {
				for (Transform t = transform; t != null; t = t.parentTransform) {
					Component c = t.go.GetComponent<Rigidbody>();
					if (c != null) return c;
				}
				return GetComponent<CharacterController>();
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds {
			get {
				Vector3 e = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				Quaternion r = transform.rotation;
				Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
				Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(transform.TransformPoint(center), ext * 2);
			}
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * r * 2);
			}
		}
	}

	// A terrain tile from its corner over size.x and size.z. Its blank heightmap is a plain slope:
	// the surface falls from size.y above the corner at the near edge to the corner's height at the
	// far edge (size.y 0 gives a flat terrain).
	public class TerrainCollider : Collider {
		public Vector3 size = new Vector3(1000, 0, 1000);
		public override Bounds bounds {
			get { return new Bounds(transform.position + new Vector3(size.x / 2, (size.y - 1) / 2, size.z / 2), new Vector3(size.x, size.y + 1, size.z)); }
		}

		Vector3 Normal { get { return new Vector3(0, size.z, size.y).normalized; } }

		internal override bool SurfaceAt(Vector3 p, out float height, out Vector3 normal) {
			Vector3 corner = transform.position;
			height = corner.y + size.y * (1 - (p.z - corner.z) / size.z);
			normal = Normal;
			return bounds.ContainsXZ(p);
		}

		internal override bool Ray(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal) {
			normal = Normal;
			Vector3 top = transform.position + new Vector3(0, size.y, 0);
			float along = Vector3.Dot(direction, normal);
			distance = along < 0 ? Vector3.Dot(top - origin, normal) / along : -1;
			float unused;
			Vector3 n;
			return distance >= 0 && SurfaceAt(origin + direction * distance, out unused, out n);
		}
	}

	public class WheelCollider : Collider {
		public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque;
		public JointSpring suspensionSpring;
		public bool isGrounded { get; internal set; }
		public float rpm { get; internal set; }
	}

	public class CharacterController : Collider {
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		public override Bounds bounds {
			get { return new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2)); }
		}

		public void Move(Vector3 motion) {
			Vector3 start = transform.position;
			transform.position = start + motion;
			float bottom = bounds.min.y;
			float? ground = Physics.GroundBelow(bounds.center, bottom + Math.Abs(motion.y) + 0.5f, this);
			isGrounded = ground.HasValue && ground.Value >= bottom - 0.01f;
			if (isGrounded) transform.position += new Vector3(0, ground.Value - bottom, 0);
			// Stopped by the sides of the solid colliders it moves into (not by what it steps on).
			Vector3 unused = Vector3.zero;
			transform.position += Physics.PushOut(bounds, this, 0.5f, ref unused);
			// Pushed back up a slope, it is put back on the terrain rather than left under it.
			ground = Physics.GroundBelow(bounds.center, bounds.min.y, this);
			if (ground.HasValue) transform.position += new Vector3(0, Math.Max(0, ground.Value - bounds.min.y), 0);
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
		}
	}

	public static class Physics {
		public static Vector3 gravity { get; set; }
		const float SideFriction = 8f;
		static HashSet<Collider[]> touching = new HashSet<Collider[]>();
		static List<Collider> colliders = new List<Collider>();
		static int collidersFrame = -1;

		// The colliders of active objects, gathered once a frame.
		static List<Collider> Colliders() {
			if (collidersFrame != EngineHost.frame) {
				colliders = EngineHost.All<Collider>();
				collidersFrame = EngineHost.frame;
			}
			return colliders;
		}

		static bool Solid(Collider c) { return c.enabled && !c.isTrigger && !(c is WheelCollider) && !c.destroyed && c.go.activeInHierarchy; }

		// The highest solid surface under the point, no higher than maxY (a terrain tile's at any
		// height: nothing is under a height field), and its normal.
		internal static float? GroundBelow(Vector3 point, float maxY, Component self) {
			Vector3 normal;
			return GroundBelow(point, maxY, self, out normal);
		}

		internal static float? GroundBelow(Vector3 point, float maxY, Component self, out Vector3 normal) {
			float? best = null;
			normal = Vector3.up;
			foreach (Collider c in Colliders()) {
				if (!Solid(c) || c == self || (self != null && c.Body == self)) continue;
				float height;
				Vector3 n;
				if (!c.SurfaceAt(point, out height, out n) || (height > maxY && !(c is TerrainCollider))) continue;
				if (!best.HasValue || height > best.Value) {
					best = height;
					normal = n;
				}
			}
			return best;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) {
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			if ((layerMask & 1) == 0) return false;
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders()) {
				if (!Solid(c)) continue;
				if (c.bounds.Contains(origin) && !(c is TerrainCollider)) continue;
				float t;
				Vector3 normal;
				if (c.Ray(origin, d, out t, out normal) && t <= best) {
					best = t;
					found = true;
					hitInfo.point = origin + d * t;
					hitInfo.normal = normal;
				}
			}
			return found;
		}

		// How far the box must move to leave the sides of the solid boxes it overlaps (what lies
		// within reach below its bottom is ground, not a side); the velocity into them is taken away.
		internal static Vector3 PushOut(Bounds a, Component self, float reach, ref Vector3 v) {
			Vector3 push = Vector3.zero;
			foreach (Collider o in Colliders()) {
				if (!Solid(o) || o is TerrainCollider || o == self || o.Body == self) continue;
				Bounds b = o.bounds;
				if (!a.Intersects(b) || b.max.y - a.min.y <= reach) continue;
				float dx = Math.Min(a.max.x - b.min.x, b.max.x - a.min.x), dz = Math.Min(a.max.z - b.min.z, b.max.z - a.min.z);
				if (dx < dz) {
					float side = a.center.x < b.center.x ? -1 : 1;
					push.x += side * dx;
					if (v.x * side < 0) v.x = 0;
				} else {
					float side = a.center.z < b.center.z ? -1 : 1;
					push.z += side * dz;
					if (v.z * side < 0) v.z = 0;
				}
			}
			return push;
		}

		internal static bool Slab(Vector3 o, Vector3 d, Bounds b, out float tHit, out Vector3 normal) {
			float tMin = 0, tMax = float.MaxValue;
			normal = Vector3.up;
			tHit = 0;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { b.min.x, b.min.y, b.min.z }, maxs = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-8f) {
					if (os[i] < mins[i] || os[i] > maxs[i]) return false;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				float sign = -1;
				if (t1 > t2) {
					float tmp = t1; t1 = t2; t2 = tmp;
					sign = 1;
				}
				if (t1 > tMin) {
					tMin = t1;
					normal = new Vector3(i == 0 ? sign : 0, i == 1 ? sign : 0, i == 2 ? sign : 0);
				}
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			tHit = tMin;
			return true;
		}

		internal static void Simulate(float dt) {
			foreach (Rigidbody rb in EngineHost.All<Rigidbody>()) Move(rb, dt);
			Triggers();
		}

		static void Move(Rigidbody rb, float dt) {
			Transform t = rb.transform;
			List<WheelCollider> wheels = new List<WheelCollider>();
			List<Collider> own = new List<Collider>();
			foreach (Collider c in rb.GetComponentsInChildren<Collider>()) {
				if (c.Body != rb || !c.enabled) continue;
				if (c is WheelCollider) wheels.Add((WheelCollider)c);
				else if (!c.isTrigger) own.Add(c);
			}
			Vector3 forward = Flat(t.forward), right = Flat(t.rotation * Vector3.right);
			Vector3 force = rb.force;
			bool grounded = false;
			foreach (WheelCollider w in wheels) {
				if (!w.isGrounded) continue;
				grounded = true;
				force += forward * (w.motorTorque / w.radius);
			}
			Vector3 v = rb.velocity + (gravity + force / rb.mass) * dt;
			v = v * Math.Max(0, 1 - rb.drag * dt);
			if (grounded) v -= right * Vector3.Dot(v, right) * Math.Min(1, SideFriction * dt);
			rb.angularVelocity = (rb.angularVelocity + rb.torque / rb.mass * dt) * Math.Max(0, 1 - rb.angularDrag * dt);
			if (rb.angularVelocity.magnitude > 0) t.rotation = t.rotation * Quaternion.Euler(rb.angularVelocity * Mathf.Rad2Deg * dt);
			t.position += v * dt;
			rb.force = Vector3.zero;
			rb.torque = Vector3.zero;

			// Rest on what lies below: the lowest point of each collider and of each wheel; the
			// velocity into the surface is taken away.
			float lift = 0;
			Vector3 groundNormal = Vector3.up;
			float reach = Math.Abs(v.y) * dt + 0.5f;
			foreach (Vector3 bottom in Bottoms(own, wheels)) {
				Vector3 n;
				float? ground = GroundBelow(bottom, bottom.y + reach, rb, out n);
				if (ground.HasValue && ground.Value - bottom.y > lift) {
					lift = ground.Value - bottom.y;
					groundNormal = n;
				}
			}
			if (lift > 0) {
				t.position += new Vector3(0, lift, 0);
				float into = Vector3.Dot(v, groundNormal);
				if (into < 0) v -= groundNormal * into;
				// A body on wheels lies on the surface it rests on.
				if (wheels.Count > 0) t.rotation = Quaternion.FromToRotation(t.up, groundNormal) * t.rotation;
			}
			// Run into the side of a solid box: pushed back out, the velocity into it taken away.
			foreach (Collider c in own) t.position += PushOut(c.bounds, rb, reach, ref v);
			// Pushed back up a slope, it is put back on the terrain rather than left under it.
			float under = 0;
			foreach (Vector3 bottom in Bottoms(own, wheels)) {
				float? ground = GroundBelow(bottom, bottom.y, rb);
				if (ground.HasValue) under = Math.Max(under, ground.Value - bottom.y);
			}
			t.position += new Vector3(0, under, 0);
			rb.velocity = v;
			foreach (WheelCollider w in wheels) {
				Vector3 p = w.transform.position;
				float? ground = GroundBelow(p, p.y, rb);
				w.isGrounded = ground.HasValue && p.y - w.radius - ground.Value <= w.suspensionDistance + 0.05f;
				w.rpm = w.isGrounded ? Vector3.Dot(v, forward) / (2 * (float)Math.PI * w.radius) * 60 : w.rpm;
			}
		}

		// The lowest point of each collider and of each wheel.
		static List<Vector3> Bottoms(List<Collider> own, List<WheelCollider> wheels) {
			List<Vector3> bottoms = new List<Vector3>();
			foreach (Collider c in own) {
				Bounds b = c.bounds;
				bottoms.Add(new Vector3(b.center.x, b.min.y, b.center.z));
			}
			foreach (WheelCollider w in wheels) bottoms.Add(w.transform.position - new Vector3(0, w.radius + w.suspensionDistance, 0));
			return bottoms;
		}

		static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z).normalized; }

		static void Triggers() {
			List<Collider> all = new List<Collider>();
			foreach (Collider c in Colliders()) if (Alive(c) && !(c is WheelCollider)) all.Add(c);
			HashSet<Collider[]> now = new HashSet<Collider[]>(new PairComparer());
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					Component ba = a.Body, bb = b.Body;
					if ((ba == null && bb == null) || (ba != null && ba == bb)) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add(new Collider[] { a, b });
				}
			}
			HashSet<Collider[]> before = new HashSet<Collider[]>(touching, new PairComparer());
			touching = now;
			foreach (Collider[] pair in now) Notify(pair, before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (Collider[] pair in before) {
				if (!now.Contains(pair) && Alive(pair[0]) && Alive(pair[1])) Notify(pair, "OnTriggerExit");
			}
		}

		static bool Alive(Collider c) { return !c.destroyed && c.enabled && c.go.activeInHierarchy; }

		static void Notify(Collider[] pair, string message) {
			Tell(pair[0], pair[1], message);
			Tell(pair[1], pair[0], message);
		}

		static void Tell(Collider self, Collider other, string message) {
			if (!Alive(self) || !Alive(other)) return;
			EngineHost.SendMessage(self.go, message, other);
			Component body = self.Body;
			if (body != null && body.go != self.go && !body.destroyed) EngineHost.SendMessage(body.go, message, other);
		}

		class PairComparer : IEqualityComparer<Collider[]> {
			public bool Equals(Collider[] a, Collider[] b) {
				return (ReferenceEquals(a[0], b[0]) && ReferenceEquals(a[1], b[1])) || (ReferenceEquals(a[0], b[1]) && ReferenceEquals(a[1], b[0]));
			}
			public int GetHashCode(Collider[] p) { return p[0].GetHashCode() ^ p[1].GetHashCode(); }
		}
	}
}
