/*
 * Tests drive CustomInstaller's Install and Uninstall against a real installation folder.
 * SetUpInstallFolder copies the built DLLs and LicenseSetting.exe into a new temporary folder and
 * writes a one-product config there. It registers that product's licence under a key unique to
 * this instance and points the Setup key's InstallFolder value at the folder. UninstallAnswering
 * starts a bash/xdotool script that waits for the uninstall question window and presses a key
 * while Uninstall blocks. The removal happens in another process, so LicenceKeyExists looks at
 * Mono's registry folder on disk. The constructor and Dispose clear the test keys and the Setup
 * key, and Dispose also restores any earlier InstallFolder.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using Belnedex.Dsp.CustomInstaller;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// インストーラークラス（セットアップツールが Install・Uninstall を呼ぶ）
/// </summary>
public class CustomInstallerTests : IDisposable
{
	private const string SetupKeyPath = @"SOFTWARE\Belnedex System Planning\Dsp\3.32\Setup";
	/// <summary>
	/// Used both as the ProductName in the config written by SetUpInstallFolder and as the exact
	/// window name, anchored with ^ and $, that xdotool waits for; the two uses must stay the same
	/// string.
	/// </summary>
	private const string Caption = "UninstallTest";

	/// <summary>
	/// Field initializers run before the constructor body deletes the Setup key, so a machine's
	/// existing InstallFolder is captured here for Dispose to put back; null means there was none.
	/// </summary>
	private readonly object _savedInstallFolder = Registry.GetValue( @"HKEY_LOCAL_MACHINE\" + SetupKeyPath, "InstallFolder", null );
	/// <summary>
	/// The "N" format gives 32 hex digits without hyphens, so each test instance gets its own
	/// folder and the File.Copy calls, which do not overwrite, never meet leftovers.
	/// </summary>
	private readonly string _installFolder = Path.Combine( Path.GetTempPath(), "CustomInstallerTests" + Guid.NewGuid().ToString( "N" ) );
	/// <summary>LicenseSetting /u が別プロセスで消すキー（このプロセスのレジストリの控えが古くなるので、テストごとに別にする）</summary>
	private readonly string _keyRoot = TestHelper.TestKeyRoot + @"\Uninstall" + Guid.NewGuid().ToString( "N" );

	public CustomInstallerTests()
	{
		TestHelper.DeleteTestKeys();
		// Passing false means an absent key is not an error, so a clean machine passes too.
		Registry.LocalMachine.DeleteSubKeyTree( SetupKeyPath, false );
	}

	public void Dispose()
	{
		TestHelper.DeleteTestKeys();
		Registry.LocalMachine.DeleteSubKeyTree( SetupKeyPath, false );
		if ( this._savedInstallFolder != null )
		{
			Registry.SetValue( @"HKEY_LOCAL_MACHINE\" + SetupKeyPath, "InstallFolder", this._savedInstallFolder );
		}
		if ( Directory.Exists( this._installFolder ) )
		{
			Directory.Delete( this._installFolder, true );
		}
	}

	/// <summary>セットアップと同じく、LicenseSetting.exe を置いたフォルダを InstallFolder に書く</summary>
	private void SetUpInstallFolder()
	{
		// The build output is located through the assembly holding MainForm, and
		// LicenseSetting.exe is copied from that same folder.
		string buildFolder = Path.GetDirectoryName( typeof( MainForm ).Assembly.Location );
		Directory.CreateDirectory( this._installFolder );
		foreach ( string file in Directory.GetFiles( buildFolder, "*.dll" ) )
		{
			File.Copy( file, Path.Combine( this._installFolder, Path.GetFileName( file ) ) );
		}
		File.Copy( Path.Combine( buildFolder, "LicenseSetting.exe" ), Path.Combine( this._installFolder, "LicenseSetting.exe" ) );
		// The config sits next to the copied exe as LicenseSetting.config, with licence type USB
		// and one product whose key lives under this instance's _keyRoot.
		TestHelper.WriteConfig( Path.Combine( this._installFolder, "LicenseSetting.config" ), Caption, "USB", 1, this._keyRoot );
		// The licence must already exist before Uninstall runs, so the tests can see whether the
		// separate process removed it.
		TestHelper.Register( TestHelper.ProductKeyName( 1, this._keyRoot ) );
		Registry.SetValue( @"HKEY_LOCAL_MACHINE\" + SetupKeyPath, "InstallFolder", this._installFolder );
	}

	/// <summary>Mono のレジストリは別プロセスの削除を読み直さないので、キーのフォルダ（~/.mono/registry）を見る</summary>
	private bool LicenceKeyExists()
	{
		// ProductKeyName returns a name with the hive prefix, for example
		// "HKEY_CURRENT_USER\Software\LicenseSettingTests\UninstallAB12\Product1", which becomes
		// the folder path
		// ".mono/registry/CurrentUser/software/licensesettingtests/uninstallab12/product1" after
		// trimming, slash swapping and lower-casing.
		string subKeyName = TestHelper.ProductKeyName( 1, this._keyRoot ).Substring( @"HKEY_CURRENT_USER\".Length );
		return Directory.Exists( Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Personal ), ".mono/registry/CurrentUser", subKeyName.Replace( '\\', '/' ).ToLower() ) );
	}

	/// <summary>LicenseSetting /u の質問に xdotool のキーで答えながら Uninstall を実行する</summary>
	private static void UninstallAnswering( string keys )
	{
		// search --sync blocks until a window with exactly this name appears, head -1 keeps the
		// first id, and the one-second sleep comes before focusing and sending the keys.
		string script = "w=$(xdotool search --sync --name '^" + Caption + "$' | head -1); sleep 1; xdotool windowfocus --sync $w key " + keys;
		// The script starts before Uninstall so that it is already waiting when the question
		// window opens.
		using ( Process answer = Process.Start( new ProcessStartInfo( "bash", "-c \"" + script + "\"" ) { UseShellExecute = false } ) )
		{
			try
			{
				new CustomInstaller().Uninstall( new Hashtable() );
			}
			finally
			{
				// If Uninstall throws or returns before the window appears, the script is still
				// waiting in search --sync and would linger.
				if ( !answer.HasExited )
				{
					answer.Kill();
				}
			}
		}
	}

	[ Fact ]
	public void Uninstall_CancelledQuestionStopsTheUninstall()
	{
		SetUpInstallFolder();

		// Escape cancels the question, so Uninstall must throw InstallException and leave the
		// licence in place.
		Assert.Throws<InstallException>( () => UninstallAnswering( "Escape" ) );

		Assert.True( LicenceKeyExists() );
	}

	[ Fact ]
	public void Uninstall_YesDeletesTheLicenceAndGoesOn()
	{
		SetUpInstallFolder();

		UninstallAnswering( "Return" );

		Assert.False( LicenceKeyExists() );
	}

	[ Fact ]
	public void InstallAndUninstall_WithoutTheSetupKeyGoOn()
	{
		// InstallFolder が無い時は "" から相対パスを作るので、LicenseSetting.exe の無いフォルダで実行する
		string currentDirectory = Environment.CurrentDirectory;
		Directory.CreateDirectory( this._installFolder );
		Environment.CurrentDirectory = this._installFolder;
		try
		{
			// There are no assertions: the test passes as long as neither call throws.
			new CustomInstaller().Install( new Hashtable() );
			new CustomInstaller().Uninstall( new Hashtable() );
		}
		finally
		{
			Environment.CurrentDirectory = currentDirectory;
		}
	}
}
