using UnityEngine;

namespace SyroLio.Core.Cameras
{
	/// <summary>
	/// The camera the pop-up canvases draw with; each scene makes one.
	/// </summary>
	public class PopUpCamera : MonoBehaviour
	{
		public new Camera camera
		{
			get { return GetComponent<Camera>(); }
		}
	}
}
