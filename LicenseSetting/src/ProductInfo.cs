/*
 * Reads one product's settings from the config file section named by configTagName and builds
 * typed registry accessors for the license and proxy values. All of these accessors point at the
 * single registry key named by the LicenseReg entry. Each accessor reads its stored value when it
 * is constructed, so the properties start out holding what is in the registry now. Callers change
 * the Value of the exposed accessors, or reset them with ClearValues, and then call
 * WriteRegistrys. WriteRegistrys first removes the license entry and then writes the values back.
 */
using System;
using Microsoft.Win32;
using Utilities;

/// <summary>
/// The config-derived fields are fixed once the constructor returns, since their properties are
/// read-only. The registry accessors are shared objects whose Value callers may change. A malformed
/// AppVersion attribute makes the Version constructor throw, so no instance is created.
/// </summary>
public class ProductInfo
{
	/// <summary>ライセンスタイプ</summary>
	private ConfigEntry.LicenseTypes _installLicenseType = ConfigEntry.LicenseTypes.None;

	/// <summary>
	/// Used as the default for OnlineLicenseServerDir only when the LicenseServer section has no
	/// Dir attribute.
	/// </summary>
	private string DefaultLicenseServerDir = @"https://www.license-server.example/activation/type3/";

	// その他
	private string _labelName = "";
	/// <summary>製品コード先行 4文字</summary>
	private string _productKeyFirstComp = "";
	/// <summary>製品のシリアル番号先行部</summary>
	private string _productSerialNumFirstComp = "";
	/// <summary>
	/// Holds the LicenseServer/Dir attribute from config, or DefaultLicenseServerDir when that
	/// attribute is absent.
	/// </summary>
	private string _onlineLicenseServerDir = "";

	// ---------------------------------------------------
	// Configファイル（Appinfo）
	// ---------------------------------------------------
	/// <summary>製品のシリアル番号長</summary>
	private int _productSerialNumLength = 0;
	/// <summary>アプリケーション固有識別番号</summary>
	private int _appNumber = 0;
	/// <summary>システムアプリケーションバージョン</summary>
	private Version _appVersion;

	// ---------------------------------------------------
	// レジストリ（ILicense ： ライセンス）
	// ---------------------------------------------------
	/// <summary>ライセンスレジストリ</summary>
	private StringRegistryIO _licenseReg;
	/// <summary>ライセンスタイプレジストリ</summary>
	private StringRegistryIO _licenseTypeReg;
	/// <summary>ユーザー名レジストリ</summary>
	private StringRegistryIO _userNameReg;
	/// <summary>会社名レジストリ</summary>
	private StringRegistryIO _companyNameReg;
	/// <summary>製品キーレジストリ</summary>
	private StringRegistryIO _productKeyReg;

	// ---------------------------------------------------
	// レジストリ（ILicense ： ライセンス取得方法）
	// ---------------------------------------------------
	/// <summary>インストールコードレジストリ</summary>
	private StringRegistryIO _installCodeReg;
	/// <summary>プロキシ使用レジストリ</summary>
	private IntRegistryIO _proxyUseReg;
	/// <summary>プロキシ情報取得方法レジストリ</summary>
	private IntRegistryIO _proxyFromSystemPropertyReg;
	/// <summary>プロキシアドレスレジストリ</summary>
	private StringRegistryIO _proxyAddressReg;
	/// <summary>プロキシユーザーレジストリ</summary>
	private StringRegistryIO _proxyUserIDReg;
	/// <summary>プロキシパスワードレジストリ</summary>
	private StringRegistryIO _proxyUserPassWordReg;

