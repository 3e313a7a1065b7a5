// Stand-in for the engine's Rigidbody2D (UnityEngine): no collision solver; a body of mass 1 whose velocity forces and gravity change, and which moves by it each physics step.
namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	public class Rigidbody2D : Component
	{
		// World gravity: the engine's default 2D physics setting.
		static readonly Vector2 gravity = new Vector2(0f, -9.81f);

		public Vector2 velocity;
		public float gravityScale = 1f;

		Vector2 pendingForce;

		/// Impulse changes the velocity at once by force / mass (mass 1); Force acts over the next step.
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse) velocity += force;
			else pendingForce += force;
		}

		/// The force is given in the body's own axes and turned by its rotation.
		public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
		{
			AddForce((Vector2)(transform.rotation * (Vector3)relativeForce), mode);
		}

		// Called by the engine each physics step.
		void FixedUpdate()
		{
			float dt = Time.deltaTime;
			velocity += (pendingForce + gravity * gravityScale) * dt;
			pendingForce = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
		}
	}
}
