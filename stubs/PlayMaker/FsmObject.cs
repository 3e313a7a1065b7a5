// Stand-in for PlayMaker's FsmObject (HutongGames.PlayMaker): an engine object field of an action
// (PMADManager declares one and reads nothing from it).
namespace HutongGames.PlayMaker
{
	public class FsmObject
	{
	}
}
