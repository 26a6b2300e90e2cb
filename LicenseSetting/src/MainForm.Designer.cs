partial class MainForm
{
	/// <summary>
	/// 必要なデザイナー変数です。
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// 使用中のリソースをすべてクリーンアップします。
	/// </summary>
	/// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
	protected override void Dispose( bool disposing )
	{
		if ( disposing && ( components != null ) )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	#region Windows フォーム デザイナーで生成されたコード

	/// <summary>
	/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
	/// コード エディターで変更しないでください。
	/// </summary>
	private void InitializeComponent()
	{
		this.pictureBoxLicense = new System.Windows.Forms.PictureBox();
		this.labelProduct = new System.Windows.Forms.Label();
		this.comboBoxProduct = new System.Windows.Forms.ComboBox();
		this.labelUserName = new System.Windows.Forms.Label();
		this.textBoxUserName = new System.Windows.Forms.TextBox();
		this.labelCompanyName = new System.Windows.Forms.Label();
		this.textBoxCompanyName = new System.Windows.Forms.TextBox();
		this.labelProductKey = new System.Windows.Forms.Label();
		this.textBoxProductKey = new System.Windows.Forms.TextBox();
		this.groupBoxOnline = new System.Windows.Forms.GroupBox();
		this.labelInstallCode = new System.Windows.Forms.Label();
		this.textBoxInstallCode = new System.Windows.Forms.TextBox();
		this.checkBoxProxyUse = new System.Windows.Forms.CheckBox();
		this.checkBoxProxyFromSystem = new System.Windows.Forms.CheckBox();
		this.labelProxyAddress = new System.Windows.Forms.Label();
		this.textBoxProxyAddress = new System.Windows.Forms.TextBox();
		this.labelProxyUserID = new System.Windows.Forms.Label();
		this.textBoxProxyUserID = new System.Windows.Forms.TextBox();
		this.labelProxyUserPassWord = new System.Windows.Forms.Label();
		this.textBoxProxyUserPassWord = new System.Windows.Forms.TextBox();
		this.buttonRegist = new System.Windows.Forms.Button();
		this.buttonUnregist = new System.Windows.Forms.Button();
		( (System.ComponentModel.ISupportInitialize)( this.pictureBoxLicense ) ).BeginInit();
		this.groupBoxOnline.SuspendLayout();
		this.SuspendLayout();
		// 
		// pictureBoxLicense
		// 
		this.pictureBoxLicense.Location = new System.Drawing.Point( 12, 12 );
		this.pictureBoxLicense.Name = "pictureBoxLicense";
		this.pictureBoxLicense.Size = new System.Drawing.Size( 32, 32 );
		this.pictureBoxLicense.TabIndex = 0;
		this.pictureBoxLicense.TabStop = false;
		// 
		// labelProduct
		// 
		this.labelProduct.AutoSize = true;
		this.labelProduct.Location = new System.Drawing.Point( 56, 20 );
		this.labelProduct.Name = "labelProduct";
		this.labelProduct.Size = new System.Drawing.Size( 120, 12 );
		this.labelProduct.TabIndex = 1;
		this.labelProduct.Text = "製品:";
		// 
		// comboBoxProduct
		// 
		this.comboBoxProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxProduct.Location = new System.Drawing.Point( 140, 17 );
		this.comboBoxProduct.Name = "comboBoxProduct";
		this.comboBoxProduct.Size = new System.Drawing.Size( 280, 20 );
		this.comboBoxProduct.TabIndex = 2;
		this.comboBoxProduct.SelectedIndexChanged += new System.EventHandler( this.comboBoxProduct_SelectedIndexChanged );
		// 
		// labelUserName
		// 
		this.labelUserName.AutoSize = true;
		this.labelUserName.Location = new System.Drawing.Point( 12, 60 );
		this.labelUserName.Name = "labelUserName";
		this.labelUserName.Size = new System.Drawing.Size( 120, 12 );
		this.labelUserName.TabIndex = 3;
		this.labelUserName.Text = "ユーザー名:";
		// 
		// textBoxUserName
		// 
		this.textBoxUserName.Location = new System.Drawing.Point( 140, 57 );
		this.textBoxUserName.Name = "textBoxUserName";
		this.textBoxUserName.Size = new System.Drawing.Size( 280, 19 );
		this.textBoxUserName.TabIndex = 4;
		// 
		// labelCompanyName
		// 
		this.labelCompanyName.AutoSize = true;
		this.labelCompanyName.Location = new System.Drawing.Point( 12, 88 );
		this.labelCompanyName.Name = "labelCompanyName";
		this.labelCompanyName.Size = new System.Drawing.Size( 120, 12 );
		this.labelCompanyName.TabIndex = 5;
		this.labelCompanyName.Text = "会社名:";
		// 
		// textBoxCompanyName
		// 
		this.textBoxCompanyName.Location = new System.Drawing.Point( 140, 85 );
		this.textBoxCompanyName.Name = "textBoxCompanyName";
		this.textBoxCompanyName.Size = new System.Drawing.Size( 280, 19 );
		this.textBoxCompanyName.TabIndex = 6;
		// 
		// labelProductKey
		// 
		this.labelProductKey.AutoSize = true;
		this.labelProductKey.Location = new System.Drawing.Point( 12, 116 );
		this.labelProductKey.Name = "labelProductKey";
		this.labelProductKey.Size = new System.Drawing.Size( 120, 12 );
		this.labelProductKey.TabIndex = 7;
		this.labelProductKey.Text = "製品キー:";
		// 
		// textBoxProductKey
		// 
		this.textBoxProductKey.Location = new System.Drawing.Point( 140, 113 );
		this.textBoxProductKey.Name = "textBoxProductKey";
		this.textBoxProductKey.Size = new System.Drawing.Size( 280, 19 );
		this.textBoxProductKey.TabIndex = 8;
		// 
		// groupBoxOnline
		// 
		this.groupBoxOnline.Controls.Add( this.labelInstallCode );
		this.groupBoxOnline.Controls.Add( this.textBoxInstallCode );
		this.groupBoxOnline.Controls.Add( this.checkBoxProxyUse );
		this.groupBoxOnline.Controls.Add( this.checkBoxProxyFromSystem );
		this.groupBoxOnline.Controls.Add( this.labelProxyAddress );
		this.groupBoxOnline.Controls.Add( this.textBoxProxyAddress );
		this.groupBoxOnline.Controls.Add( this.labelProxyUserID );
		this.groupBoxOnline.Controls.Add( this.textBoxProxyUserID );
		this.groupBoxOnline.Controls.Add( this.labelProxyUserPassWord );
		this.groupBoxOnline.Controls.Add( this.textBoxProxyUserPassWord );
		this.groupBoxOnline.Location = new System.Drawing.Point( 12, 145 );
		this.groupBoxOnline.Name = "groupBoxOnline";
		this.groupBoxOnline.Size = new System.Drawing.Size( 408, 190 );
		this.groupBoxOnline.TabIndex = 9;
		this.groupBoxOnline.Text = "オンライン認証";
		// 
		// labelInstallCode
		// 
		this.labelInstallCode.AutoSize = true;
		this.labelInstallCode.Location = new System.Drawing.Point( 10, 28 );
		this.labelInstallCode.Name = "labelInstallCode";
		this.labelInstallCode.Size = new System.Drawing.Size( 120, 12 );
		this.labelInstallCode.TabIndex = 10;
		this.labelInstallCode.Text = "購入番号:";
		// 
		// textBoxInstallCode
		// 
		this.textBoxInstallCode.Location = new System.Drawing.Point( 128, 25 );
		this.textBoxInstallCode.Name = "textBoxInstallCode";
		this.textBoxInstallCode.Size = new System.Drawing.Size( 268, 19 );
		this.textBoxInstallCode.TabIndex = 11;
		// 
		// checkBoxProxyUse
		// 
		this.checkBoxProxyUse.AutoSize = true;
		this.checkBoxProxyUse.Location = new System.Drawing.Point( 10, 55 );
		this.checkBoxProxyUse.Name = "checkBoxProxyUse";
		this.checkBoxProxyUse.Size = new System.Drawing.Size( 260, 20 );
		this.checkBoxProxyUse.TabIndex = 12;
		this.checkBoxProxyUse.Text = "プロキシを使用する";
		// 
		// checkBoxProxyFromSystem
		// 
		this.checkBoxProxyFromSystem.AutoSize = true;
		this.checkBoxProxyFromSystem.Location = new System.Drawing.Point( 28, 80 );
		this.checkBoxProxyFromSystem.Name = "checkBoxProxyFromSystem";
		this.checkBoxProxyFromSystem.Size = new System.Drawing.Size( 260, 20 );
		this.checkBoxProxyFromSystem.TabIndex = 13;
		this.checkBoxProxyFromSystem.Text = "システムのプロキシ設定を使用する";
		// 
		// labelProxyAddress
		// 
		this.labelProxyAddress.AutoSize = true;
		this.labelProxyAddress.Location = new System.Drawing.Point( 28, 110 );
		this.labelProxyAddress.Name = "labelProxyAddress";
		this.labelProxyAddress.Size = new System.Drawing.Size( 120, 12 );
		this.labelProxyAddress.TabIndex = 14;
		this.labelProxyAddress.Text = "アドレス:";
		// 
		// textBoxProxyAddress
		// 
		this.textBoxProxyAddress.Location = new System.Drawing.Point( 128, 107 );
		this.textBoxProxyAddress.Name = "textBoxProxyAddress";
		this.textBoxProxyAddress.Size = new System.Drawing.Size( 268, 19 );
		this.textBoxProxyAddress.TabIndex = 15;
		// 
		// labelProxyUserID
		// 
		this.labelProxyUserID.AutoSize = true;
		this.labelProxyUserID.Location = new System.Drawing.Point( 28, 135 );
		this.labelProxyUserID.Name = "labelProxyUserID";
		this.labelProxyUserID.Size = new System.Drawing.Size( 120, 12 );
		this.labelProxyUserID.TabIndex = 16;
		this.labelProxyUserID.Text = "ユーザーID:";
		// 
		// textBoxProxyUserID
		// 
		this.textBoxProxyUserID.Location = new System.Drawing.Point( 128, 132 );
		this.textBoxProxyUserID.Name = "textBoxProxyUserID";
		this.textBoxProxyUserID.Size = new System.Drawing.Size( 268, 19 );
		this.textBoxProxyUserID.TabIndex = 17;
		// 
		// labelProxyUserPassWord
		// 
		this.labelProxyUserPassWord.AutoSize = true;
		this.labelProxyUserPassWord.Location = new System.Drawing.Point( 28, 160 );
		this.labelProxyUserPassWord.Name = "labelProxyUserPassWord";
		this.labelProxyUserPassWord.Size = new System.Drawing.Size( 120, 12 );
		this.labelProxyUserPassWord.TabIndex = 18;
		this.labelProxyUserPassWord.Text = "パスワード:";
		// 
		// textBoxProxyUserPassWord
		// 
		this.textBoxProxyUserPassWord.Location = new System.Drawing.Point( 128, 157 );
		this.textBoxProxyUserPassWord.Name = "textBoxProxyUserPassWord";
		this.textBoxProxyUserPassWord.PasswordChar = '*';
		this.textBoxProxyUserPassWord.Size = new System.Drawing.Size( 268, 19 );
		this.textBoxProxyUserPassWord.TabIndex = 19;
		// 
		// buttonRegist
		// 
		this.buttonRegist.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
		this.buttonRegist.Location = new System.Drawing.Point( 264, 345 );
		this.buttonRegist.Name = "buttonRegist";
		this.buttonRegist.Size = new System.Drawing.Size( 75, 25 );
		this.buttonRegist.TabIndex = 20;
		this.buttonRegist.Text = "登録";
		this.buttonRegist.UseVisualStyleBackColor = true;
		this.buttonRegist.Click += new System.EventHandler( this.buttonRegist_Click );
		// 
		// buttonUnregist
		// 
		this.buttonUnregist.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
		this.buttonUnregist.Location = new System.Drawing.Point( 345, 345 );
		this.buttonUnregist.Name = "buttonUnregist";
		this.buttonUnregist.Size = new System.Drawing.Size( 75, 25 );
		this.buttonUnregist.TabIndex = 21;
		this.buttonUnregist.Text = "解除";
		this.buttonUnregist.UseVisualStyleBackColor = true;
		this.buttonUnregist.Click += new System.EventHandler( this.buttonUnregist_Click );
		// 
		// MainForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size( 432, 382 );
		this.Controls.Add( this.buttonUnregist );
		this.Controls.Add( this.buttonRegist );
		this.Controls.Add( this.groupBoxOnline );
		this.Controls.Add( this.textBoxProductKey );
		this.Controls.Add( this.labelProductKey );
		this.Controls.Add( this.textBoxCompanyName );
		this.Controls.Add( this.labelCompanyName );
		this.Controls.Add( this.textBoxUserName );
		this.Controls.Add( this.labelUserName );
		this.Controls.Add( this.comboBoxProduct );
		this.Controls.Add( this.labelProduct );
		this.Controls.Add( this.pictureBoxLicense );
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = global::Belnedex.LicenseSetting.Properties.Resources.Setup_Install;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "MainForm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		( (System.ComponentModel.ISupportInitialize)( this.pictureBoxLicense ) ).EndInit();
		this.groupBoxOnline.ResumeLayout( false );
		this.groupBoxOnline.PerformLayout();
		this.ResumeLayout( false );
		this.PerformLayout();
	}

	#endregion

	private System.Windows.Forms.PictureBox pictureBoxLicense;
	private System.Windows.Forms.Label labelProduct;
	private System.Windows.Forms.ComboBox comboBoxProduct;
	private System.Windows.Forms.Label labelUserName;
	private System.Windows.Forms.TextBox textBoxUserName;
	private System.Windows.Forms.Label labelCompanyName;
	private System.Windows.Forms.TextBox textBoxCompanyName;
	private System.Windows.Forms.Label labelProductKey;
	private System.Windows.Forms.TextBox textBoxProductKey;
	private System.Windows.Forms.GroupBox groupBoxOnline;
	private System.Windows.Forms.Label labelInstallCode;
	private System.Windows.Forms.TextBox textBoxInstallCode;
	private System.Windows.Forms.CheckBox checkBoxProxyUse;
	private System.Windows.Forms.CheckBox checkBoxProxyFromSystem;
	private System.Windows.Forms.Label labelProxyAddress;
	private System.Windows.Forms.TextBox textBoxProxyAddress;
	private System.Windows.Forms.Label labelProxyUserID;
	private System.Windows.Forms.TextBox textBoxProxyUserID;
	private System.Windows.Forms.Label labelProxyUserPassWord;
	private System.Windows.Forms.TextBox textBoxProxyUserPassWord;
	private System.Windows.Forms.Button buttonRegist;
	private System.Windows.Forms.Button buttonUnregist;
}
