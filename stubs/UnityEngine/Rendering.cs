// Stand-in for the Unity engine (UnityEngine): Camera, ParticleSystem, Material and renderers (nothing is drawn).
namespace UnityEngine
{
	// Screen point = (world - camera position) x 100 pixels per unit around a 960x640 screen's centre;
	// z is the distance along the view. The two conversions are inverses of each other.
	public class Camera : Behaviour
	{
		const float PixelsPerUnit = 100f, CenterX = 480f, CenterY = 320f;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(d.x * PixelsPerUnit + CenterX, d.y * PixelsPerUnit + CenterY, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 d = new Vector3((position.x - CenterX) / PixelsPerUnit, (position.y - CenterY) / PixelsPerUnit, position.z);
			return transform.position + d;
		}
	}

	public class ParticleSystem : Component
	{
		public float startSize { get; set; } = 1f;
	}

	public class Material : Object
	{
		public Material() { }
	}

	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }
}
