/*
 * Keeps an XML settings file in memory as a two-level tree under the root: each child of the root
 * is a key, and each child of a key is a named value that holds text and optional attributes. The
 * constructor loads the file, or builds an empty root named configuration when XmlTools.LoadXml
 * returns null. It then hooks the document's change events so that any edit clears _saved. Save
 * writes through XmlTools.SaveXml only while _saved is false, and creates the folder if needed.
 * Typed getters go through the string getter and fall back to the caller's default, while typed
 * setters format with ToString and go through the string setter.
 */
using System;
using System.IO;
using Xml = System.Xml;


namespace Utilitys
{
	/// <summary>
	/// 設定ファイル（XML）の読み書きクラス
	/// </summary>
	public class ConfigFile : IDisposable
	{
		/// <summary>破棄済みかどうか</summary>
		protected bool _disposed = false;

		/// <summary>Xmlドキュメント</summary>
		protected Xml.XmlDocument _xmlDocument;
		/// <summary>Xmlドキュメントのルート要素</summary>
		protected Xml.XmlElement _xmlRoot;

		/// <summary>フォルダのパス</summary>
		protected string _folderPath = "";
		/// <summary>Xmlファイル名</summary>
		protected string _fileName = "";
		/// <summary>フルパス</summary>
		protected string _filePath = "";
		/// <summary>保存済みかどうか</summary>
		protected bool _saved = true;


		/// <summary>
		/// With a null or empty path nothing is loaded, so _xmlDocument and _xmlRoot stay null.
		/// Later getters then return their defaults, setters do nothing, and Save does nothing
		/// because _filePath stays empty.
		/// </summary>
		public ConfigFile( string filePath )
		{
			if ( filePath != null && filePath.Length != 0 )
			{
				this._filePath = filePath;
				this._folderPath = Path.GetDirectoryName( filePath );
				this._fileName = Path.GetFileName( filePath );
				this.Load();
				// The handlers are attached only after Load, so building the default configuration
				// root does not mark the document dirty. A brand-new file is first written only
				// after some value is set and Save is called.
				this._xmlDocument.NodeChanged += this.xmlDocument_NodeChanged;
				this._xmlDocument.NodeInserted += this.xmlDocument_NodeInserted;
				this._xmlDocument.NodeRemoved += this.xmlDocument_NodeRemoved;
			}
		}


