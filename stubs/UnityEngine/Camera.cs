// Stands in for UnityEngine.Camera: an orthographic camera (size 5) looking at its own position.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		private const float OrthographicSize = 5f;

		/// <summary>The camera on the object tagged "MainCamera" (a blank one when nothing carries the tag).</summary>
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2f * OrthographicSize / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel, centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
		}
	}
}
