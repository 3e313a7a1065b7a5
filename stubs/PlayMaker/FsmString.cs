// Stand-in for PlayMaker's FsmString (HutongGames.PlayMaker): a string field of an action.
namespace HutongGames.PlayMaker
{
	public class FsmString
	{
		public string Value { get; set; }
	}
}
