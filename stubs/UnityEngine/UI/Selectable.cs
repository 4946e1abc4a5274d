// Stand-in for UnityEngine.UI.Selectable: the base of UI controls, which can be made non-interactable.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;

		internal bool IsInteractable()
		{
			return interactable && enabled && gameObject.activeInHierarchy;
		}
	}
}
