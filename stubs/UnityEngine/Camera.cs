// Stand-in for the game engine (not the engine): Camera with a perspective projection over the Screen size.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Scene.Behaviours().OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}

		/// <summary>Vertical, in degrees.</summary>
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool allowMSAA { get; set; } = true;
		/// <summary>Normalized viewport rect: (0, 0, 1, 1) is the whole screen.</summary>
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		float? aspectOverride;
		/// <summary>Width over height of the viewport, until set; a set value stays.</summary>
		public float aspect { get { return aspectOverride ?? Pixels.width / Pixels.height; } set { aspectOverride = value; } }

		Rect Pixels { get { var r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }
		float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		/// <summary>Pixels from the screen's bottom-left; z is the depth along the camera's forward (negative behind).</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect px = Pixels;
			float ndcX = v.x / (v.z * TanHalf * aspect), ndcY = v.y / (v.z * TanHalf);
			return new Vector3(px.x + (ndcX + 1f) * 0.5f * px.width, px.y + (ndcY + 1f) * 0.5f * px.height, v.z);
		}

		/// <summary>The ray through a pixel, starting on the near plane as the engine documents.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect px = Pixels;
			float ndcX = (position.x - px.x) / px.width * 2f - 1f, ndcY = (position.y - px.y) / px.height * 2f - 1f;
			Vector3 local = new Vector3(ndcX * TanHalf * aspect, ndcY * TanHalf, 1f);
			Vector3 dir = transform.rotation * local;
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}
	}
}
