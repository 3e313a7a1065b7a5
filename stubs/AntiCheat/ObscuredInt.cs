// Stand-in for the Anti-Cheat plug-in's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): an int kept
// XOR-hidden in memory. The key and the hidden value are [SerializeField] fields, so the save keeps them;
// a default(ObscuredInt) (key 0, hidden 0) reads as 0.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
	{
		static int cryptoKey = 444444;

		[SerializeField]
		int currentCryptoKey;
		[SerializeField]
		int hiddenValue;

		ObscuredInt(int value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = value ^ cryptoKey;
		}

		int InternalDecrypt()
		{
			return hiddenValue ^ currentCryptoKey;
		}

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.InternalDecrypt(); }

		public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.InternalDecrypt() + 1); }

		public bool Equals(ObscuredInt other) { return InternalDecrypt() == other.InternalDecrypt(); }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }

		public override string ToString() { return InternalDecrypt().ToString(); }
		public string ToString(string format, IFormatProvider provider) { return InternalDecrypt().ToString(format, provider); }
	}
}
