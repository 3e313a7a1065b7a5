// Stand-in for the Anti-Cheat plug-in's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): the game uses it as the
// int it holds. The value is its one [SerializeField] field, so the save keeps it; a default reads as 0.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IFormattable
	{
		[SerializeField]
		int value;

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
		public static implicit operator int(ObscuredInt obscured) { return obscured.value; }

		public static ObscuredInt operator ++(ObscuredInt input) { return input.value + 1; }

		public override string ToString() { return value.ToString(); }
		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}
}
