// Stand-in for PlayMaker's FsmVar (HutongGames.PlayMaker): a typed value an action passes to or stores
// from a method call. RealType is the type it was made for; variableName is the FSM variable it stands
// for (empty: "none"). The FSM variables live in the scenes, so the FsmVar keeps the value itself.
using System;

namespace HutongGames.PlayMaker
{
	public class FsmVar
	{
		public string variableName = string.Empty;

		object value;

		public FsmVar(Type type, object value = null)
		{
			RealType = type;
			SetValue(value);
		}

		public Type RealType { get; private set; }

		// Brings the kept value to RealType (e.g. a number given as double for a float parameter), so it
		// matches the method it is passed to.
		public void UpdateValue()
		{
			if (value == null || RealType == null || RealType.IsInstanceOfType(value))
				return;
			if (RealType.IsEnum)
				value = Enum.ToObject(RealType, value);
			else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(RealType))
				value = Convert.ChangeType(value, RealType);
		}

		public object GetValue()
		{
			return value;
		}

		// A value of a type the FsmVar was not made for is brought to RealType when it converts.
		public void SetValue(object newValue)
		{
			value = newValue;
			UpdateValue();
		}
	}
}
