// Stand-in for PlayMaker's FsmStateAction (HutongGames.PlayMaker): the base of an action in an FSM state.
// The state running it calls OnEnter once, then OnUpdate each frame until the action calls Finish.
namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		public bool Finished { get; private set; }

		public virtual void OnEnter() { }

		public virtual void OnUpdate() { }

		public void Finish()
		{
			Finished = true;
		}

		// Checked in the editor; returns an empty string when the action is set up right.
		public virtual string ErrorCheck()
		{
			return string.Empty;
		}
	}
}
