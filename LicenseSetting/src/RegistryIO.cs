/// <summary>
/// レジストリの読み書きクラス
/// </summary>
using System;
using Microsoft.Win32;

public abstract class RegistryIO
{
	/// <summary>レジストリキー名</summary>
	public string KeyName { get; set; }
	/// <summary>レジストリ値名</summary>
	public string ValueName { get; set; }

	/// <summary>
	/// Chooses the hive from the text before the first backslash, compared case-insensitively with
	/// the hive names. For example, "HKEY_LOCAL_MACHINE\Software\X" gives LocalMachine. A name with
	/// no backslash, or an unrecognised prefix, falls back to CurrentUser.
	/// </summary>
	protected static RegistryKey GetRootKey( string fullKeyName )
	{
		RegistryKey rootKey = Registry.CurrentUser;
		int backslashPos = fullKeyName.IndexOf( @"\" );
		if ( backslashPos >= 0 )
		{
			string rootKeyName = fullKeyName.Substring( 0, backslashPos ).ToUpper();
			if ( rootKeyName == Registry.LocalMachine.Name.ToUpper() )
			{
				rootKey = Registry.LocalMachine;
			}
			else if ( rootKeyName == Registry.ClassesRoot.Name.ToUpper() )
			{
				rootKey = Registry.ClassesRoot;
			}
			else if ( rootKeyName == Registry.CurrentConfig.Name.ToUpper() )
			{
				rootKey = Registry.CurrentConfig;
			}
			else if ( rootKeyName == Registry.PerformanceData.Name.ToUpper() )
			{
				rootKey = Registry.PerformanceData;
			}
			else if ( rootKeyName == Registry.Users.Name.ToUpper() )
			{
				rootKey = Registry.Users;
			}
		}
		return rootKey;
	}

	/// <summary>
	/// Returns everything after the first backslash, so "HKEY_CURRENT_USER\Software\X" gives
	/// "Software\X". A name with no backslash gives "", which is the hive root.
	/// </summary>
	protected static string GetSubKeyName( string fullKeyName )
	{
		string subKeyName = "";
		int backslashPos = fullKeyName.IndexOf( @"\" );
		if ( backslashPos >= 0 )
		{
			subKeyName = fullKeyName.Substring( backslashPos + 1 );
		}
		return subKeyName;
	}

	public virtual void Remove()
	{
		RegistryKey key = null;
		try
		{
			RegistryKey rootKey = GetRootKey( this.KeyName );
			string subKeyName = GetSubKeyName( this.KeyName );
			// An empty value name deletes the key with all its subkeys, and a missing key is not
			// an error. A null ValueName throws here, and the catch swallows it.
			if ( this.ValueName.Length == 0 )
			{
				rootKey.DeleteSubKeyTree( subKeyName, false );
			}
			else
			{
				rootKey.DeleteValue( subKeyName, false );
				key = rootKey.OpenSubKey( subKeyName, true );
				key.DeleteValue( this.ValueName, false );
				key.Close();
				key = null;
			}
		}
		catch
		{
		}
		// The key is still open only if deleting the value threw after OpenSubKey succeeded.
		if ( key != null )
		{
			key.Close();
		}
	}
}
