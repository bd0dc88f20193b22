using System;
using System.Globalization;

namespace Toolkit
{
	public class NumEx
	{
		static Random rnd = new Random();

		/// <summary>
		/// A whole number from min up to but not including max.
		/// </summary>
		public static int NextInt(int min, int max)
		{
			lock (rnd) {
				return max <= min ? min : rnd.Next(min, max);
			}
		}

		public static int NextInt(int max)
		{
			return NextInt(0, max);
		}

		public static bool NextBool()
		{
			return NextBool(0.5);
		}

		/// <summary>
		/// True with probability p.
		/// </summary>
		public static bool NextBool(double p)
		{
			lock (rnd) {
				return rnd.NextDouble() < p;
			}
		}

		/// <summary>
		/// Text that is not a whole number gives 0.
		/// </summary>
		public static int stringToInt(string s)
		{
			int v;
			return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		public static double stringToDouble(string s)
		{
			double v;
			return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		/// <summary>
		/// v padded with leading zeros to len digits.
		/// </summary>
		public static string nStrForLen(int v, int len)
		{
			return v.ToString().PadLeft(len, '0');
		}

		public static string nStr(int v)
		{
			return v.ToString();
		}
	}
}
