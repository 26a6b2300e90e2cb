/*
 * Static conversion helpers that never keep state: the string parsers wrap TryParse so empty or
 * unparsable text yields the type's default, and the other helpers build on them. ToColor, Format
 * and ToIntArray call ToInt or ToDecimal, so they inherit that default-on-bad-input rule. ToBytes,
 * which uses Convert.ToByte, and ToHexText are the exceptions and do throw on bad input.
 */
using System;
using System.Drawing;
using System.Text;

namespace Utilities
{
	public static class ConvertValue
	{
		public static byte ToByte(string s)
		{
			// Parsing uses the current culture. A failed TryParse writes 0 into result, so "abc"
			// and "300" both return 0.
			byte result = 0;
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			byte.TryParse(s, out result);
			return result;
		}

		public static short ToShort(string s)
		{
			short result = 0;
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			short.TryParse(s, out result);
			return result;
		}

		public static int ToInt(string s)
		{
			int result = 0;
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			int.TryParse(s, out result);
			return result;
		}

		public static uint ToUInt(string s)
		{
			uint result = 0;
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			uint.TryParse(s, out result);
			return result;
		}

		public static decimal ToDecimal(string s)
		{
			decimal result = 0;
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			decimal.TryParse(s, out result);
			return result;
		}

		public static float ToFloat(string s)
		{
			float result = 0;
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			float.TryParse(s, out result);
			return result;
		}

		public static double ToDouble(string s)
		{
			double result = 0;
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			double.TryParse(s, out result);
			return result;
		}

		public static bool ToBool(string s)
		{
			bool result = false;
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			bool.TryParse(s, out result);
			return result;
		}

		public static DateTime ToDate(string s)
		{
			// On failure TryParse resets result to default(DateTime), which equals
			// DateTime.MinValue, so every bad input gives the same value.
			DateTime result = DateTime.MinValue;
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			DateTime.TryParse(s, out result);
			return result;
		}

		/// <summary>
		/// 轉成 byte[] 的 16 進位字串（大寫）
		/// </summary>
		/// <param name="values"></param>
		/// <returns></returns>
		public static string ToHexText(byte[] values)
		{
			// Each byte becomes exactly two uppercase digits, for example 10 becomes "0A", so the
			// capacity is exact.
			var result = new StringBuilder(values.Length * 2);
			for (int i = 0; i <= values.Length - 1; i++)
			{
				result.Append(values[i].ToString("X02"));
			}

			return result.ToString();
		}

		/// <summary>
		/// Hex文字串轉byte陣列
		/// </summary>
		/// <param name="hexText"></param>
		/// <returns></returns>
		public static byte[] ToBytes(string hexText)
		{
			var result = new Byte[0] { };
			if (hexText.Length <= 1)
			{
				return result;
			}

			// Each pair of characters is read as one base-16 byte, so "0AFF" gives {0x0A, 0xFF}.
			// Convert.ToByte throws on non-hex characters rather than returning 0.
			result = new Byte[hexText.Length / 2];
			int j = 0;
			for (int i = 0; i <= hexText.Length - 1; i += 2)
			{
				result[j] = Convert.ToByte(hexText.Substring(i, 2), 16);
				j += 1;
			}

			return result;
		}

		/// <summary>
		/// 轉成 Color
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static Color ToColor(string s)
		{
			Color result = Color.Empty;
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			// Non-numeric text becomes 0 and so returns Color.Empty. FromArgb(int) takes alpha
			// from the top byte, so "255" gives alpha 0 and blue 255.
			int intValue = ConvertValue.ToInt(s);
			if (intValue == 0)
			{
				return result;
			}

			result = Color.FromArgb(intValue);
			return result;
		}

		/// <summary>
		/// 轉成 Color
		/// </summary>
		/// <param name="colorInt"></param>
		/// <returns></returns>
		public static Color ToColor(int colorInt)
		{
			Color result = Color.Empty;
			// Zero maps to Color.Empty, so a transparent black cannot be produced here.
			if (colorInt == 0)
			{
				return result;
			}

			result = Color.FromArgb(colorInt);
			return result;
		}

