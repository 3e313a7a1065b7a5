// Stand-in for the Anti-Cheat plug-in's ObscuredString (CodeStage.AntiCheat.ObscuredTypes): the game only
// uses its EncryptDecrypt, to key the save's flags. Here it reverses the string: the same id gives the same
// key, and applying it twice gives the input back.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public sealed class ObscuredString
	{
		ObscuredString() { }

		public static string EncryptDecrypt(string value)
		{
			char[] chars = value.ToCharArray();
			Array.Reverse(chars);
			return new string(chars);
		}
	}
}
