// Stands in for UnityEngine.Camera: an orthographic camera looking at its own position, one world unit to a screen pixel
// (the units of blank canvases, whose scale is 1).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		/// <summary>The camera on the object tagged "MainCamera" (a blank one when nothing carries the tag).</summary>
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3(centre.x + position.x - Screen.width / 2f, centre.y + position.y - Screen.height / 2f, centre.z + position.z);
		}
	}
}
