/*
 * Tests StringRegistryIO and IntRegistryIO against the Product1 key under the test root. They
 * cover a write followed by a read, defaults for missing values, refusing to write null, and
 * Remove deleting either one value or the whole key when the value name is empty. The test keys
 * are cleared before and after each test.
 */
using System;
using Xunit;

/// <summary>
/// ライセンス情報を読み書きするレジストリクラス
/// </summary>
public class RegistryIOTests : IDisposable
{
	/// <summary>
	/// This is the full name including the HKEY_CURRENT_USER prefix, the form the IO classes are
	/// given here.
	/// </summary>
	private static readonly string KeyName = TestHelper.ProductKeyName( 1 );

	public RegistryIOTests()
	{
		TestHelper.DeleteTestKeys();
	}

	public void Dispose()
	{
		TestHelper.DeleteTestKeys();
	}

	[ Fact ]
	public void StringAndInt_WriteAndReadBack()
	{
		Assert.True( new StringRegistryIO( KeyName, "UserName", "Taro" ).Write() );
		Assert.True( new IntRegistryIO( KeyName, "ProxyUse", 1 ).Write() );

		Assert.Equal( "Taro", new StringRegistryIO( KeyName, "UserName" ).Value );
		Assert.Equal( 1, new IntRegistryIO( KeyName, "ProxyUse" ).Value );
	}

	[ Fact ]
	public void Read_MissingValuesGiveTheDefault()
	{
		StringRegistryIO text = new StringRegistryIO( KeyName, "UserName" );
		IntRegistryIO number = new IntRegistryIO( KeyName, "ProxyUse" );

		// Neither value exists at this point, so Read leaves Value at the default passed in.
		text.Read( "none" );
		number.Read( 5 );

		Assert.Equal( "none", text.Value );
		Assert.Equal( 5, number.Value );
		// null の値は書かない
		Assert.False( new StringRegistryIO( KeyName, "UserName" ) { Value = null }.Write() );
		Assert.Null( TestHelper.ReadValue( 1, "UserName" ) );
	}

	[ Fact ]
	public void Remove_DeletesTheValueOrTheWholeKeyWhenValueNameIsEmpty()
	{
		new StringRegistryIO( KeyName, "UserName", "Taro" ).Write();
		new StringRegistryIO( KeyName, "ProductKey", "TEST-900001" ).Write();

		new StringRegistryIO( KeyName, "UserName" ).Remove();
		Assert.Null( TestHelper.ReadValue( 1, "UserName" ) );
		Assert.Equal( "TEST-900001", TestHelper.ReadValue( 1, "ProductKey" ) );

		// An empty value name removes the whole Product1 key, so ProductKey, which survived the
		// previous Remove, goes too.
		new StringRegistryIO( KeyName, "" ).Remove();
		Assert.Null( TestHelper.ReadValue( 1, "ProductKey" ) );
	}
}
