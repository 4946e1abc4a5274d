// Stands in for UnityEngine.ParticleSystem: nothing is drawn here.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public void Play()
		{
		}
	}
}
