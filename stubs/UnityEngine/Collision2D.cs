// Stand-in for the engine's Collision2D (UnityEngine): the other object of a 2D contact; with no physics solver the host reports contacts by sending OnCollisionEnter2D with one.
namespace UnityEngine
{
	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }

		/// The other object of the contact.
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
	}
}