		/// <summary>
		/// VB6的色碼轉換成Color
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static Color VB6ToColor(string s)
		{
			Color result = Color.Empty;
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			int intValue = ConvertValue.ToInt(s);
			if (intValue < 0)
			{
				return result;
			}

			// The value is read as three hex byte pairs, blue first. "255" gives "0000FF", so
			// b=0, g=0, r=0xFF, and FromArgb(r, g, b) yields pure red.
			string hexText = intValue.ToString("X06");
			// Exactly 0xFFFFFF is turned into black before it is split.
			if (hexText == "FFFFFF")
			{
				hexText = "000000";
			}
			int b = Convert.ToInt32(hexText.Substring(0, 2), 16);
			int g = Convert.ToInt32(hexText.Substring(2, 2), 16);
			int r = Convert.ToInt32(hexText.Substring(4, 2), 16);
			result = Color.FromArgb(r, g, b);
			return result;
		}

		/// <summary>
		/// 轉成指定格式
		/// </summary>
		/// <param name="s"></param>
		/// <param name="formatStr"></param>
		/// <returns></returns>
		public static string Format(string s, string formatStr)
		{
			string result = "";
			if (string.IsNullOrEmpty(s))
			{
				return result;
			}

			// Non-numeric text parses as 0, so it still returns a formatted zero, for example
			// "0.00" with "N2", instead of an empty string.
			decimal d = ConvertValue.ToDecimal(s);
			result = d.ToString(formatStr);
			return result;
		}

		/// <summary>
		/// 陣列資料轉成字串，以 separator 串接
		/// </summary>
		/// <param name="values"></param>
		/// <param name="separator"></param>
		/// <returns></returns>
		public static string ToString(Array values, string separator)
		{
			string result = "";
			for (int i = 0; i <= values.Length - 1; i++)
			{
				// Each item is prefixed with the separator, and the leading one is cut off
				// afterwards. {1, 2} with "," builds ",1,2" and returns "1,2". An empty array
				// returns "".
				result = result + separator + values.GetValue(i).ToString();
			}

			if (result.Length != 0)
			{
				result = result.Substring(separator.Length);
			}

			return result;
		}

		/// <summary>
		/// 指定字串分隔，轉成整數陣列
		/// </summary>
		/// <param name="text"></param>
		/// <param name="separator"></param>
		/// <returns></returns>
		public static int[] ToIntArray(string text, string separator)
		{
			int[] result = new int[0] { };
			// Empty entries are dropped, so "1,,2" gives {1, 2}. An entry that is not a number
			// still takes a slot as 0, so "1,x" gives {1, 0}.
			var ss = text.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
			if (ss.Length == 0)
			{
				return result;
			}

			result = new int[ss.Length];
			int i = 0;
			foreach (string s in ss)
			{
				result[i] = ConvertValue.ToInt(s);
				i += 1;
			}

			return result;
		}

		/// <summary>
		/// RGB TO HSL，預設為360度
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		public static int ToHSL(Color color)
		{
			int r = color.R;
			int g = color.G;
			int b = color.B;
			int maxValue = Math.Max(r, g);
			maxValue = Math.Max(maxValue, b);
			int minValue = Math.Min(r, g);
			minValue = Math.Min(minValue, b);
			// Integer arithmetic on the 0–255 channels. For a grey where r = g = b = 128, delta is
			// 0, so s and h stay 0 and l is 128.
			int l = (maxValue + minValue) / 2;
			int delta = maxValue - minValue;
			int s = 0;
			int h = 0;
			if (delta != 0)
			{
				if (maxValue + minValue <= 255)
				{
					s = delta * 255 / (maxValue + minValue);
				}
				else
				{
					s = delta * 255 / (510 - (maxValue + minValue));
				}
				if (r == maxValue)
				{
					h = 60 * (g - b) / delta;
				}
				else
				{
					if (g == maxValue)
					{
						h = 120 + 60 * (b - r) / delta;
					}
					else
					{
						if (b == maxValue)
						{
							h = 240 + 60 * (r - g) / delta;
						}
					}
				}
				if (h < 0)
				{
					h += 360;
				}
				h = h * 256 / 360;
			}
			h &= 255;
			s &= 255;
			// l, s and h are packed into the high, middle and low bytes. The grey example returns
			// 128 * 65536 = 8388608.
			return (l & 255) * 65536 + s * 256 + h;
		}
	}
}
