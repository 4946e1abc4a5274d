// Stand-in for UnityEngine.CanvasGroup: with blocksRaycasts off, the objects under it take no pointer input.
namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		public bool blocksRaycasts { get; set; } = true;
	}
}
