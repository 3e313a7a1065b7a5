// Stand-in for the Anti-Cheat plug-in's ObscuredBool (CodeStage.AntiCheat.ObscuredTypes): a bool kept
// XOR-hidden in memory as an int. The key and the hidden value are [SerializeField] fields, so the save
// keeps them; a default(ObscuredBool) (key 0, hidden 0) reads as false.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		static int cryptoKey = 215;

		[SerializeField]
		int currentCryptoKey;
		[SerializeField]
		int hiddenValue;

		ObscuredBool(bool value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = (value ? 1 : 0) ^ cryptoKey;
		}

		bool InternalDecrypt()
		{
			return (hiddenValue ^ currentCryptoKey) != 0;
		}

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.InternalDecrypt(); }

		public bool Equals(ObscuredBool other) { return InternalDecrypt() == other.InternalDecrypt(); }
		public override bool Equals(object obj) { return obj is ObscuredBool && Equals((ObscuredBool)obj); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }

		public override string ToString() { return InternalDecrypt().ToString(); }
	}
}
