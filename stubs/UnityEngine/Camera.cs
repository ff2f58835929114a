// Stand-in for Unity's Camera: projection settings and the screen/world conversions; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;

		public static Camera main
		{
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Half the view's height at distance z in front of the camera.
		float HalfHeightAt(float z)
		{
			return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = HalfHeightAt(p.z);
			float x = (p.x / Screen.width * 2 - 1) * h * aspect, y = (p.y / Screen.height * 2 - 1) * h;
			return transform.TransformPoint(new Vector3(x, y, p.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.InverseTransformPoint(world);
			float h = HalfHeightAt(p.z);
			if (h == 0) h = 1;
			return new Vector3((p.x / (h * aspect) + 1) / 2 * Screen.width, (p.y / h + 1) / 2 * Screen.height, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
		}

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 s = WorldToScreenPoint(world);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
	}
}
