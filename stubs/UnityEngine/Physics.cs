// Stand-in for UnityEngine's Camera, colliders, Physics and Physics2D: screen maps to world one to one, rays test boxes (Unity is not on this machine).
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
		public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction){ this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform => collider == null ? null : collider.transform;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour {}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
	}

	public static class Physics {
		// Nearest enabled BoxCollider on an active object along the ray.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance){
			hit = default;
			float best = float.PositiveInfinity;
			foreach (BoxCollider box in Colliders<BoxCollider>(Physics2D.DefaultRaycastLayers)) {
				if (!box.enabled) continue;
				Vector3 c = box.transform.position;
				float t = Hit(new[] { ray.origin.x, ray.origin.y, ray.origin.z }, new[] { ray.direction.x, ray.direction.y, ray.direction.z }, new[] { c.x, c.y, c.z }, new[] { box.size.x, box.size.y, box.size.z });
				if (t >= 0 && t <= distance && t < best) {
					best = t;
					hit = new RaycastHit { collider = box };
				}
			}
			return hit.collider != null;
		}

		// Components of type T on active objects whose layer is in mask, in creation order.
		internal static IEnumerable<T> Colliders<T>(int mask) where T : Component {
			foreach (GameObject go in Engine.AllObjects)
				if (go.activeInHierarchy && (mask & 1 << go.layer) != 0)
					foreach (T c in go.GetComponents<T>()) yield return c;
		}

		// Distance along the ray to the box (0 when the origin is inside), or -1 when missed; slab test.
		internal static float Hit(float[] origin, float[] dir, float[] center, float[] size){
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < origin.Length; i++) {
				float lo = center[i] - size[i] / 2, hi = center[i] + size[i] / 2;
				if (dir[i] == 0) {
					if (origin[i] < lo || origin[i] > hi) return -1;
					continue;
				}
				float t1 = (lo - origin[i]) / dir[i], t2 = (hi - origin[i]) / dir[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public static class Physics2D {
		public const int DefaultRaycastLayers = ~(1 << 2);

		// The collider made last among those containing the point: the topmost.
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers){
			Collider2D found = null;
			foreach (BoxCollider2D box in Colliders(layerMask))
				if (Hit(box, point, Vector2.up) == 0) found = box;
			return found;
		}

		// The nearest box along the ray; among boxes containing the origin, the one made last.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask){
			RaycastHit2D hit = default;
			float best = float.PositiveInfinity;
			foreach (BoxCollider2D box in Colliders(layerMask)) {
				float t = Hit(box, origin, direction);
				if (t >= 0 && t <= distance && t <= best) {
					best = t;
					hit = new RaycastHit2D { collider = box };
				}
			}
			return hit;
		}

		static IEnumerable<BoxCollider2D> Colliders(int mask){
			foreach (BoxCollider2D box in Physics.Colliders<BoxCollider2D>(mask))
				if (box.enabled) yield return box;
		}

		static float Hit(BoxCollider2D box, Vector2 origin, Vector2 dir){
			Vector3 p = box.transform.position;
			return Physics.Hit(new[] { origin.x, origin.y }, new[] { dir.x, dir.y }, new[] { p.x, p.y }, new[] { box.size.x, box.size.y });
		}
	}
}
