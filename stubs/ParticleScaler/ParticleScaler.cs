// Stand-in for Particle Scaler (ParticleScaler): scales the start size of the particle systems under it, inactive ones too.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
	public float particleScale = 1f;

	// Legacy particle emitters do not exist in the engine stand-in: nothing to scale.
	public void ScaleLegacySystems(float scaleFactor)
	{
	}

	public void ScaleShurikenSystems(float scaleFactor)
	{
		foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>(true)) system.startSize *= scaleFactor;
		particleScale *= scaleFactor;
	}
}
