// Stand-in for the Unity engine's Camera, written for this project from the way the game calls it.
// An orthographic camera shows orthographicSize world units above and below its position.
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public int cullingMask = -1;
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				foreach (var go in Player.objects)
					if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
					{
						var cam = go.GetComponent<Camera>();
						if (cam != null && cam.enabled) return cam;
					}
				return null;
			}
		}

		public float aspect { get { return pixelWidth / pixelHeight; } }
		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }

		// World units per screen pixel (the orthographic projection).
		float UnitsPerPixel { get { return 2f * orthographicSize / pixelHeight; } }

		/// <summary>
		/// The orthographic flag is ignored: these conversions always use the orthographic
		/// projection, whereas Unity uses the field of view for a perspective camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var r = pixelRect;
			float k = UnitsPerPixel;
			var offset = new Vector3((p.x - r.x - r.width / 2f) * k, (p.y - r.y - r.height / 2f) * k, p.z);
			return transform.position + transform.rotation * offset;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			var r = pixelRect;
			float k = UnitsPerPixel;
			return new Vector3(local.x / k + r.x + r.width / 2f, local.y / k + r.y + r.height / 2f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			var r = pixelRect;
			return ScreenToWorldPoint(new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z));
		}
	}
}
