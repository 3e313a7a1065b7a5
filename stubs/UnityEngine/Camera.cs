// Stand-in for the engine's Camera (UnityEngine): an orthographic camera that maps screen pixels to world points; it draws nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// Half the view height in world units.
		public float orthographicSize = 5f;

		/// The first enabled camera on an active object tagged "MainCamera", or null.
		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		/// Screen pixels to world: the screen centre is the camera position, half the screen height is
		/// orthographicSize; z is the given distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			float half = Screen.height / 2f;
			return new Vector3(cam.x + (position.x - Screen.width / 2f) / half * orthographicSize,
				cam.y + (position.y - half) / half * orthographicSize,
				cam.z + position.z);
		}

		/// World to screen pixels, the inverse of ScreenToWorldPoint; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			float half = Screen.height / 2f;
			return new Vector3(Screen.width / 2f + (position.x - cam.x) / orthographicSize * half,
				half + (position.y - cam.y) / orthographicSize * half,
				position.z - cam.z);
		}
	}
}
