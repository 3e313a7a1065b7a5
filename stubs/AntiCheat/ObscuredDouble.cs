// Stand-in for the Anti-Cheat plug-in's ObscuredDouble (CodeStage.AntiCheat.ObscuredTypes): a double whose
// bits are kept XOR-hidden in memory. The key and the hidden bits are [SerializeField] fields, so the save
// keeps them; a default(ObscuredDouble) (key 0, hidden 0) reads as 0.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredDouble : IEquatable<ObscuredDouble>, IFormattable
	{
		static long cryptoKey = 210987L;

		[SerializeField]
		long currentCryptoKey;
		[SerializeField]
		long hiddenValue;

		ObscuredDouble(double value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = BitConverter.DoubleToInt64Bits(value) ^ cryptoKey;
		}

		double InternalDecrypt()
		{
			return BitConverter.Int64BitsToDouble(hiddenValue ^ currentCryptoKey);
		}

		public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }
		public static implicit operator double(ObscuredDouble value) { return value.InternalDecrypt(); }

		public bool Equals(ObscuredDouble other) { return InternalDecrypt().Equals(other.InternalDecrypt()); }
		public override bool Equals(object obj) { return obj is ObscuredDouble && Equals((ObscuredDouble)obj); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }

		public override string ToString() { return InternalDecrypt().ToString(); }
		public string ToString(string format, IFormatProvider provider) { return InternalDecrypt().ToString(format, provider); }
	}
}
