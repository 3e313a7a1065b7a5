// Stand-in for the Anti-Cheat plug-in's ObscuredFloat (CodeStage.AntiCheat.ObscuredTypes): a float whose
// bits are kept XOR-hidden in memory. The key and the hidden bits are [SerializeField] fields, so the save
// keeps them; a default(ObscuredFloat) (key 0, hidden 0) reads as 0.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
	{
		static int cryptoKey = 230887;

		[SerializeField]
		int currentCryptoKey;
		[SerializeField]
		int hiddenValue;

		ObscuredFloat(float value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = BitConverter.SingleToInt32Bits(value) ^ cryptoKey;
		}

		float InternalDecrypt()
		{
			return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey);
		}

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.InternalDecrypt(); }

		public bool Equals(ObscuredFloat other) { return InternalDecrypt().Equals(other.InternalDecrypt()); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }

		public override string ToString() { return InternalDecrypt().ToString(); }
		public string ToString(string format, IFormatProvider provider) { return InternalDecrypt().ToString(format, provider); }
	}
}
