// Stand-in for the Unity engine's physics, for a 2D game: box colliders bounded in x and y by
// their position and scale, raycasts from the camera, and orthographic cameras.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		internal virtual bool Contains(float x, float y) { return false; }
		internal virtual bool Overlaps(Collider other) { return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		void Bounds(out float minX, out float minY, out float maxX, out float maxY)
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2;
			minX = p.x - hx; maxX = p.x + hx;
			minY = p.y - hy; maxY = p.y + hy;
		}

		internal override bool Contains(float x, float y)
		{
			float minX, minY, maxX, maxY;
			Bounds(out minX, out minY, out maxX, out maxY);
			return x >= minX && x <= maxX && y >= minY && y <= maxY;
		}

		internal override bool Overlaps(Collider other)
		{
			BoxCollider b = other as BoxCollider;
			if (b == null) return false;
			float ax0, ay0, ax1, ay1, bx0, by0, bx1, by1;
			Bounds(out ax0, out ay0, out ax1, out ay1);
			b.Bounds(out bx0, out by0, out bx1, out by1);
			return ax0 <= bx1 && bx0 <= ax1 && ay0 <= by1 && by0 <= ay1;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// Enabled colliders under the ray's x and y, in front of its origin, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity)
		{
			// Unity casts along ray.direction and measures to the collider's surface. This stub
			// ignores the direction, tests only the first Collider on each object, and uses the
			// object's z minus the origin's z as the distance.
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in Host.ActiveObjects())
			{
				Collider c = go.GetComponent<Collider>();
				float d = go.transform.position.z - ray.origin.z;
				if (c != null && c.enabled && d >= 0 && d <= distance && c.Contains(ray.origin.x, ray.origin.y))
				{
					hits.Add(new RaycastHit { collider = c, distance = d });
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			RaycastHit[] hits = RaycastAll(ray);
			hit = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Only orthographic projection is modelled here, while Unity's Camera can also be
		/// perspective.
		/// </summary>
		public float orthographicSize = 20f;

		// The enabled camera tagged MainCamera in the active hierarchy.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.ActiveObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
		}
	}
}
