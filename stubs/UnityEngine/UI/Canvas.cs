// Stand-in for UnityEngine.Canvas: a UI root with its draw order and camera.
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }

		public Camera worldCamera { get; set; }
	}
}
