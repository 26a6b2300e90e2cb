/// <summary>
/// レジストリの読み書きクラス（整数型）
/// </summary>
using Microsoft.Win32;

public class IntRegistryIO : RegistryIO
{
	public IntRegistryIO( string keyName, string valueName )
	{
		this.KeyName = keyName;
		this.ValueName = valueName;
		// Reads straight away, so Value holds the stored integer. It holds 0 when the value name
		// is empty, the value is missing, or the read throws.
		this.Read( 0 );
	}

	public IntRegistryIO( string keyName, string valueName, int value )
		: this( keyName, valueName )
	{
		this.Value = value;
	}

	public int Value { get; set; }

	public void Read( int defaultValue )
	{
		int val = defaultValue;
		if ( ValueName != null && ValueName.Length != 0 )
		{
			try
			{
				object valueObject = Registry.GetValue( KeyName, ValueName, defaultValue );
				if ( valueObject != null )
				{
					// The cast throws for a non-integer registry type such as a string. The catch
					// then leaves the default in val.
					val = (int)valueObject;
				}
			}
			catch
			{
			}
		}
		Value = val;
	}

	public bool Write()
	{
		bool ret = false;
		RegistryKey key = null;
		try
		{
			RegistryKey rootKey = GetRootKey( KeyName );
			string subKeyName = GetSubKeyName( KeyName );
			key = rootKey.CreateSubKey( subKeyName );
			// Passing an int makes SetValue store a DWORD.
			key.SetValue( this.ValueName, this.Value );
			key.Close();
			key = null;
			ret = true;
		}
		catch
		{
		}
		// Reached with an open key only when SetValue threw after CreateSubKey, and in that case
		// Write returns false.
		if ( key != null )
		{
			key.Close();
		}
		return ret;
	}
}
