// Engine stand-in (UnityEngine camera, physics, rendering and GUI text components): state only,
// nothing is drawn; rays and boxes do their real work. The engine is not on this machine.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Color backgroundColor;

		public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.camera; } }
		public static Camera mainCamera { get { return main; } }

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		// A perspective ray through a screen pixel (origin bottom-left).
		public Ray ScreenPointToRay(Vector3 pixel)
		{
			float x = (2 * pixel.x / Screen.width - 1) * TanHalf * Aspect;
			float y = (2 * pixel.y / Screen.height - 1) * TanHalf;
			// The ray starts at the camera's position, whereas in Unity it starts on the near clip
			// plane.
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		// x and y 0..1 across the view, z the distance in front.
		public Vector3 WorldToViewportPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) / 2, (local.y / (local.z * TanHalf) + 1) / 2, local.z);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void OnAdded()
		{
			MeshFilter filter = gameObject.GetComponent<MeshFilter>();
			if (filter != null && filter.mesh != null) { center = filter.mesh.bounds.center; size = filter.mesh.bounds.size; }
		}

		// Distance along the ray to the box, in its object's local space, or -1.
		internal float Intersect(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - transform.InverseTransformPoint(ray.origin);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f) { if (Math.Abs(os[i]) > half[i]) return -1; continue; }
				float t1 = (-half[i] - os[i]) / ds[i], t2 = (half[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0) return -1;
			return Math.Max(near, 0);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// With no mask given, -1 lets every layer be hit, including layer 2, which Unity's default
		/// mask leaves out as Ignore Raycast.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, -1); }

		// The nearest active box that the ray meets within distance, on a layer in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			// Only BoxCollider components can be hit here, while Unity tests every collider type.
			foreach (BoxCollider box in Scene.objects.Where(o => o.inScene && (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components.OfType<BoxCollider>()))
			{
				float t = box.Intersect(ray);
				if (t >= 0 && t <= distance && t < hit.distance)
					hit = new RaycastHit { transform = box.transform, collider = box, point = ray.origin + ray.direction * t, distance = t };
			}
			return hit.collider != null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[1];

		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public float startWidth, endWidth;

		/// <summary>
		/// Read-only here, unlike Unity, where setting positionCount resizes the points.
		/// </summary>
		public int positionCount { get { return points.Length; } }
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public Vector3 GetPosition(int index) { return points[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUISkin : Object { }
}
