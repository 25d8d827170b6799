// Stand-in for the Unity engine's Renderer, Light, Collider and BoxCollider, written for this project from
// the way the game calls them.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared;
		bool instanced;
		public bool enabled = true;

		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
		// Like Unity, the first use of material gives this renderer its own copy of the shared one.
		public Material material
		{
			get
			{
				if (!instanced) shared = shared == null ? new Material(Shader.Find("Diffuse")) : new Material(shared);
				instanced = true;
				return shared;
			}
			set { sharedMaterial = value; }
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
	}
}
