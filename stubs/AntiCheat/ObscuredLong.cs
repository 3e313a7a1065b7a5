// Stand-in for the Anti-Cheat plug-in's ObscuredLong (CodeStage.AntiCheat.ObscuredTypes): the game uses it as the
// long it holds. The value is its one [SerializeField] field, so the save keeps it; a default reads as 0.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredLong : IFormattable
	{
		[SerializeField]
		long value;

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong { value = value }; }
		public static implicit operator long(ObscuredLong obscured) { return obscured.value; }

		public override string ToString() { return value.ToString(); }
		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}
}