	/// <summary>Config ファイル情報読み込み</summary>
	public ProductInfo( ConfigFile configFile, string configTagName, ConfigEntry.LicenseTypes installLicenseType )
	{
		// 導入ライセンスタイプ
		this._installLicenseType = installLicenseType;
		// ---------------------------------------------------
		// Configファイル（Appinfo）
		// ---------------------------------------------------
		// プロダクトネーム
		this._labelName = configFile.GetAttr( configTagName, "AppInfo", "LabelName", "" );
		// システムアプリケーション番号
		this._appNumber = ConvertValue.ToInt( configFile.GetAttr( configTagName, "AppInfo", "AppNumber", "" ) );
		// システムアプリケーションバージョン
		this._appVersion = new Version( configFile.GetAttr( configTagName, "AppInfo", "AppVersion", "0.0" ) );
		// 製品コード先行 5 or 4文字
		this._productKeyFirstComp = configFile.GetAttr( configTagName, "AppInfo", "ProductKeyFirstComp", "" );
		// シリアル番号先行部
		this._productSerialNumFirstComp = configFile.GetAttr( configTagName, "AppInfo", "ProductSerialNumFirstComp", "" );
		// 製品シリアル番号長
		this._productSerialNumLength = configFile.GetAttr( configTagName, "AppInfo", "ProductSerialNumLength", 6 );
		// オンラインライセンスサーバーの場所
		this._onlineLicenseServerDir = configFile.GetAttr( configTagName, "LicenseServer", "Dir", DefaultLicenseServerDir );

		// ---------------------------------------------------
		// レジストリ（ライセンス）
		// ---------------------------------------------------
		this._licenseReg = new StringRegistryIO( configFile.GetAttr( configTagName, "LicenseReg", "KeyName", "" ), configFile.GetAttr( configTagName, "LicenseReg", "ValueName", "" ), configFile.GetAttr( configTagName, "LicenseReg", "Value", null ) );
		// Every accessor from here on reuses the license key name, so each one is a separate value
		// under that one key. The license accessor itself takes its Value from the
		// LicenseReg/Value config attribute when present. When that attribute is null, the
		// StringRegistryIO constructor keeps whatever it just read from the registry.
		this._licenseTypeReg = new StringRegistryIO( this._licenseReg.KeyName, "LicenseType" );
		// Each string accessor reads "" when its value is missing. Writing it back unchanged would
		// therefore store an empty string.
		this._userNameReg = new StringRegistryIO( this._licenseReg.KeyName, "UserName" );
		this._companyNameReg = new StringRegistryIO( this._licenseReg.KeyName, "CompanyName" );
		this._productKeyReg = new StringRegistryIO( this._licenseReg.KeyName, "ProductKey" );
		// ---------------------------------------------------
		// レジストリ（ライセンス取得方法）
		// ---------------------------------------------------
		this._installCodeReg = new StringRegistryIO( this._licenseReg.KeyName, "InstallCode" );
		// The proxy flags are integers that read 0 when absent. ClearValues resets them to 0
		// instead of null, and IntRegistryIO.Write has no null check, so they are written whenever
		// the Online branch runs.
		this._proxyUseReg = new IntRegistryIO( this._licenseReg.KeyName, "ProxyUse" );
		this._proxyFromSystemPropertyReg = new IntRegistryIO( this._licenseReg.KeyName, "ProxyFromSystemProperty" );
		// These are skipped by StringRegistryIO.Write only while their Value is null, as it is
		// after ClearValues. In that case the registry keeps whatever the earlier Remove left
		// there.
		this._proxyAddressReg = new StringRegistryIO( this._licenseReg.KeyName, "ProxyAddress" );
		this._proxyUserIDReg = new StringRegistryIO( this._licenseReg.KeyName, "ProxyUserID" );
		this._proxyUserPassWordReg = new StringRegistryIO( this._licenseReg.KeyName, "ProxyUserPassWord" );
	}

	/// <summary>登録/解除レジストリ値のクリア</summary>
	public void ClearValues()
	{
		// ライセンスタイプ
		this._licenseTypeReg.Value = null;
		// ユーザー名
		this._userNameReg.Value = null;
		// 所属名
		this._companyNameReg.Value = null;
		// 製品キー
		this._productKeyReg.Value = null;
		// 購入番号
		this._installCodeReg.Value = null;
		// プロキシ使用
		this._proxyUseReg.Value = 0;
		// プロキシ情報取得方法
		this._proxyFromSystemPropertyReg.Value = 0;
		// プロキシアドレス
		this._proxyAddressReg.Value = null;
		// プロキシユーザーID
		this._proxyUserIDReg.Value = null;
		// プロキシパスワード
		this._proxyUserPassWordReg.Value = null;
	}