		public void Dispose()
		{
			this.Dispose( true );
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Only the references are dropped, and the disposing flag is not consulted. After this
		/// _xmlRoot is null, so getters return their defaults and SetValue and SetAttr do nothing.
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{
			if ( !this._disposed )
			{
				this._xmlDocument = null;
				this._xmlRoot = null;
				this._disposed = true;
			}
		}


		/// <summary>XMLファイルを読み込む</summary>
		protected void Load()
		{
			if ( this._filePath.Length != 0 )
			{
				this._xmlDocument = XmlTools.LoadXml( this._filePath );
				// A null result means the file is missing or could not be parsed, in which case
				// LoadXml has already shown an error box. Either way an empty document with a
				// configuration root is used, so _xmlRoot is set after every load.
				if ( this._xmlDocument == null )
				{
					this._xmlDocument = XmlTools.CreateXmlDocument();
					this._xmlRoot = this._xmlDocument.CreateElement( "configuration" );
					this._xmlDocument.AppendChild( this._xmlRoot );
				}
				else
				{
					// The existing root element is used whatever its name is.
					this._xmlRoot = this._xmlDocument.DocumentElement;
				}
				// Freshly loaded content counts as saved.
				this._saved = true;
			}
		}

		/// <summary>XMLファイルを保存する</summary>
		public void Save()
		{
			if ( this._filePath.Length != 0 )
			{
				// The file is written only when a change event has fired since the last load or
				// successful save.
				if ( this._saved == false )
				{
					// On a failed write, SaveXml has already shown the error and returns false.
					// _saved therefore stays false, and the next Save tries again.
					if ( XmlTools.SaveXml( this._xmlDocument, this._filePath, true ) )
					{
						this._saved = true;
					}
				}
			}
		}

		/// <summary>ファイルのパス</summary>
		public string FilePath
		{
			get { return this._filePath; }
		}

		/// <summary>フォルダのパス</summary>
		public string FolderPath
		{
			get { return this._folderPath; }
		}

		/// <summary>ファイルの名前</summary>
		public string FileName
		{
			get { return this._fileName; }
		}

		/// <summary>キー要素取得</summary>
		protected Xml.XmlElement GetKey( Xml.XmlElement parentElement, string keyName )
		{
			Xml.XmlElement keyElement = null;
			// Only direct children of parentElement are searched, and ContainsChildElement
			// compares Name. The indexer then returns the first child element with that name, so
			// when names are duplicated the first one wins. Returns null for a null parent or when
			// nothing matches.
			if ( parentElement != null && XmlTools.ContainsChildElement( parentElement, keyName ) )
			{
				keyElement = parentElement[ keyName ];
			}
			return keyElement;
		}

		/// <summary>キー存在判定</summary>
		public bool ContainKey( string keyName )
		{
			bool ret = false;
			Xml.XmlElement keyElement = GetKey( this._xmlRoot, keyName );
			if ( keyElement != null )
			{
				ret = true;
			}
			return ret;
		}

		/// <summary>値名存在判定</summary>
		public bool ContainValueName( string keyName, string valueName )
		{
			bool ret = false;
			Xml.XmlElement keyElement = GetKey( this._xmlRoot, keyName );
			if ( keyElement != null )
			{
				if ( XmlTools.ContainsChildElement( keyElement, valueName ) )
				{
					ret = true;
				}
			}
			return ret;
		}


		/// <summary>値存在判定</summary>
		public bool ContainValue( string keyName, string valueName, string value )
		{
			bool ret = false;
			Xml.XmlElement keyElement = GetKey( this._xmlRoot, keyName );
			if ( keyElement != null )
			{
				if ( XmlTools.ContainsChildElement( keyElement, valueName ) )
				{
					// The comparison is an exact, case-sensitive string match against the text of
					// the first value element with that name.
					if ( keyElement[ valueName ].InnerText == value )
					{
						ret = true;
					}
				}
			}
			return ret;
		}

		/// <summary>属性存在判定</summary>
		public bool ContainAttr( string keyName, string valueName, string attrName )
		{
			bool ret = false;
			Xml.XmlElement keyElement = GetKey( this._xmlRoot, keyName );
			if ( keyElement != null )
			{
				if ( XmlTools.ContainsChildElement( keyElement, valueName ) )
				{
					// The attribute is looked up on the first value element of that name only.
					if ( XmlTools.ContainsAttribute( keyElement[ valueName ], attrName ) )
					{
						ret = true;
					}
				}
			}
			return ret;
		}

		/// <summary>キーを削除</summary>
		public void DeleteKey(string keyName) {
			if (this._xmlRoot != null) {
				Xml.XmlNode keyNode = GetKey(this._xmlRoot, keyName);
				if (keyNode != null) {
					// Only the first key element with this name is removed, and any later
					// duplicates stay.
					this._xmlRoot.RemoveChild(keyNode);
				}
			}
		}

		/// <summary>値を削除</summary>
		public void DeleteValue( string keyName, string valueName )
		{
			// The existence check makes the call a no-op for a missing key or value. Only the
			// first matching value element is removed.
			if ( this.ContainValueName( keyName, valueName ) )
			{
				Xml.XmlNode keyNode = GetKey( this._xmlRoot, keyName );
				keyNode.RemoveChild( keyNode[ valueName ] );
			}
		}

		/// <summary>値取得</summary>
		public string GetValue( string keyName, string valueName, string defaultValue )
		{
			string val = defaultValue;
			if ( this._xmlRoot != null )
			{
				if ( this.ContainKey( keyName ) )
				{
					if ( this.ContainValueName( keyName, valueName ) )
					{
						// Reads the full text of the first matching value element. An element that
						// exists but is empty returns an empty string, not the default.
						val = this._xmlRoot[ keyName ][ valueName ].InnerText;
					}
				}
			}
			return val;
		}

		public int GetValue( string keyName, string valueName, int defaultValue )
		{
			int val = defaultValue;
			// The default is passed down as text so that a missing value parses back to itself.
			// For example, with default 5 a missing value gives "5" and then 5, and a stored "abc"
			// fails TryParse and also gives 5.
			if ( !Int32.TryParse( this.GetValue( keyName, valueName, defaultValue.ToString() ), out val ) ) { val = defaultValue; }
			return val;
		}

		public bool GetValue( string keyName, string valueName, bool defaultValue )
		{
			bool val = defaultValue;
			// Boolean.TryParse accepts True or False in any letter case, which matches the
			// bool.ToString text written by the setters. Anything else yields the default.
			if ( !Boolean.TryParse( this.GetValue( keyName, valueName, defaultValue.ToString() ), out val ) ) { val = defaultValue; }
			return val;
		}

		/// <summary>属性値取得</summary>
		public string GetAttr( string keyName, string valueName, string attrName, string defaultAttr )
		{
			string val = defaultAttr;
			if ( this._xmlRoot != null )
			{
				if ( this.ContainAttr( keyName, valueName, attrName ) )
				{
					// An attribute that exists with an empty value returns an empty string rather
					// than defaultAttr.
					val = this._xmlRoot[ keyName ][ valueName ].Attributes[ attrName ].Value;
				}
			}
			return val;
		}

		public int GetAttr( string keyName, string valueName, string attrName, int defaultAttr )
		{
			int val = defaultAttr;
			if ( !Int32.TryParse( this.GetAttr( keyName, valueName, attrName, defaultAttr.ToString() ), out val ) ) { val = defaultAttr; }
			return val;
		}

		public bool GetAttr( string keyName, string valueName, string attrName, bool defaultAttr )
		{
			bool val = defaultAttr;
			if ( !Boolean.TryParse( this.GetAttr( keyName, valueName, attrName, defaultAttr.ToString() ), out val ) ) { val = defaultAttr; }
			return val;
		}

		/// <summary>値設定</summary>
		public void SetValue( string keyName, string valueName, string value, bool add )
		{
			if ( this._xmlRoot != null )
			{
				Xml.XmlElement keyElement = GetKey( this._xmlRoot, keyName );
				if ( keyElement == null )
				{
					// Missing keys are created on demand, so setters need no prior key while a
					// document is loaded.
					keyElement = this._xmlDocument.CreateElement( keyName );
					this._xmlRoot.AppendChild( keyElement );
				}
				Xml.XmlElement valueElement = GetKey( keyElement, valueName );
				// With add true, a new element is appended even when one of that name already
				// exists. Readers in this class always see the first element, so later duplicates
				// are stored but never read back here.
				if ( valueElement == null | add )
				{
					valueElement = this._xmlDocument.CreateElement( valueName );
					valueElement.InnerText = value;
					keyElement.AppendChild( valueElement );
				}
				else
				{
					valueElement.InnerText = value;
				}
			}
		}

		public void SetValue( string keyName, string valueName, string value )
		{
			this.SetValue( keyName, valueName, value, false );
		}

		public void SetValue( string keyName, string valueName, int value )
		{
			this.SetValue( keyName, valueName, value.ToString() );
		}

		public void SetValue( string keyName, string valueName, bool value )
		{
			this.SetValue( keyName, valueName, value.ToString() );
		}

		/// <summary>属性値設定</summary>
		public void SetAttr( string keyName, string valueName, string attrName, string attr )
		{
			if ( this._xmlRoot != null )
			{
				Xml.XmlElement keyElement = GetKey( this._xmlRoot, keyName );
				if ( keyElement == null )
				{
					keyElement = this._xmlDocument.CreateElement( keyName );
					this._xmlRoot.AppendChild( keyElement );
				}
				Xml.XmlElement valueElement = GetKey( keyElement, valueName );
				if ( valueElement == null )
				{
					valueElement = this._xmlDocument.CreateElement( valueName );
					keyElement.AppendChild( valueElement );
				}
				// An existing attribute is updated in place; otherwise a new one is created and
				// appended to the value element.
				Xml.XmlAttribute attrNode = valueElement.GetAttributeNode( attrName );
				if ( attrNode == null )
				{
					attrNode = this._xmlDocument.CreateAttribute( attrName );
					valueElement.Attributes.Append( attrNode );
				}
				attrNode.Value = attr;
			}
		}

		public void SetAttr( string keyName, string valueName, string attrName, int attr )
		{
			this.SetAttr( keyName, valueName, attrName, attr.ToString() );
		}

		public void SetAttr( string keyName, string valueName, string attrName, bool attr )
		{
			this.SetAttr( keyName, valueName, attrName, attr.ToString() );
		}

		/// <summary>
		/// Any insert, removal or change anywhere in the document marks it unsaved, including the
		/// text edits made by SetValue.
		/// </summary>
		private void xmlDocument_NodeChanged( object sender, Xml.XmlNodeChangedEventArgs e ) { this._saved = false; }
		private void xmlDocument_NodeInserted( object sender, Xml.XmlNodeChangedEventArgs e ) { this._saved = false; }
		private void xmlDocument_NodeRemoved( object sender, Xml.XmlNodeChangedEventArgs e ) { this._saved = false; }
	}
}
