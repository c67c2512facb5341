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
			if (tMax < 0f) return false;
			var localPoint = lo + ld * Math.Max(tMin, 0f) + center;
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
			foreach (var c in Object.FindObjectsOfType<Collider>())
			{
				RaycastHit h;
				if (!c.enabled || c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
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
