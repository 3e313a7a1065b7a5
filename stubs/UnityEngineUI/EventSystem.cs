// Stand-in for the engine's EventSystem (UnityEngine.EventSystems): no UI raycasts; whether the pointer is over UI is a flag the host sets.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		/// The event system last enabled.
		public static EventSystem current { get; set; }

		/// Set by the host (example, test) while a pointer is over a UI object.
		public bool pointerOverUI;

		public bool IsPointerOverGameObject() { return pointerOverUI; }
		public bool IsPointerOverGameObject(int pointerId) { return pointerOverUI; }

		void OnEnable() { current = this; }

		void OnDisable() { if (current == this) current = null; }
	}
}