	/// <summary>登録/解除レジストリ書き込み</summary>
	public void WriteRegistrys()
	{
		// ライセンス作成
		this._licenseReg.Remove();

		// ライセンスタイプ
		this._licenseTypeReg.Write();
		// ユーザー名
		this._userNameReg.Write();
		// 所属名
		this._companyNameReg.Write();
		// 製品キー
		this._productKeyReg.Write();

		// Before this point, Remove on the license accessor deletes the whole license key tree
		// when its value name is empty, or just that one value otherwise. For a non-Online
		// install, the install code and proxy values are never written. After a tree delete they
		// are therefore absent from the registry.
		if ( this._installLicenseType == ConfigEntry.LicenseTypes.Online )
		{
			// 購入番号（インストールコード）
			this._installCodeReg.Write();
			// プロキシ使用
			this._proxyUseReg.Write();
			// プロキシ情報取得方法
			this._proxyFromSystemPropertyReg.Write();
			// プロキシアドレス
			this._proxyAddressReg.Write();
			// プロキシユーザーID
			this._proxyUserIDReg.Write();
			// プロキシパスワード
			this._proxyUserPassWordReg.Write();
		}
	}

	/// <summary>アプリケーションのラベル（タイトル）</summary>
	public string LabelName { get { return this._labelName; } }
	/// <summary> システムアプリケーション番号 </summary>
	public int AppNumber { get { return this._appNumber; } }
	/// <summary> システムアプリケーションバージョン </summary>
	public Version AppVersion { get { return this._appVersion; } }
	/// <summary>旧 製品コード先行 4文字</summary>
	public string ProductKeyFirstComp { get { return this._productKeyFirstComp; } }
	/// <summary>製品のシリアル番号先行部</summary>
	public string ProductSerialNumFirstComp { get { return this._productSerialNumFirstComp; } }
	/// <summary>製品のシリアル番号長</summary>
	public int ProductSerialNumLength { get { return this._productSerialNumLength; } }
	/// <summary>オンラインライセンスサーバーの場所</summary>
	public string OnlineLicenseServerDir { get { return this._onlineLicenseServerDir; } }

	/// <summary>ライセンスタイプレジストリ</summary>
	public StringRegistryIO LicenseTypeReg { get { return this._licenseTypeReg; } }
	/// <summary>ユーザー名レジストリ</summary>
	public StringRegistryIO UserNameReg { get { return this._userNameReg; } }
	/// <summary>会社名レジストリ</summary>
	public StringRegistryIO CompanyNameReg { get { return this._companyNameReg; } }
	/// <summary>製品キーレジストリ</summary>
	public StringRegistryIO ProductKeyReg { get { return this._productKeyReg; } }
	/// <summary>インストールコードレジストリ</summary>
	public StringRegistryIO InstallCodeReg { get { return this._installCodeReg; } }
	/// <summary>プロキシ使用レジストリ</summary>
	public IntRegistryIO ProxyUseReg { get { return this._proxyUseReg; } }
	/// <summary>プロキシ情報取得方法レジストリ</summary>
	public IntRegistryIO ProxyFromSystemPropertyReg { get { return this._proxyFromSystemPropertyReg; } }
	/// <summary>プロキシアドレスレジストリ</summary>
	public StringRegistryIO ProxyAddressReg { get { return this._proxyAddressReg; } }
	/// <summary>プロキシユーザーレジストリ</summary>
	public StringRegistryIO ProxyUserIDReg { get { return this._proxyUserIDReg; } }
	/// <summary>プロキシパスワードレジストリ</summary>
	public StringRegistryIO ProxyUserPassWordReg { get { return this._proxyUserPassWordReg; } }
}
