// Stand-in for UnityEngine.UI.Mask: clips its children to its rectangle.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Mask : MonoBehaviour
	{
		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>(); }
		}
	}
}
