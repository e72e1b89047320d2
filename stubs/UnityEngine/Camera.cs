// Unity engine stand-in: Camera, a simple pinhole or orthographic projection of its transform onto its pixel rect (no rendering).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		const float nearClipPlane = 0.3f;

		bool hasPixelRect;
		Rect m_PixelRect;

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		// The whole screen unless set.
		public Rect pixelRect
		{
			get { return hasPixelRect ? m_PixelRect : new Rect(0f, 0f, Screen.width, Screen.height); }
			set
			{
				m_PixelRect = value;
				hasPixelRect = true;
			}
		}

		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		float aspect { get { return pixelWidth / pixelHeight; } }

		// Half the view's extent at distance 1 (perspective) or in world units (orthographic), for x and y.
		Vector2 HalfExtent(float distance)
		{
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
			return new Vector2(h * aspect, h);
		}

		Vector2 ToViewport(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector2((position.x - r.x) / r.width * 2f - 1f, (position.y - r.y) / r.height * 2f - 1f);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 v = ToViewport(position);
			Vector2 e = HalfExtent(nearClipPlane);
			Vector3 local = new Vector3(v.x * e.x, v.y * e.y, nearClipPlane);
			Transform t = transform;
			Vector3 dir = orthographic ? Vector3.forward : local;
			return new Ray(t.position + t.rotation * local, t.rotation * dir);
		}

		// position.z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 v = ToViewport(position);
			Vector2 e = HalfExtent(position.z);
			Transform t = transform;
			return t.position + t.rotation * new Vector3(v.x * e.x, v.y * e.y, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			Vector2 e = HalfExtent(local.z);
			Rect r = pixelRect;
			return new Vector3(r.x + (local.x / e.x + 1f) * 0.5f * r.width, r.y + (local.y / e.y + 1f) * 0.5f * r.height, local.z);
		}
	}
}
