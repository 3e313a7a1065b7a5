// Stand-in for PlayMaker's action attributes (HutongGames.PlayMaker) that PMADManager carries: they only
// describe the action for the editor, and keep what they are given.
using System;

namespace HutongGames.PlayMaker
{
	public enum ActionCategory
	{
		ScriptControl
	}

	public enum UIHint
	{
		Variable
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategory Category { get; private set; }
		public ActionCategoryAttribute(ActionCategory category) { Category = category; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TooltipAttribute : Attribute
	{
		public string Text { get; private set; }
		public TooltipAttribute(string text) { Text = text; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ActionSectionAttribute : Attribute
	{
		public string Section { get; private set; }
		public ActionSectionAttribute(string section) { Section = section; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHint Hint { get; private set; }
		public UIHintAttribute(UIHint hint) { Hint = hint; }
	}
}
