// Stand-in for the Anti-Cheat plug-in's ObscuredDouble (CodeStage.AntiCheat.ObscuredTypes): the game uses it as the
// double it holds. The value is its one [SerializeField] field, so the save keeps it; a default reads as 0.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredDouble : IFormattable
	{
		[SerializeField]
		double value;

		public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble { value = value }; }
		public static implicit operator double(ObscuredDouble obscured) { return obscured.value; }

		public override string ToString() { return value.ToString(); }
		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}
}
