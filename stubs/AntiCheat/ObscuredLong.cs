// Stand-in for the Anti-Cheat plug-in's ObscuredLong (CodeStage.AntiCheat.ObscuredTypes): a long kept
// XOR-hidden in memory. The key and the hidden value are [SerializeField] fields, so the save keeps them;
// a default(ObscuredLong) (key 0, hidden 0) reads as 0.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredLong : IEquatable<ObscuredLong>, IFormattable
	{
		static long cryptoKey = 444442L;

		[SerializeField]
		long currentCryptoKey;
		[SerializeField]
		long hiddenValue;

		ObscuredLong(long value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = value ^ cryptoKey;
		}

		long InternalDecrypt()
		{
			return hiddenValue ^ currentCryptoKey;
		}

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
		public static implicit operator long(ObscuredLong value) { return value.InternalDecrypt(); }

		public bool Equals(ObscuredLong other) { return InternalDecrypt() == other.InternalDecrypt(); }
		public override bool Equals(object obj) { return obj is ObscuredLong && Equals((ObscuredLong)obj); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }

		public override string ToString() { return InternalDecrypt().ToString(); }
		public string ToString(string format, IFormatProvider provider) { return InternalDecrypt().ToString(format, provider); }
	}
}
