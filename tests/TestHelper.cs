/*
 * Provides shared test helpers. Every test key lives under HKCU\Software\LicenseSettingTests and
 * is named by ProductKeyName. WriteConfig builds a LicenseSetting config, and LoadConfig puts one
 * next to the running exe just long enough for ConfigEntry.Load. Register and ReadValue set up and
 * inspect product keys. BoxAnswerer answers any non-MainForm window from a queue on a timer. Tests
 * run one at a time because they share forms, the config file and the registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// フォーム、メッセージボックス、実行ファイル横の設定ファイルとレジストリを共有するため、順に実行する
[ assembly: CollectionBehavior( DisableTestParallelization = true ) ]

/// <summary>
/// テスト共通処理
/// </summary>
internal static class TestHelper
{
	/// <summary>テスト用のレジストリキー（テスト後に削除する）</summary>
	public const string TestKeyRoot = @"HKEY_CURRENT_USER\Software\LicenseSettingTests";

	/// <summary>閉じたポートを指すライセンスサーバー</summary>
	public const string ClosedServerDir = "http://127.0.0.1:1/";

	/// <summary>製品のレジストリキー</summary>
	public static string ProductKeyName( int productNumber, string keyRoot = TestKeyRoot )
	{
		// For example, ProductKeyName(2) gives
		// "HKEY_CURRENT_USER\Software\LicenseSettingTests\Product2".
		return keyRoot + @"\Product" + productNumber;
	}

	/// <summary>LicenseSetting の設定ファイルを書く（製品キーは TEST- と 9 で始まる6文字）</summary>
	public static void WriteConfig( string fileName, string productName, string licenseType, int productCount, string keyRoot = TestKeyRoot )
	{
		StringBuilder xml = new StringBuilder( "<configuration><ProductInfo>" );
		xml.AppendFormat( "<ProductName Value=\"{0}\" /><LicenseType Value=\"{1}\" /></ProductInfo>", productName, licenseType );
		// Product i gets the element Product{i} with LabelName "Product{i}" and AppNumber i, the
		// same closed server, and its own key; a count of 0 writes no products.
		for ( int i = 1; i <= productCount; i++ )
		{
			xml.AppendFormat( "<Product{0}><AppInfo LabelName=\"Product{0}\" AppNumber=\"{0}\" AppVersion=\"3.32\" ProductKeyFirstComp=\"TEST-\" ProductSerialNumFirstComp=\"9\" ProductSerialNumLength=\"6\" />", i );
			// The key name comes from keyRoot, so callers can move products outside TestKeyRoot's
			// direct children.
			xml.AppendFormat( "<LicenseServer Dir=\"{0}\" /><LicenseReg KeyName=\"{1}\" ValueName=\"\" /></Product{2}>", ClosedServerDir, ProductKeyName( i, keyRoot ), i );
		}
		xml.Append( "</configuration>" );
		File.WriteAllText( fileName, xml.ToString() );
	}

	/// <summary>実行中の exe の横に設定ファイルを置き、Program と同じく ConfigEntry.Load で読む</summary>
	public static ConfigEntry LoadConfig( string licenseType, int productCount = 1 )
	{
		// A test host named "xyz.exe" gets "xyz.config" in its startup folder; the finally block
		// deletes it even when Load fails and the assertion throws.
		string fileName = Path.Combine( Application.StartupPath, Path.GetFileNameWithoutExtension( Application.ExecutablePath ) + ".config" );
		WriteConfig( fileName, "LicenseSettingTest", licenseType, productCount );
		try
		{
			ConfigEntry config = new ConfigEntry();
			Assert.True( config.Load() );
			return config;
		}
		finally
		{
			File.Delete( fileName );
		}
	}

	/// <summary>製品のライセンスが登録済みの状態にする（別プロセスからも読めるようにファイルへ書き出す）</summary>
	public static void Register( string productKeyName )
	{
		// Only names starting with HKEY_CURRENT_USER\ work here; CreateSubKey also creates any
		// missing parent keys.
		using ( RegistryKey key = Registry.CurrentUser.CreateSubKey( productKeyName.Substring( @"HKEY_CURRENT_USER\".Length ) ) )
		{
			key.SetValue( "UserName", "Registered User" );
			key.SetValue( "ProductKey", "TEST-900001" );
			// Flushing writes the key out so a separate process can read it.
			key.Flush();
		}
	}

	/// <summary>レジストリ値（無い時はnull）</summary>
	public static object ReadValue( int productNumber, string valueName )
	{
		// Registry.GetValue returns null when the key is missing and returns the given default,
		// here also null, when only the value is missing.
		return Registry.GetValue( ProductKeyName( productNumber ), valueName, null );
	}

	public static void DeleteTestKeys()
	{
		// Removing the root also removes the per-instance keys used by CustomInstallerTests, since
		// they live beneath it.
		Registry.CurrentUser.DeleteSubKeyTree( @"Software\LicenseSettingTests", false );
	}
}

/// <summary>
/// 表示されたメッセージボックスに順に答える（MainForm 以外のフォームがメッセージボックス）
/// </summary>
internal sealed class BoxAnswerer : IDisposable
{
	private readonly Queue<DialogResult> _answers;
	private readonly HashSet<Form> _answered = new HashSet<Form>();
	/// <summary>
	/// This Windows Forms timer ticks on the UI thread's message loop, which keeps running while a
	/// modal box is open.
	/// </summary>
	private readonly Timer _timer = new Timer { Interval = 100 };

	public BoxAnswerer( params DialogResult[] answers )
	{
		this._answers = new Queue<DialogResult>( answers );
		this._timer.Tick += ( sender, e ) =>
		{
			// The forms are copied to a list first, since answering a box can close it and change
			// OpenForms during the loop.
			foreach ( Form box in Application.OpenForms.Cast<Form>().ToList() )
			{
				// Add returns false for a box already answered, so each box takes one answer; once
				// the queue is empty, later boxes are left open.
				if ( !( box is MainForm ) && this._answers.Count != 0 && this._answered.Add( box ) )
				{
					box.DialogResult = this._answers.Dequeue();
				}
			}
		};
		this._timer.Start();
	}

	/// <summary>答えたメッセージボックスの数</summary>
	public int Answered { get { return this._answered.Count; } }

	/// <summary>
	/// Stopping the timer drops any answers still queued.
	/// </summary>
	public void Dispose()
	{
		this._timer.Dispose();
	}
}
