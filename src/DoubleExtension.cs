using System;
using System.Globalization;

public static class DoubleExtension {
	static readonly string[] units = { "", "K", "M", "B", "T" };

	/// <summary>
	/// A short form of value with about digits significant digits and a unit of thousands, e.g.
	/// (500, 3) gives "500", (1500, 3) "1.5K", (1234567, 3) "1.23M".
	/// </summary>
	public static string SizedString(double value, int digits) {
		int unit = 0;
		while (Math.Abs(value) >= 999.5 && unit < units.Length - 1) {
			value /= 1000;
			unit++;
		}
		int decimals = Math.Max(0, digits - 1 - (int)Math.Floor(Math.Log10(Math.Max(Math.Abs(value), 1))));
		return value.ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture) + units[unit];
	}
}
