// Stand-in for Unity's ParticleEmitter (UnityEngine): the emit flag only; no particles.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;

		public void Emit() { }
	}
}
