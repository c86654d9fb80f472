// Stand-in for the Unity engine (not rebuilt): ParticleEmitter – keeps its settings; emits nothing.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public float minEnergy, maxEnergy, minEmission, maxEmission;
		public bool emit = true;
		public Vector3 worldVelocity;
	}
}
