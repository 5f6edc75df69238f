// Stand-in for the Unity engine's cameras, rays, colliders and renderers (UnityEngine). A box
// collider is its transform's position and scale; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A perspective camera looking along its forward axis.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
				{
					Camera cam = go.camera;
					if (go.tag == "MainCamera" && cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		Vector3 Direction(Vector3 screen)
		{
			float nx = 2f * screen.x / Screen.width - 1f, ny = 2f * screen.y / Screen.height - 1f;
			return new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.rotation * Direction(position));
		}

		/// <summary>z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (Direction(position) * position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float nx = local.x / (local.z * TanHalf * Aspect), ny = local.y / (local.z * TanHalf);
			return new Vector3((nx + 1f) * Screen.width / 2f, (ny + 1f) * Screen.height / 2f, local.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray) { return RaycastAll(ray).Length > 0; }

		/// <summary>The enabled colliders of active objects that the ray meets.</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			var hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.Objects)
			{
				Collider c = go.collider;
				if (c != null && c.enabled && c.Intersect(ray, out float distance))
					hits.Add(new RaycastHit { collider = c, distance = distance, point = ray.GetPoint(distance) });
			}
			return hits.ToArray();
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The box of the transform's position and scale, as a slab test.</summary>
		internal bool Intersect(Ray ray, out float distance)
		{
			// The box stays axis-aligned and ignores transform.rotation, whereas a Unity box
			// collider turns with its transform.
			Vector3 c = transform.position, s = transform.lossyScale;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] center = { c.x, c.y, c.z }, half = { Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2 };
			// A ray that starts inside a box counts as a hit at distance 0 here, because near
			// starts at 0. Unity's raycasts do not report a collider that contains the ray's
			// origin.
			float near = 0f, far = float.MaxValue;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float lo = center[i] - half[i], hi = center[i] + half[i];
				if (Math.Abs(d[i]) < 1e-7f)
				{
					if (o[i] < lo || o[i] > hi) return false;
					continue;
				}
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			distance = near;
			return true;
		}
	}

	public class BoxCollider : Collider { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Texture mainTexture;
		Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		public Color GetColor(string propertyName) { return _colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { _colors[propertyName] = color; }

		internal Material Copy()
		{
			var copy = (Material)MemberwiseClone();
			copy._colors = new Dictionary<string, Color>(_colors);
			return copy;
		}
	}
}
