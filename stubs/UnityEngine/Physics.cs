// Stand-in for the Unity engine (UnityEngine): cameras (screen/world mapping, no rendering), rays,
// box colliders and ray casts against them. There is no physics simulation: collision and trigger
// messages are sent by the host or the tests, with a Collision made from the other collider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				Camera[] all = Object.FindObjectsOfType<Camera>();
				foreach (Camera c in all)
					if (c.enabled && c.CompareTag("MainCamera"))
						return c;
				return all.Length > 0 ? all[0] : null;
			}
		}

		public Rect pixelRect
		{
			get
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width;
				float h = targetTexture != null ? targetTexture.height : Screen.height;
				return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
			}
		}

		public float aspect
		{
			get
			{
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		public void Render()
		{
		}

		// The point on the view's plane at depth z, in the camera's own axes.
		private Vector3 ScreenToLocal(Vector3 p)
		{
			Rect r = pixelRect;
			float nx = (p.x - r.x) / r.width * 2f - 1f;
			float ny = (p.y - r.y) / r.height * 2f - 1f;
			float halfH = orthographic ? orthographicSize : p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * halfH * aspect, ny * halfH, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * ScreenToLocal(position);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic)
			{
				position.z = nearClipPlane;
				return new Ray(ScreenToWorldPoint(position), transform.rotation * Vector3.forward);
			}
			position.z = 1f;
			return new Ray(transform.position, transform.rotation * ScreenToLocal(position));
		}
	}

	public struct Ray
	{
		private Vector3 mOrigin;
		private Vector3 mDirection;

		public Ray(Vector3 origin, Vector3 direction)
		{
			mOrigin = origin;
			mDirection = direction.normalized;
		}

		public Vector3 origin { get { return mOrigin; } }
		public Vector3 direction { get { return mDirection; } }

		public Vector3 GetPoint(float distance)
		{
			return mOrigin + mDirection * distance;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		// The nearest enabled box on an active object that the ray enters.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			RaycastHit[] hits = RaycastAll(ray);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		// Every enabled box on an active object that the ray enters, nearest first.
		static RaycastHit[] RaycastAll(Ray ray)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				float d;
				if (box.enabled && box.gameObject.activeInHierarchy && box.Intersect(ray, out d))
				{
					RaycastHit h = new RaycastHit();
					h.collider = box;
					h.distance = d;
					h.point = ray.GetPoint(d);
					hits.Add(h);
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// Slab test against the box placed at the object (scaled, not rotated). A ray that starts
		// inside the box does not hit it, as in the engine.
		internal bool Intersect(Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = transform.lossyScale;
			float[] mid = { c.x, c.y, c.z };
			float[] half = { Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f, Math.Abs(size.z * s.z) / 2f };
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] dir = { ray.direction.x, ray.direction.y, ray.direction.z };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float lo = mid[i] - half[i], hi = mid[i] + half[i];
				if (Math.Abs(dir[i]) < 1e-9f)
				{
					if (o[i] < lo || o[i] > hi)
						return false;
					continue;
				}
				float t1 = (lo - o[i]) / dir[i], t2 = (hi - o[i]) / dir[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmin > tmax || tmin < 0f)
				return false;
			distance = tmin;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collision
	{
		// Made by the host or a test for a collision message: the other object's collider.
		public Collision(Collider other)
		{
			collider = other;
		}

		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
