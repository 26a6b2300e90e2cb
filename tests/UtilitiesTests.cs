/*
 * Exercises the Utilities configuration, conversion and XML helpers against a temporary config
 * file that xUnit recreates for each test through the constructor and deletes in Dispose. The
 * ConfigFile tests read keys, values and attributes with defaults, then save changes and reopen
 * the file to see what persisted. The ConvertValue and XmlTools tests check conversions, fallback
 * defaults and round trips, and compare results with the Utilitys copies of some of the same
 * helpers.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Utilities;
using Xunit;

/// <summary>
/// 設定ファイルを読む Utilities のクラス
/// </summary>
public class UtilitiesTests : IDisposable
{
	/// <summary>
	/// A new GUID per instance gives each test its own file, since xUnit builds a new class
	/// instance for every test.
	/// </summary>
	private readonly string _fileName = Path.Combine( Path.GetTempPath(), "UtilitiesTests" + Guid.NewGuid().ToString( "N" ) + ".config" );

	public UtilitiesTests()
	{
		// Product1 holds AppInfo with three attributes plus inner text, and a Count element of 12;
		// no Length attribute and no Product2 key exist, so those lookups fall back to defaults.
		File.WriteAllText( this._fileName, "<configuration><Product1><AppInfo LabelName=\"Tool\" AppNumber=\"7\" Enabled=\"True\">text</AppInfo><Count>12</Count></Product1></configuration>" );
	}

	public void Dispose()
	{
		File.Delete( this._fileName );
	}

	[ Fact ]
	public void ConfigFile_ReadsValuesAndAttributesWithTheirDefaults()
	{
		using ( ConfigFile config = new ConfigFile( this._fileName ) )
		{
			Assert.True( config.ContainKey( "Product1" ) );
			Assert.False( config.ContainKey( "Product2" ) );
			Assert.Equal( "Tool", config.GetAttr( "Product1", "AppInfo", "LabelName", "" ) );
			Assert.Equal( 7, config.GetAttr( "Product1", "AppInfo", "AppNumber", 0 ) );
			Assert.True( config.GetAttr( "Product1", "AppInfo", "Enabled", false ) );
			// Length is absent from AppInfo, so the supplied 6 comes back.
			Assert.Equal( 6, config.GetAttr( "Product1", "AppInfo", "Length", 6 ) );
			Assert.Equal( "none", config.GetAttr( "Product2", "AppInfo", "LabelName", "none" ) );
			Assert.Equal( 12, config.GetValue( "Product1", "Count", 0 ) );
			Assert.Equal( "default", config.GetValue( "Product1", "Missing", "default" ) );
			// 読めない文字は既定値
			Assert.Equal( 5, config.GetAttr( "Product1", "AppInfo", "LabelName", 5 ) );
		}
	}

	[ Fact ]
	public void ConfigFile_ContainAttrTestsTheAttributeNotTheText()
	{
		using ( ConfigFile config = new ConfigFile( this._fileName ) )
		{
			Assert.True( config.ContainAttr( "Product1", "AppInfo", "LabelName" ) );
			// "text" is AppInfo's inner text, not an attribute name, so only ContainValue finds
			// it.
			Assert.False( config.ContainAttr( "Product1", "AppInfo", "text" ) );
			Assert.True( config.ContainValue( "Product1", "AppInfo", "text" ) );
		}
	}

	[ Fact ]
	public void ConfigFile_SavesSetsAndDeletesOnlyWhenChanged()
	{
		using ( ConfigFile config = new ConfigFile( this._fileName ) )
		{
			// With the file gone and nothing changed, Save must not recreate it, which shows Save
			// writes only after a change.
			File.Delete( this._fileName );
			config.Save();
			Assert.False( File.Exists( this._fileName ) );

			config.SetValue( "Product2", "Count", 3 );
			config.SetAttr( "Product2", "AppInfo", "Enabled", true );
			config.DeleteValue( "Product1", "Count" );
			// Deleting a key that does not exist is expected to pass without an exception.
			config.DeleteKey( "Missing" );
			config.Save();
		}
		// Reopening the file checks what Save actually wrote, not the in-memory state.
		using ( ConfigFile config = new ConfigFile( this._fileName ) )
		{
			Assert.Equal( 3, config.GetValue( "Product2", "Count", 0 ) );
			Assert.True( config.GetAttr( "Product2", "AppInfo", "Enabled", false ) );
			Assert.False( config.ContainValueName( "Product1", "Count" ) );
			Assert.Equal( "Tool", config.GetAttr( "Product1", "AppInfo", "LabelName", "" ) );
			// This delete is never saved, so only the open instance's view is checked.
			config.DeleteKey( "Product1" );
			Assert.False( config.ContainKey( "Product1" ) );
		}
	}

	[ Fact ]
	public void ConvertValue_ConvertsTextAndGivesTheDefaultForBadText()
	{
		Assert.Equal( 42, ConvertValue.ToInt( "42" ) );
		Assert.Equal( 0, ConvertValue.ToInt( "abc" ) );
		// 300 is outside the byte range 0 to 255, so the default 0 is expected.
		Assert.Equal( 0, ConvertValue.ToByte( "300" ) );
		// Formatting with the current culture keeps the test valid whatever the decimal separator
		// is.
		Assert.Equal( 1.5, ConvertValue.ToDouble( 1.5.ToString() ) );
		Assert.True( ConvertValue.ToBool( "true" ) );
		Assert.False( ConvertValue.ToBool( "" ) );
		Assert.Equal( DateTime.MinValue, ConvertValue.ToDate( "not a date" ) );
		Assert.Equal( Color.Empty, ConvertValue.ToColor( "abc" ) );
		// Four pieces give three values: the empty piece is skipped and "x" becomes 0.
		Assert.Equal( new[] { 1, 2, 0 }, ConvertValue.ToIntArray( "1,,2,x", "," ) );
		Assert.Equal( "1,2", ConvertValue.ToString( new[] { 1, 2 }, "," ) );
	}

	[ Fact ]
	public void ConvertValue_HexTextAndBytesRoundTrip()
	{
		// Each byte becomes two uppercase hex digits.
		Assert.Equal( "0AFF", ConvertValue.ToHexText( new byte[] { 0x0A, 0xFF } ) );
		Assert.Equal( new byte[] { 0x0A, 0xFF }, ConvertValue.ToBytes( "0AFF" ) );
		// A one-character string holds no full byte pair, so an empty array is expected.
		Assert.Empty( ConvertValue.ToBytes( "0" ) );
		Assert.Throws<FormatException>( () => ConvertValue.ToBytes( "ZZ" ) );
	}

	[ Fact ]
	public void ConvertValue_VB6ToColorSwapsRedAndBlue()
	{
		Assert.Equal( Color.FromArgb( 255, 0, 0 ).ToArgb(), ConvertValue.VB6ToColor( "255" ).ToArgb() );
		// 16711680 is 0xFF0000; with red and blue swapped, the high byte becomes blue.
		Assert.Equal( Color.FromArgb( 0, 0, 255 ).ToArgb(), ConvertValue.VB6ToColor( "16711680" ).ToArgb() );
		Assert.Equal( Color.FromArgb( 0, 0, 0 ).ToArgb(), ConvertValue.VB6ToColor( "16777215" ).ToArgb() );
		Assert.Equal( Color.Empty, ConvertValue.VB6ToColor( "-1" ) );
	}

	[ Fact ]
	public void ConvertValue_ToHSLPacksLightnessSaturationAndHue()
	{
		// 明度 125・彩度 153（0.6）・色相 220 度（256 段階で 156）
		Assert.Equal( 125 * 65536 + 153 * 256 + 156, ConvertValue.ToHSL( Color.FromArgb( 50, 100, 200 ) ) );
		// Utilitys.ConvertValue must pack the same value as ConvertValue.
		Assert.Equal( 125 * 65536 + 153 * 256 + 156, Utilitys.ConvertValue.ToHSL( Color.FromArgb( 50, 100, 200 ) ) );
		// 最大と最小の和が 2 の色
		Assert.Equal( 1 * 65536 + 255 * 256 + 0, ConvertValue.ToHSL( Color.FromArgb( 2, 0, 0 ) ) );
		// Max 2 plus min 0 halves to lightness 1; saturation (2-0)/(2+0)=1 scales to 255, and pure
		// red has hue 0.
		Assert.Equal( 1 * 65536 + 255 * 256 + 0, Utilitys.ConvertValue.ToHSL( Color.FromArgb( 2, 0, 0 ) ) );
	}

	[ Fact ]
	public void XmlTools_AppendedElementsAndAttributesReadBack()
	{
		// The root is created by the document but not attached to it, which is enough for the
		// helpers.
		XmlElement root = XmlTools.CreateXmlDocument().CreateElement( "root" );
		DateTime date = new DateTime( 2024, 1, 2, 3, 4, 5 );
		Bitmap image = new Bitmap( 2, 2 );

		XmlTools.AppendElement( root, "Text", "abc" );
		XmlTools.AppendElement( root, "Number", 12 );
		XmlTools.AppendElement( root, "Flag", true );
		XmlTools.AppendElement( root, "Date", date );
		XmlTools.AppendElement( root, "Color", Color.Red );
		XmlTools.AppendElement( root, "Image", image );
		// An attribute named Color can sit beside a child element named Color; the two getters
		// read them separately.
		XmlTools.AppendAttribute( root, "Size", 1.5m );
		XmlTools.AppendAttribute( root, "Color", Color.Blue );

		Assert.Equal( "abc", XmlTools.GetElementValueString( root, "Text" ) );
		Assert.Equal( 12, XmlTools.GetElementValueInteger( root, "Number" ) );
		Assert.True( XmlTools.GetElementValueBoolean( root, "Flag" ) );
		Assert.Equal( date, XmlTools.GetElementValueDate( root, "Date" ) );
		Assert.Equal( Color.Red.ToArgb(), XmlTools.GetElementValueColor( root, "Color" ).ToArgb() );
		// Images are compared by size, since the pixels of the new 2x2 bitmap are not checked.
		Assert.Equal( image.Size, XmlTools.GetElementValueImage( root, "Image" ).Size );
		Assert.Equal( 1.5m, XmlTools.GetAttributeValueDecimal( root, "Size" ) );
		Assert.Equal( Color.Blue.ToArgb(), XmlTools.GetAttributeValueColor( root, "Color" ).ToArgb() );
	}

	[ Fact ]
	public void XmlTools_EmptyValuesAreNotAppendedUnlessAlways()
	{
		XmlElement root = XmlTools.CreateXmlDocument().CreateElement( "root" );

		// A zero or empty value is not appended, and null is returned instead of an element.
		Assert.Null( XmlTools.AppendElement( root, "Number", 0 ) );
		Assert.Null( XmlTools.AppendAttribute( root, "Text", "" ) );
		// Passing true forces the append even for 0.
		Assert.NotNull( XmlTools.AppendElement( root, "Zero", 0, true ) );
		Assert.Equal( "", XmlTools.AppendElement( root, "Picture", (Image)null, true ).InnerText );
		Assert.Equal( "", Utilitys.XmlTools.AppendElement( root, "Picture", (Image)null, true ).InnerText );

		Assert.Equal( 5, XmlTools.GetElementValue( root, "Number", 5 ) );
		Assert.Equal( "none", XmlTools.GetAttributeValue( root, "Text", "none" ) );
		// Zero exists with the value 0, so 0 is returned instead of the default 5.
		Assert.Equal( 0, XmlTools.GetElementValue( root, "Zero", 5 ) );
		Assert.Null( XmlTools.GetElementValueImage( root, "Image" ) );
	}

	[ Fact ]
	public void XmlTools_LoadXmlOfAMissingFileIsNull()
	{
		// A missing file yields null rather than an exception.
		Assert.Null( XmlTools.LoadXml( this._fileName + ".missing" ) );
		Assert.Equal( "configuration", XmlTools.LoadXml( this._fileName ).DocumentElement.Name );
	}
}
