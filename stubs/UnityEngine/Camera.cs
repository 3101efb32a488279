// Stand-in for Unity's Camera: a plain perspective or orthographic projection from the camera's transform, and the host's tap on an object.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Screen points are pixels from the bottom left, z the distance along the camera's forward;
	/// fieldOfView is vertical, aspect comes from Screen.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5;
		public float nearClipPlane { get; set; } = 0.3f;
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>The enabled camera tagged MainCamera, else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (var c in FindObjectsOfType<Camera>())
				{
					if (!c.enabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		// Half the view's height at distance z.
		float HalfHeight(float z) => orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = HalfHeight(p.z);
			var local = new Vector3((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0) h = 1e-6f;
			return new Vector3((local.x / (h * aspect) + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
		}

		/// <summary>From the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}

	public static partial class Host
	{
		/// <summary>
		/// Touches the screen where Camera.main sees the object's collider centre (or its position); as on
		/// a device, the touch also presses the mouse there and releases it the next frame.
		/// </summary>
		public static void Tap(GameObject go)
		{
			var c = go.GetComponentInChildren<Collider>();
			Vector2 p = Camera.main.WorldToScreenPoint(c ? c.bounds.center : go.transform.position);
			Touch(p);
			SetMouse(p, true);
			SetMouse(p, false);
		}
	}
}
