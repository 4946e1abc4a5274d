// Stand-in for UnityEngine.EventSystems.PointerEventData: where the pointer is, in screen pixels.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem)
		{
		}

		public Vector2 position { get; set; }

		public Vector2 delta { get; set; }
	}
}
