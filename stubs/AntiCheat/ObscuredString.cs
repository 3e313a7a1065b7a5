// Stand-in for the Anti-Cheat plug-in's ObscuredString (CodeStage.AntiCheat.ObscuredTypes): the game only
// uses its EncryptDecrypt, which XORs each character with a fixed key, so applying it twice gives the input.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public sealed class ObscuredString
	{
		static string cryptoKey = "4441";

		ObscuredString() { }

		public static string EncryptDecrypt(string value)
		{
			if (string.IsNullOrEmpty(value))
				return string.Empty;

			char[] result = new char[value.Length];
			for (int i = 0; i < value.Length; i++)
				result[i] = (char)(value[i] ^ cryptoKey[i % cryptoKey.Length]);
			return new string(result);
		}
	}
}
