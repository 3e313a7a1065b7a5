// Stand-in for the Anti-Cheat plug-in's ObscuredBool (CodeStage.AntiCheat.ObscuredTypes): the game uses it as the
// bool it holds. The value is its one [SerializeField] field, so the save keeps it; a default reads as false.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredBool
	{
		[SerializeField]
		bool value;

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool { value = value }; }
		public static implicit operator bool(ObscuredBool obscured) { return obscured.value; }
	}
}
