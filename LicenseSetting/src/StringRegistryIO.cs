/// <summary>
/// レジストリの読み書きクラス
/// </summary>
using Microsoft.Win32;

public class StringRegistryIO : RegistryIO
{
	public StringRegistryIO( string keyName, string valueName )
	{
		this.KeyName = keyName;
		this.ValueName = valueName;
		// Reads straight away, so Value holds the stored data converted with ToString. It holds ""
		// when the value is missing or unreadable.
		this.Read( "" );
	}

	public StringRegistryIO( string keyName, string valueName, string value )
		: this( keyName, valueName )
	{
		// A null value keeps what was just read from the registry instead of clearing it.
		if ( value != null )
		{
			this.Value = value;
		}
	}

	public string Value { get; set; }

	public void Read( string defaultValue )
	{
		string val = defaultValue;
		if ( ValueName != null && ValueName.Length != 0 )
		{
			try
			{
				object valueObject = Registry.GetValue( KeyName, ValueName, defaultValue );
				if ( valueObject != null )
				{
					val = valueObject.ToString();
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
		// A null Value means nothing is written and false is returned. An empty string is still
		// written.
		if ( Value != null )
		{
			RegistryKey key = null;
			try
			{
				RegistryKey rootKey = GetRootKey( KeyName );
				string subKeyName = GetSubKeyName( KeyName );
				key = rootKey.CreateSubKey( subKeyName );
				key.SetValue( this.ValueName, this.Value );
				key.Close();
				key = null;
				ret = true;
			}
			catch
			{
			}
			if ( key != null )
			{
				key.Close();
			}
		}
		return ret;
	}
}
