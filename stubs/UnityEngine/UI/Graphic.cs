// Stand-in for UnityEngine.UI.Graphic: the base of drawn UI elements.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>(); }
		}
	}
}
