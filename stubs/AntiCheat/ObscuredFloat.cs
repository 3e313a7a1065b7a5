// Stand-in for the Anti-Cheat plug-in's ObscuredFloat (CodeStage.AntiCheat.ObscuredTypes): the game uses it as the
// float it holds. The value is its one [SerializeField] field, so the save keeps it; a default reads as 0.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IFormattable
	{
		[SerializeField]
		float value;

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { value = value }; }
		public static implicit operator float(ObscuredFloat obscured) { return obscured.value; }

		public override string ToString() { return value.ToString(); }
		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}
}
