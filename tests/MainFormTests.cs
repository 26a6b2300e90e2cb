/*
 * Tests drive MainForm directly. Each test builds the form from a config written by
 * TestHelper.LoadConfig and fills text boxes by control name. It presses buttons while a
 * BoxAnswerer answers the message boxes, then checks the product keys with TestHelper.ReadValue.
 * The registration tests cover writing the selected product's values, closing in Regist mode and
 * rejecting bad input. The unregistration tests call TryServerUnregist as the /u mode does and
 * check both ReturnExitCode and how many boxes were answered. The constructor and Dispose clear
 * the test keys, so every test starts with no product registered.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// ライセンス登録画面（Program が /r・引数なしで開く MainForm）
/// </summary>
public class MainFormTests : IDisposable
{
	public MainFormTests()
	{
		TestHelper.DeleteTestKeys();
	}

	public void Dispose()
	{
		TestHelper.DeleteTestKeys();
	}

	private static void SetText( Form form, string name, string text )
	{
		// Find searches nested controls too; if no control has the name, indexing [0] throws.
		form.Controls.Find( name, true )[ 0 ].Text = text;
	}

	/// <summary>入力して登録ボタンを押し、表示されたメッセージボックスに OK で答える</summary>
	private static int ClickRegist( Form form, string userName, string productKey, string installCode )
	{
		SetText( form, "textBoxUserName", userName );
		SetText( form, "textBoxCompanyName", "Example Co" );
		SetText( form, "textBoxProductKey", productKey );
		SetText( form, "textBoxInstallCode", installCode );
		// The answerer is started before the click because the box shown during the click must be
		// answered for PerformClick to return; its count is read before Dispose.
		using ( BoxAnswerer answerer = new BoxAnswerer( DialogResult.OK ) )
		{
			( (Button)form.Controls.Find( "buttonRegist", true )[ 0 ] ).PerformClick();
			return answerer.Answered;
		}
	}

	[ Fact ]
	public void Regist_WritesTheChosenProductsValues()
	{
		using ( MainForm form = new MainForm( TestHelper.LoadConfig( "Online", 2 ), Program.ModeTypes.None ) )
		{
			form.Show();
			ComboBox products = (ComboBox)form.Controls.Find( "comboBoxProduct", true )[ 0 ];
			// The item texts come from the LabelName attributes that WriteConfig gives each
			// product.
			Assert.Equal( new[] { "Product1", "Product2" }, products.Items.Cast<string>() );
			// Choosing the second item sends every value to the Product2 key, which is why
			// Product1 is checked to stay empty.
			products.SelectedIndex = 1;
			( (CheckBox)form.Controls.Find( "checkBoxProxyUse", true )[ 0 ] ).Checked = true;
			SetText( form, "textBoxProxyAddress", "http://proxy.invalid:8080/" );

			// Exactly one box is expected: the message shown after the registration.
			Assert.Equal( 1, ClickRegist( form, "Taro", "TEST-912345", "IC-1" ) );

			Assert.Null( TestHelper.ReadValue( 1, "ProductKey" ) );
			Assert.Equal( "Online", TestHelper.ReadValue( 2, "LicenseType" ) );
			Assert.Equal( "Taro", TestHelper.ReadValue( 2, "UserName" ) );
			Assert.Equal( "Example Co", TestHelper.ReadValue( 2, "CompanyName" ) );
			Assert.Equal( "TEST-912345", TestHelper.ReadValue( 2, "ProductKey" ) );
			Assert.Equal( "IC-1", TestHelper.ReadValue( 2, "InstallCode" ) );
			Assert.Equal( 1, TestHelper.ReadValue( 2, "ProxyUse" ) );
			Assert.Equal( 0, TestHelper.ReadValue( 2, "ProxyFromSystemProperty" ) );
			Assert.Equal( "http://proxy.invalid:8080/", TestHelper.ReadValue( 2, "ProxyAddress" ) );
			// In None mode the form stays open after registering, unlike Regist mode below.
			Assert.True( form.Visible );
		}
	}

	[ Fact ]
	public void RegistMode_HidesUnregistAndClosesAfterRegistering()
	{
		// Not wrapped in using, because the form is expected to dispose itself after a successful
		// registration, as checked at the end.
		MainForm form = new MainForm( TestHelper.LoadConfig( "USB" ), Program.ModeTypes.Regist );
		form.Show();
		Assert.False( form.Controls.Find( "buttonUnregist", true )[ 0 ].Visible );

		ClickRegist( form, "Taro", "TEST-912345", "" );

		Assert.True( form.IsDisposed );
		Assert.Equal( "USB", TestHelper.ReadValue( 1, "LicenseType" ) );
		// With the USB licence type and an empty install code, no InstallCode value is expected.
		Assert.Null( TestHelper.ReadValue( 1, "InstallCode" ) );
	}

	/// <summary>
	/// Against WriteConfig's rules (prefix "TEST-", serial starting with 9, six characters long),
	/// each row breaks one: empty user name; prefix "XXXX-"; serial "91234", which has only five
	/// characters; serial "812345", which starts with 8; and an empty install code under the Online
	/// licence type.
	/// </summary>
	[ Theory ]
	[ InlineData( "", "TEST-912345", "IC-1" ) ]
	[ InlineData( "Taro", "XXXX-912345", "IC-1" ) ]
	[ InlineData( "Taro", "TEST-91234", "IC-1" ) ]
	[ InlineData( "Taro", "TEST-812345", "IC-1" ) ]
	[ InlineData( "Taro", "TEST-912345", "" ) ]
	public void Regist_WrongInputShowsAMessageAndWritesNothing( string userName, string productKey, string installCode )
	{
		using ( MainForm form = new MainForm( TestHelper.LoadConfig( "Online" ), Program.ModeTypes.None ) )
		{
			form.Show();

			Assert.Equal( 1, ClickRegist( form, userName, productKey, installCode ) );

			Assert.Null( TestHelper.ReadValue( 1, "ProductKey" ) );
			Assert.Null( TestHelper.ReadValue( 1, "UserName" ) );
		}
	}

	/// <summary>Program の /u と同じく TryServerUnregist を呼び、ReturnExitCode を返す</summary>
	private static int Unregist( string licenseType, params DialogResult[] answers )
	{
		// Two products are configured, so the tests can register one or both of them.
		using ( MainForm form = new MainForm( TestHelper.LoadConfig( licenseType, 2 ), Program.ModeTypes.Unregist ) )
		using ( BoxAnswerer answerer = new BoxAnswerer( answers ) )
		{
			form.TryServerUnregist();
			// Requiring exactly as many answered boxes as answers given makes an extra or a
			// missing question fail the test.
			Assert.Equal( answers.Length, answerer.Answered );
			return form.ReturnExitCode;
		}
	}

	[ Fact ]
	public void Unregist_YesDeletesEveryRegisteredProduct()
	{
		TestHelper.Register( TestHelper.ProductKeyName( 1 ) );
		TestHelper.Register( TestHelper.ProductKeyName( 2 ) );

		Assert.Equal( 0, Unregist( "USB", DialogResult.Yes ) );

		Assert.Null( TestHelper.ReadValue( 1, "ProductKey" ) );
		Assert.Null( TestHelper.ReadValue( 2, "UserName" ) );
	}

	/// <summary>
	/// Each row pairs an answer with the exit code it must yield: No gives 1 and Cancel gives 2,
	/// and both keep the registered product key.
	/// </summary>
	[ Theory ]
	[ InlineData( DialogResult.No, 1 ) ]
	[ InlineData( DialogResult.Cancel, 2 ) ]
	public void Unregist_NoOrCancelKeepsTheValues( DialogResult answer, int exitCode )
	{
		TestHelper.Register( TestHelper.ProductKeyName( 1 ) );

		Assert.Equal( exitCode, Unregist( "USB", answer ) );

		Assert.Equal( "TEST-900001", TestHelper.ReadValue( 1, "ProductKey" ) );
	}

	[ Fact ]
	public void Unregist_OnlineProductKeepsItsLicenceWhenTheServerCannotRelease()
	{
		TestHelper.Register( TestHelper.ProductKeyName( 1 ) );

		// 削除の確認に Yes、サーバーに繋がらないエラーに OK で答える
		Assert.Equal( 1, Unregist( "Online", DialogResult.Yes, DialogResult.OK ) );

		// ClosedServerDir points to port 1 on the loopback address, so the release fails and the
		// Online product keeps its key, with exit code 1.
		Assert.Equal( "TEST-900001", TestHelper.ReadValue( 1, "ProductKey" ) );
	}

	[ Fact ]
	public void Unregist_NothingRegisteredAsksNothing()
	{
		// No answers are passed, so no question may be shown and the exit code must be 0.
		Assert.Equal( 0, Unregist( "USB" ) );
	}
}
