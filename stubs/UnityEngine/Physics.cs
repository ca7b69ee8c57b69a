// Stand-in for the Unity engine (UnityEngine): Rigidbody, ForceMode, Collider, BoxCollider, Collision (no simulation).
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }

	// Forces change the velocity at once (mass 1, a physics step of 0.02 s for ForceMode.Force);
	// nothing moves by itself.
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			const float mass = 1f, step = 0.02f;
			if (mode == ForceMode.Force) velocity += force * step / mass;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	// Contacts are delivered by the host: new Collision(other) describes the other object.
	public class Collision
	{
		readonly GameObject m_Other;

		public Collision(GameObject other) { m_Other = other; }

		public GameObject gameObject { get { return m_Other; } }
		public Transform transform { get { return m_Other.transform; } }
		public Rigidbody rigidbody { get { return m_Other.GetComponent<Rigidbody>(); } }
	}
}
