/*
 * Shows one dialog for registering and removing the product licenses described by a ConfigEntry.
 * The constructor lists the products and selects the first one, and that selection change calls
 * ShowProduct to copy the product's stored values into the fields. Registering checks the fields
 * with CheckInput and writes them back through the ProductInfo. Removing goes through
 * TryServerUnregist, which asks the user, asks the license server first when the type is Online,
 * clears the stored values and records an exit code that ReturnExitCode exposes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Belnedex.LicenseSetting.Properties;

/// <summary>
/// ライセンス登録画面
/// </summary>
internal partial class MainForm : Form
{
	/// <summary>アンインストールモードでの終了コード（ライセンス情報を削除した）</summary>
	private const int ExitCode_Uninstall = 0;
	/// <summary>アンインストールモードでの終了コード（ライセンス情報を削除せずにアンインストールを続ける）</summary>
	private const int ExitCode_NotDeleteLicense_Uninstall = 1;
	/// <summary>アンインストールモードでの終了コード（アンインストールを中止する）</summary>
	private const int ExitCode_CancelUninstall = 2;
	/// <summary>ライセンスサーバーが解除を受け付けた時の応答</summary>
	private const string ServerUnregistAnswer = "OK";

	/// <summary>設定ファイル情報</summary>
	private ConfigEntry _config;
	/// <summary>起動モード</summary>
	private Program.ModeTypes _modeType;
	/// <summary>アンインストールモードでの終了コード</summary>
	private int _returnExitCode = ExitCode_Uninstall;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MainForm( ConfigEntry config, Program.ModeTypes modeType )
	{
		InitializeComponent();

		this._config = config;
		this._modeType = modeType;

		this.Text = config.ProductName;
		this.pictureBoxLicense.Image = ( config.LicenseType == ConfigEntry.LicenseTypes.USB ) ? Resources.USBKey_32x32 : Resources.Keys_32x32;
		if ( config.LicenseType != ConfigEntry.LicenseTypes.Online )
		{
			// 購入番号とプロキシはオンライン認証でのみ使う
			this.groupBoxOnline.Visible = false;
			// The buttons are anchored to the bottom, so shrinking the form by the hidden group's
			// height moves them up into the gap.
			this.Height -= this.groupBoxOnline.Height;
		}
		// インストール直後の登録モードでは解除させない
		this.buttonUnregist.Visible = ( modeType != Program.ModeTypes.Regist );

		// Items go in the same order as ProductInfos, so SelectedProduct can use the combo index
		// directly as a list index.
		foreach ( ProductInfo product in config.ProductInfos )
		{
			this.comboBoxProduct.Items.Add( product.LabelName );
		}
		// Setting the index raises SelectedIndexChanged, which fills the fields through
		// ShowProduct; with an empty product list this assignment throws.
		this.comboBoxProduct.SelectedIndex = 0;
	}

	/// <summary>アンインストールモードでの終了コード</summary>
	public int ReturnExitCode { get { return this._returnExitCode; } }

	/// <summary>選択中の製品</summary>
	private ProductInfo SelectedProduct { get { return this._config.ProductInfos[ this.comboBoxProduct.SelectedIndex ]; } }

	/// <summary>
	/// 選択中の製品のレジストリ値を表示する
	/// </summary>
	private void ShowProduct()
	{
		ProductInfo product = this.SelectedProduct;
		this.textBoxUserName.Text = product.UserNameReg.Value;
		this.textBoxCompanyName.Text = product.CompanyNameReg.Value;
		this.textBoxProductKey.Text = product.ProductKeyReg.Value;
		this.textBoxInstallCode.Text = product.InstallCodeReg.Value;
		// Any nonzero stored number counts as checked.
		this.checkBoxProxyUse.Checked = ( product.ProxyUseReg.Value != 0 );
		this.checkBoxProxyFromSystem.Checked = ( product.ProxyFromSystemPropertyReg.Value != 0 );
		this.textBoxProxyAddress.Text = product.ProxyAddressReg.Value;
		this.textBoxProxyUserID.Text = product.ProxyUserIDReg.Value;
		this.textBoxProxyUserPassWord.Text = product.ProxyUserPassWordReg.Value;
	}

	/// <summary>
	/// 入力値チェック
	/// </summary>
	/// <returns>エラーメッセージ（正しい時は空文字）</returns>
	private string CheckInput( ProductInfo product )
	{
		string productKey = this.textBoxProductKey.Text;
		string serialNum = "";
		// If the key lacks the product prefix, serialNum stays empty and the length check below
		// rejects it. With prefix AB- and key AB-123456, the serial part is 123456.
		if ( productKey.StartsWith( product.ProductKeyFirstComp, StringComparison.Ordinal ) )
		{
			serialNum = productKey.Substring( product.ProductKeyFirstComp.Length );
		}

		if ( this.textBoxUserName.Text.Length == 0 )
		{
			return "ユーザー名を入力してください。";
		}
		// The part after the prefix must have exactly ProductSerialNumLength characters and begin
		// with ProductSerialNumFirstComp.
		if ( serialNum.Length != product.ProductSerialNumLength || !serialNum.StartsWith( product.ProductSerialNumFirstComp, StringComparison.Ordinal ) )
		{
			return "製品キーが正しくありません。";
		}
		// The purchase number is required only for Online licenses, and the company name is never
		// checked.
		if ( this._config.LicenseType == ConfigEntry.LicenseTypes.Online && this.textBoxInstallCode.Text.Length == 0 )
		{
			return "購入番号を入力してください。";
		}
		return "";
	}

	/// <summary>
	/// ライセンスサーバーでライセンスを解除してから、ライセンス情報を削除する
	/// </summary>
	public void TryServerUnregist()
	{
		// Each call starts again from exit code 0.
		this._returnExitCode = ExitCode_Uninstall;

		// A product counts as registered when its stored product key is non-empty.
		List<ProductInfo> registeredProducts = this._config.ProductInfos.FindAll( product => !string.IsNullOrEmpty( product.ProductKeyReg.Value ) );
		// With nothing registered, no question is shown and the exit code stays 0.
		if ( registeredProducts.Count == 0 )
		{
			return;
		}

		// Yes removes the licenses, No keeps them and lets uninstall go on with code 1, and Cancel
		// stops uninstall with code 2.
		DialogResult result = MessageBox.Show( "ライセンス情報を削除しますか？", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );
		if ( result == DialogResult.Cancel )
		{
			this._returnExitCode = ExitCode_CancelUninstall;
			return;
		}
		if ( result == DialogResult.No )
		{
			this._returnExitCode = ExitCode_NotDeleteLicense_Uninstall;
			return;
		}

		foreach ( ProductInfo product in registeredProducts )
		{
			// A failed server release leaves that product's stored values in place, sets code 1
			// and moves on to the other products. Non-Online licenses are cleared without
			// contacting a server.
			if ( this._config.LicenseType == ConfigEntry.LicenseTypes.Online && !ServerUnregist( product ) )
			{
				MessageBox.Show( product.LabelName + " のライセンスをライセンスサーバーで解除できませんでした。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error );
				this._returnExitCode = ExitCode_NotDeleteLicense_Uninstall;
				continue;
			}
			product.ClearValues();
			product.WriteRegistrys();
		}
	}

	/// <summary>
	/// ライセンスサーバーでライセンスを解除する
	/// </summary>
	/// <returns>サーバーが解除を受け付けたらtrue</returns>
	private static bool ServerUnregist( ProductInfo product )
	{
		bool isUnregisted = false;
		try
		{
			// The path is joined by plain concatenation, so OnlineLicenseServerDir must end with a
			// separator before unregist.
			string url = product.OnlineLicenseServerDir + "unregist"
				+ "?AppNumber=" + Uri.EscapeDataString( product.AppNumber.ToString() )
				+ "&AppVersion=" + Uri.EscapeDataString( product.AppVersion.ToString() )
				+ "&ProductKey=" + Uri.EscapeDataString( product.ProductKeyReg.Value )
				+ "&InstallCode=" + Uri.EscapeDataString( product.InstallCodeReg.Value );
			WebRequest request = WebRequest.Create( url );
			request.Proxy = GetProxy( product );
			using ( WebResponse response = request.GetResponse() )
			using ( StreamReader reader = new StreamReader( response.GetResponseStream() ) )
			{
				// Only a body that reads OK after trimming counts as success. Any other body,
				// network error or exception leaves false.
				isUnregisted = ( reader.ReadToEnd().Trim() == ServerUnregistAnswer );
			}
		}
		catch
		{
		}
		return isUnregisted;
	}

	/// <summary>
	/// 製品のプロキシ設定からプロキシを作る
	/// </summary>
	/// <returns>プロキシを使わない時はnull</returns>
	private static IWebProxy GetProxy( ProductInfo product )
	{
		if ( product.ProxyUseReg.Value == 0 )
		{
			return null;
		}
		if ( product.ProxyFromSystemPropertyReg.Value != 0 )
		{
			return WebRequest.GetSystemWebProxy();
		}

		WebProxy proxy = new WebProxy( product.ProxyAddressReg.Value );
		// Credentials are attached only when a user ID is stored, and the password may be empty.
		if ( product.ProxyUserIDReg.Value.Length != 0 )
		{
			proxy.Credentials = new NetworkCredential( product.ProxyUserIDReg.Value, product.ProxyUserPassWordReg.Value );
		}
		return proxy;
	}

	private void comboBoxProduct_SelectedIndexChanged( object sender, EventArgs e )
	{
		this.ShowProduct();
	}

	private void buttonRegist_Click( object sender, EventArgs e )
	{
		ProductInfo product = this.SelectedProduct;
		string errorMessage = this.CheckInput( product );
		if ( errorMessage.Length != 0 )
		{
			MessageBox.Show( errorMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			return;
		}

		// The type is stored by its enum name, for example USB.
		product.LicenseTypeReg.Value = this._config.LicenseType.ToString();
		product.UserNameReg.Value = this.textBoxUserName.Text;
		product.CompanyNameReg.Value = this.textBoxCompanyName.Text;
		product.ProductKeyReg.Value = this.textBoxProductKey.Text;
		// For non-Online licenses, the stored purchase number and proxy values stay as they were.
		if ( this._config.LicenseType == ConfigEntry.LicenseTypes.Online )
		{
			product.InstallCodeReg.Value = this.textBoxInstallCode.Text;
			product.ProxyUseReg.Value = this.checkBoxProxyUse.Checked ? 1 : 0;
			product.ProxyFromSystemPropertyReg.Value = this.checkBoxProxyFromSystem.Checked ? 1 : 0;
			product.ProxyAddressReg.Value = this.textBoxProxyAddress.Text;
			product.ProxyUserIDReg.Value = this.textBoxProxyUserID.Text;
			product.ProxyUserPassWordReg.Value = this.textBoxProxyUserPassWord.Text;
		}
		product.WriteRegistrys();

		MessageBox.Show( product.LabelName + " のライセンスを登録しました。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
		// In the post-install registration mode, the dialog closes after the first successful
		// registration.
		if ( this._modeType == Program.ModeTypes.Regist )
		{
			this.Close();
		}
	}

	private void buttonUnregist_Click( object sender, EventArgs e )
	{
		this.TryServerUnregist();
		// Reloads the fields so that any values cleared by the removal show up at once.
		this.ShowProduct();
	}
}
