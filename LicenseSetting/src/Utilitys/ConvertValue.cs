/*
 * Turns strings into numbers, booleans, dates and colours, returning a zero or empty result
 * instead of throwing. It also converts between byte arrays and hex text, between arrays and
 * separated text, and from a colour to a packed HSL integer. The To* parsers share one pattern:
 * null or blank input returns the type's zero value, and otherwise TryParse decides, using the
 * current culture and leaving zero on failure. XmlTools uses these parsers to read element text
 * and attribute values.
 */
using System;
using System.Drawing;
using System.Text;

namespace Utilitys
{
	/// <summary>
	/// 型変換
	/// </summary>
	public static class ConvertValue
	{

		/// <summary>
		/// バイト変換
		/// </summary>
		public static byte ToByte( string s )
		{
			byte ret = 0;
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				// TryParse sets ret to 0 on failure, so out-of-range text such as "300" also gives
				// 0.
				Byte.TryParse( s, out ret );
			}
			return ret;
		}

		/// <summary>
		/// 整数(Int16)変換
		/// </summary>
		public static short ToShort( string s )
		{
			short ret = 0;
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				Int16.TryParse( s, out ret );
			}
			return ret;
		}

		/// <summary>
		/// 整数(int)変換
		/// </summary>
		public static int ToInt( string s )
		{
			Int32 ret = 0;
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				Int32.TryParse( s, out ret );
			}
			return ret;
		}

		/// <summary>
		/// 整数(UInt)変換
		/// </summary>
		public static uint ToUInt( string s )
		{
			uint ret = 0;
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				UInt32.TryParse( s, out ret );
			}
			return ret;
		}

		/// <summary>
		/// 小数変換
		/// </summary>
		public static decimal ToDecimal( string s )
		{
			decimal ret = 0;
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				Decimal.TryParse( s, out ret );
			}
			return ret;
		}

		/// <summary>
		/// 単精度浮動小数点変換
		/// </summary>
		public static float ToSingle( string s )
		{
			float ret = 0;
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				Single.TryParse( s, out ret );
			}
			return ret;
		}

		/// <summary>
		/// 倍精度浮動小数点変換
		/// </summary>
		public static double ToDouble( string s )
		{
			double ret = 0;
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				Double.TryParse( s, out ret );
			}
			return ret;
		}

		/// <summary>
		/// ブール変換
		/// </summary>
		public static bool ToBool( string s )
		{
			bool ret = false;
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				Boolean.TryParse( s, out ret );
			}
			return ret;
		}

		/// <summary>
		/// 日時変換
		/// </summary>
		public static DateTime ToDate( string s )
		{
			DateTime ret = new DateTime();
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				// Unparseable text yields DateTime's default value, which the XmlTools writers
				// also treat as no value.
				DateTime.TryParse( s, out ret );
			}
			return ret;
		}

		/// <summary>
		/// HEXテキスト
		/// </summary>
		public static string ToHexText( byte[] values )
		{
			StringBuilder sb = new StringBuilder( values.Length * 2 );
			for ( int i = 0; i <= values.Length - 1; i++ )
			{
				// Each byte becomes exactly two uppercase hex digits, so the text is twice as long
				// as the array. For example, {0x0A, 0xFF} gives "0AFF".
				sb.Append( values[ i ].ToString( "X02" ) );
			}
			return sb.ToString();
		}

		/// <summary>
		/// バイトテキスト
		/// </summary>
		public static byte[] ToBytes( string hexText )
		{
			byte[] ret = new byte[ 0 ];
			if ( hexText.Length >= 2 )
			{
				// Reads two characters per byte, so "0AFF" gives {10, 255}. Text shorter than two
				// characters gives an empty array.
				ret = new byte[ ( hexText.Length / 2 ) ];
				int j = 0;
				for ( int i = 0; i <= hexText.Length - 1; i += 2 )
				{
					ret[ j ] = Convert.ToByte( hexText.Substring( i, 2 ), 16 );
					j++;
				}
			}
			return ret;
		}

		/// <summary>
		/// 色変換
		/// </summary>
		public static Color ToColor( string s )
		{
			Color ret = Color.Empty;
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				// The text is a signed 32-bit ARGB value. 0 maps to Color.Empty, and unparseable
				// text also parses to 0, so it gives Color.Empty too.
				int intColor = ToInt( s );
				if ( intColor != 0 )
				{
					// FromArgb(int) takes alpha from the top byte, so -16777216 (0xFF000000) is
					// opaque black.
					ret = Color.FromArgb( intColor );
				}
			}
			return ret;
		}

		/// <summary>
		/// 色変換
		/// </summary>
		public static Color ToColor( int colorInt )
		{
			Color ret = Color.Empty;
			if ( colorInt != 0 )
			{
				ret = Color.FromArgb( colorInt );
			}
			return ret;
		}

		/// <summary>
		/// VB6カラーコードをRGBに変換する
		/// </summary>
		public static Color VB6ToColor( string s )
		{
			Color ret = Color.Empty;
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				int colorCode = ToInt( s );
				if ( colorCode >= 0 )
				{
					// The code is written as six hex digits in blue, green, red order. For
					// example, 255 gives "0000FF", read as B=0, G=0, R=255, which is red. Negative
					// codes return Color.Empty.
					string vb6ColorStr = colorCode.ToString( "X06" );
					// The six-digit value FFFFFF is replaced before splitting, so it comes out as
					// black rather than white.
					if ( vb6ColorStr == "FFFFFF" )
					{
						vb6ColorStr = "000000";
					}
					int B = Convert.ToInt32( vb6ColorStr.Substring( 0, 2 ), 16 );
					int G = Convert.ToInt32( vb6ColorStr.Substring( 2, 2 ), 16 );
					int R = Convert.ToInt32( vb6ColorStr.Substring( 4, 2 ), 16 );
					ret = Color.FromArgb( R, G, B );
				}
			}
			return ret;
		}

		/// <summary>
		/// 文字列変換
		/// </summary>
		public static string Format( string s, string formatStr )
		{
			string ret = "";
			if ( ( s != null ) && ( s.Trim().Length != 0 ) )
			{
				// Non-numeric text parses to 0 and is then formatted, so any non-blank input
				// produces formatted text.
				ret = ToDecimal( s ).ToString( formatStr );
			}
			return ret;
		}

		/// <summary>
		/// 文字列変換
		/// </summary>
		/// <param name="values">リスト、配列など</param>
		/// <param name="separator">区切り文字列</param>
		/// <returns>文字列</returns>
		public static string ToString( Array values, string separator )
		{
			string ret = "";
			for ( int i = 0; i <= (values.Length - 1); i++ )
			{
				// Every element is prefixed with the separator, and the leading one is cut off
				// afterwards. For example, {1, 2, 3} with "," builds ",1,2,3" and returns "1,2,3",
				// while an empty array returns "".
				ret += separator + values.GetValue( i ).ToString();
			}
			if ( ret.Length != 0 )
			{
				ret = ret.Substring( separator.Length );
			}
			return ret;
		}

		/// <summary>
		/// 配列変換
		/// </summary>
		/// <param name="text">テキスト</param>
		/// <param name="separator">区切り文字列</param>
		/// <returns>整数配列</returns>
		public static int[] ToIntArray( string text, string separator )
		{
			int[] retInts = new int[ 0 ];
			// Empty pieces are dropped, so "1,,2" gives {1, 2}. Non-numeric pieces become 0 rather
			// than being skipped.
			string[] texts = text.Split( new string[] { separator }, StringSplitOptions.RemoveEmptyEntries );
			if ( texts.Length != 0 )
			{
				retInts = new int[ texts.Length ];
				int index = 0;
				foreach ( string valueText in texts )
				{
					retInts[ index ] = ConvertValue.ToInt( valueText );
					index++;
				}
			}
			return retInts;
		}

		/// <summary>
		/// HSL変換
		/// </summary>
		public static int ToHSL( Color color )
		{
			int r = color.R;
			int g = color.G;
			int b = color.B;

			int h = 0;
			int s = 0;
			int l = 0;
			int max = 0;
			int min = 0;
			max = Math.Max( r, g );
			max = Math.Max( max, b );
			min = Math.Min( r, g );
			min = Math.Min( min, b );

			// Lightness is the midpoint of the largest and smallest channel, on a 0–255 scale.
			l = (max + min) / 2;
			s = max - min;
			if ( s != 0 )
			{
				// Saturation divides the channel spread by max+min for darker colours and by
				// 510-(max+min) for lighter ones, which keeps it within 0–255.
				if ( max + min <= 255 )
				{
					s = (max - min) * 255 / (max + min);
				}
				else
				{
					s = (max - min) * 255 / (510 - (max + min));
				}
				// Hue in degrees is taken from the dominant channel. A negative result from the
				// red branch is wrapped by adding 360.
				if ( r == max )
				{
					h = 60 * (g - b) / (max - min);
				}
				else if ( g == max )
				{
					h = 120 + 60 * (b - r) / (max - min);
				}
				else if ( b == max )
				{
					h = 240 + 60 * (r - g) / (max - min);
				}
				if ( h < 0 )
				{
					h += 360;
				}
				// Degrees are rescaled to 0–255 with integer division; for example, green at 120
				// degrees gives 120*256/360 = 85.
				h = (h * 256) / 360;
			}
			h &= 0xFF;
			s &= 0xFF;
			l &= 0xFF;
			// Packs lightness into bits 16–23, saturation into bits 8–15 and hue into bits 0–7.
			// For example, pure red (255,0,0) gives l=127, s=255 and h=0, so the result is
			// 127*65536 + 255*256 = 8388352.
			int ret = (l * (256 * 256)) + (s * 256) + h;
			return ret;
		}
	}
}
