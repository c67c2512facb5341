// Stand-in for Unity physics queries: Physics.Raycast against enabled BoxColliders by layer, and LayerMask's layer table.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual bool Raycast(Ray ray, float maxDistance, out RaycastHit hit) { hit = default(RaycastHit); return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The world-space box around the collider.</summary>
		public Bounds bounds
		{
			get
			{
				var m = transform.localToWorldMatrix;
				Vector3 h = size * 0.5f, x = m.MultiplyVector(new Vector3(h.x, 0f, 0f)), y = m.MultiplyVector(new Vector3(0f, h.y, 0f)), z = m.MultiplyVector(new Vector3(0f, 0f, h.z));
				var extents = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
				return new Bounds(m.MultiplyPoint3x4(center), extents * 2f);
			}
		}

		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			var toLocal = transform.worldToLocalMatrix;
			Vector3 lo = toLocal.MultiplyPoint3x4(ray.origin) - center, ld = toLocal.MultiplyVector(ray.direction);
			float[] o = { lo.x, lo.y, lo.z }, d = { ld.x, ld.y, ld.z }, half = { size.x * 0.5f, size.y * 0.5f, size.z * 0.5f };
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < -half[i] || o[i] > half[i]) return false;
					continue;
				}
				float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
				if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
				if (t1 > tMin) { tMin = t1; axis = i; }
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			if (tMin < 0f) return false; // the box behind the ray, or round its origin: Unity hits neither
			var localPoint = lo + ld * tMin + center;
			hit.point = transform.localToWorldMatrix.MultiplyPoint3x4(localPoint);
			hit.distance = (hit.point - ray.origin).magnitude;
			float sign = d[axis] > 0f ? -1f : 1f;
			hit.normal = transform.TransformDirection(new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f)).normalized;
			hit.collider = this;
			return hit.distance <= maxDistance;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (var c in Engine.Colliders)
			{
				RaycastHit h;
				if (!c.enabled || c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0 || !c.gameObject.activeInHierarchy) continue;
				if (c.Raycast(ray, maxDistance, out h) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
			}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}
	}

	public struct LayerMask
	{
		/// <summary>The project's layer settings; the start fills the user layers.</summary>
		public static readonly string[] Names = new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }
			.Concat(Enumerable.Repeat("", 26)).ToArray();

		public static int NameToLayer(string layerName) { return Array.IndexOf(Names, layerName); }
	}
}
