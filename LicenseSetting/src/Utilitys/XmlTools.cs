/*
 * Static helpers for building and reading XmlDocument trees. They create a document with a UTF-8
 * declaration, load and save files while reporting errors in a message box, find child elements
 * and attributes by name, and offer typed get and append overloads for strings, numbers, booleans,
 * dates, colours and images. Readers return the caller's default only when the element or
 * attribute is absent; present text is parsed through ConvertValue, so unparseable text gives that
 * type's zero. Writers skip a value equal to its type's zero or empty value unless alwaysAppend is
 * true, and return null in that case.
 */
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System;
using System.Drawing;

namespace Utilitys
{
    /// <summary>
    ///  XMLデータをあつかうメソッド
    /// </summary>
    /// <remarks>
    ///  ロングファイル名対応
    ///  半角・全角の障害あり
    /// </remarks>
    public static class XmlTools
    {
        /// <summary>
        /// 新しいXMLドキュメントを生成する
        /// </summary>
        public static XmlDocument CreateXmlDocument()
        {
            var doc = new XmlDocument();
            var dec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // The declaration becomes the first child, so a root element appended afterwards
            // follows it.
            doc.AppendChild(dec);
            return doc;
        }

        /// <summary>
        ///  指定したファイルが読み込み専用か調べる
        /// </summary>
        /// <param name="filePath">調べるファイル</param>
        /// <returns>true : 読取専用 | false : 書込み可能</returns>
        public static bool IsFileReadOnly(string filePath)
        {
            // Starts at true so that any failure to open the file for writing reports read-only,
            // including a missing file, a file locked by another process or denied access.
            bool result = true;
            try
            {
                // FileMode.Open never creates the file, and the stream is closed straight away
                // without writing anything.
                var stream = new FileStream(filePath, FileMode.Open, FileAccess.Write);
                if (stream != null)
                {
                    stream.Close();
                    result = false;
                }
            }
            catch
            { }
            return result;
        }

        /// <summary>
        ///  XMLファイルを読み込み、XmlDocumentを返す
        /// </summary>
        /// <param name="filePath">読み込むXMLファイル</param>
        /// <returns>XMLのドキュメント</returns>
        public static XmlDocument LoadXml(string filePath)
        {
            XmlDocument document = null;

            //  ファイルの存在チェック
            if (File.Exists(filePath))
            {
                document = new XmlDocument();
                try
                {
                    document.Load(filePath);
                }
                catch (Exception ex)
                {
                    //  読み込みエラー
                    string message = ex.Message + Environment.NewLine + Environment.NewLine + "ファイル名: '" + filePath + "'";
                    // The message box blocks until it is dismissed, and the caller then receives
                    // null.
                    MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    document = null;
                }
            }

            return document;
        }

        /// <summary>
        ///  現在のドキュメントをファイルに保存する
        /// </summary>
        /// <param name="filePath">書き込むファイル名</param>
        public static bool SaveXml(XmlDocument document, string filePath)
        {
            // Without folder creation, a missing folder makes document.Save fail, which is then
            // shown and returned as false.
            return SaveXml(document, filePath, false);
        }

        /// <summary>
        ///  現在のドキュメントをファイルに保存する
        /// </summary>
        /// <param name="filePath">書き込むファイル名</param>
        /// <param name="createFolder">true : 書き込むフォルダがなければフォルダを作る</param>
        public static bool SaveXml(XmlDocument document, string filePath, bool createFolder)
        {
            bool result = true;

            try
            {
                // Only the file's parent folder is made here; Directory.CreateDirectory builds
                // every missing level of it.
                if (createFolder)
                {
                    //  フォルダの存在チェック
                    string dir = Path.GetDirectoryName(filePath);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                }

                //  XMLを保存する
                document.Save(filePath);
            }
            catch (Exception ex)
            {
                //  エラー
                string message = ex.Message + Environment.NewLine + Environment.NewLine + "ファイル名: '" + filePath + "'";
                MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any failure in the try block is shown to the user first and then reported as
                // false instead of being rethrown.
                result = false;
            }

            return result;
        }

        /// <summary>
        ///  指定した名前のエレメントがあるかチェックする
        /// </summary>
        /// <param name="parent">検索するエレメント</param>
        /// <param name="name">エレメントの名前</param>
        /// <returns>true : 存在する | false : 存在しない</returns>
        public static bool ContainsChildElement(XmlElement parent, string name)
        {
            bool exists = false;

            // Only direct children are examined, and non-element nodes such as text or comments
            // are skipped. Name includes any namespace prefix, so "a:item" does not match "item".
            foreach (XmlNode childNode in parent.ChildNodes)
            {
                var child = childNode as XmlElement;
                if (child != null && child.Name == name)
                {
                    exists = true;
                    break;
                }
            }

            return exists;
        }

        /// <summary>
        ///  指定した名前の属性が存在するかチェックする
        /// </summary>
        /// <param name="element">チェックするエレメント</param>
        /// <param name="name">属性の名前</param>
        /// <returns>true : 存在する | false : 存在しない</returns>
        public static bool ContainsAttribute(XmlElement element, string name)
        {
            // Looks the attribute up by qualified name; an attribute that is present with an empty
            // value still counts as existing.
            if (element.GetAttributeNode(name) == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        ///  指定した名前の子要素を取得する
        /// </summary>
        /// <param name="parent">親要素</param>
        /// <param name="name">子要素の名前</param>
        /// <returns>childの値</returns>
        public static XmlElement GetChildElement(XmlElement parent, string name)
        {
            XmlElement child = null;

            // Uses the same scan as ContainsChildElement, but returns the first matching element
            // or null.
            foreach (XmlNode childNode in parent.ChildNodes)
            {
                var element = childNode as XmlElement;
                if (element != null && element.Name == name)
                {
                    child = element;
                    break;
                }
            }

            return child;
        }

        /// <summary>
        /// These wrappers pass the type's zero or empty value as the default, so an absent element
        /// reads the same as one holding zero.
        /// </summary>
        public static string GetElementValueString(XmlElement parent, string name)
        {
            return GetElementValue(parent, name, "");
        }

        public static byte GetElementValueByte(XmlElement parent, string name)
        {
            return GetElementValue(parent, name, (byte)0);
        }

        public static short GetElementValueShort(XmlElement parent, string name)
        {
            return GetElementValue(parent, name, (short)0);
        }

        public static int GetElementValueInteger(XmlElement parent, string name)
        {
            return GetElementValue(parent, name, 0);
        }

        public static float GetElementValueSingle(XmlElement parent, string name)
        {
            return GetElementValue(parent, name, 0f);
        }

        public static double GetElementValueDouble(XmlElement parent, string name)
        {
            return GetElementValue(parent, name, 0d);
        }

        public static decimal GetElementValueDecimal(XmlElement parent, string name)
        {
            return GetElementValue(parent, name, decimal.Zero);
        }

        public static bool GetElementValueBoolean(XmlElement parent, string name)
        {
            return GetElementValue(parent, name, false);
        }

        public static DateTime GetElementValueDate(XmlElement parent, string name)
        {
            return GetElementValue(parent, name, new DateTime());
        }

        public static Color GetElementValueColor(XmlElement parent, string name)
        {
            return GetElementValue(parent, name, Color.Empty);
        }

        /// <summary>
        /// Both an absent element and any failure while decoding give null.
        /// </summary>
        public static Image GetElementValueImage(XmlElement parent, string name)
        {
            Image image = null;
            if (ContainsChildElement(parent, name))
            {
                try
                {
                    image = XmlTextToImage(parent[name].InnerText);
                }
                catch
                { }
            }

            return image;
        }

        public static string GetElementValue(XmlElement parent, string name, string defaultValue)
        {
            var value = defaultValue;
            if (ContainsChildElement(parent, name))
            {
                // InnerText joins all descendant text, and parent[name] returns the first child
                // element with that name.
                value = parent[name].InnerText;
            }
            return value;
        }

        public static byte GetElementValue(XmlElement parent, string name, byte defaultValue)
        {
            var value = defaultValue;
            if (ContainsChildElement(parent, name))
            {
                // defaultValue is used only when the element is absent. For example, with
                // <n>abc</n>, GetElementValue(parent, "n", (byte)7) returns 0, not 7.
                value = ConvertValue.ToByte(parent[name].InnerText);
            }
            return value;
        }

        public static short GetElementValue(XmlElement parent, string name, short defaultValue)
        {
            var value = defaultValue;
            if (ContainsChildElement(parent, name))
            {
                value = ConvertValue.ToShort(parent[name].InnerText);
            }
            return value;
        }

        public static int GetElementValue(XmlElement parent, string name, int defaultValue)
        {
            var value = defaultValue;
            if (ContainsChildElement(parent, name))
            {
                // Present text that does not fit an int, such as "3000000000", gives 0.
                value = ConvertValue.ToInt(parent[name].InnerText);
            }
            return value;
        }

        public static float GetElementValue(XmlElement parent, string name, float defaultValue)
        {
            var value = defaultValue;
            if (ContainsChildElement(parent, name))
            {
                // Parsed in the current culture, matching how AppendElement writes floats with
                // ToString.
                value = ConvertValue.ToSingle(parent[name].InnerText);
            }
            return value;
        }

        public static double GetElementValue(XmlElement parent, string name, double defaultValue)
        {
            var value = defaultValue;
            if (ContainsChildElement(parent, name))
            {
                value = ConvertValue.ToDouble(parent[name].InnerText);
            }
            return value;
        }

        public static decimal GetElementValue(XmlElement parent, string name, decimal defaultValue)
        {
            var value = defaultValue;
            if (ContainsChildElement(parent, name))
            {
                value = ConvertValue.ToDecimal(parent[name].InnerText);
            }
            return value;
        }

        public static bool GetElementValue(XmlElement parent, string name, bool defaultValue)
        {
            var value = defaultValue;
            if (ContainsChildElement(parent, name))
            {
                value = ConvertValue.ToBool(parent[name].InnerText);
            }
            return value;
        }
        public static DateTime GetElementValue(XmlElement parent, string name, DateTime defaultValue)
        {
            var value = defaultValue;
            if (ContainsChildElement(parent, name))
            {
                // Parsed with the current culture through ConvertValue.ToDate; unparseable text
                // gives DateTime's default value.
                value = ConvertValue.ToDate(parent[name].InnerText);
            }
            return value;
        }

        public static Color GetElementValue(XmlElement parent, string name, Color defaultValue)
        {
            var value = defaultValue;
            if (ContainsChildElement(parent, name))
            {
                // Both 0 and unparseable text give Color.Empty; any other value is read as a
                // signed ARGB integer.
                value = ConvertValue.ToColor(parent[name].InnerText);
            }
            return value;
        }

        /// <summary>
        /// Like the element wrappers, these pass the type's zero or empty value as the default, so
        /// an absent attribute reads as zero.
        /// </summary>
        public static string GetAttributeValueString(XmlElement parent, string name)
        {
            return GetAttributeValue(parent, name, "");
        }

        public static byte GetAttributeValueByte(XmlElement parent, string name)
        {
            return GetAttributeValue(parent, name, (byte)0);
        }

        public static short GetAttributeValueShort(XmlElement parent, string name)
        {
            return GetAttributeValue(parent, name, (short)0);
        }

        public static int GetAttributeValueInteger(XmlElement parent, string name)
        {
            return GetAttributeValue(parent, name, 0);
        }

        public static float GetAttributeValueSingle(XmlElement parent, string name)
        {
            return GetAttributeValue(parent, name, 0f);
        }

        public static double GetAttributeValueDouble(XmlElement parent, string name)
        {
            return GetAttributeValue(parent, name, 0d);
        }

        public static decimal GetAttributeValueDecimal(XmlElement parent, string name)
        {
            return GetAttributeValue(parent, name, decimal.Zero);
        }

        public static bool GetAttributeValueBoolean(XmlElement parent, string name)
        {
            return GetAttributeValue(parent, name, false);
        }

        public static DateTime GetAttributeValueDate(XmlElement parent, string name)
        {
            return GetAttributeValue(parent, name, new DateTime());
        }

        public static Color GetAttributeValueColor(XmlElement parent, string name)
        {
            return GetAttributeValue(parent, name, Color.Empty);
        }

        public static string GetAttributeValue(XmlElement element, string name, string defaultValue)
        {
            var value = defaultValue;
            // GetAttributeNode returns null only when the attribute is absent, and that is the
            // only case in which defaultValue is returned.
            var attribute = element.GetAttributeNode(name);
            if (attribute != null)
            {
                value = attribute.Value;
            }
            return value;
        }

        public static byte GetAttributeValue(XmlElement element, string name, byte defaultValue)
        {
            var value = defaultValue;
            var attribute = element.GetAttributeNode(name);
            if (attribute != null)
            {
                // A present but unparseable attribute gives 0, not defaultValue; this rule holds
                // for every typed attribute reader below.
                value = ConvertValue.ToByte(attribute.Value);
            }
            return value;
        }

        public static short GetAttributeValue(XmlElement element, string name, short defaultValue)
        {
            var value = defaultValue;
            var attribute = element.GetAttributeNode(name);
            if (attribute != null)
            {
                value = ConvertValue.ToShort(attribute.Value);
            }
            return value;
        }

        public static int GetAttributeValue(XmlElement element, string name, int defaultValue)
        {
            var value = defaultValue;
            var attribute = element.GetAttributeNode(name);
            if (attribute != null)
            {
                value = ConvertValue.ToInt(attribute.Value);
            }
            return value;
        }

        public static float GetAttributeValue(XmlElement element, string name, float defaultValue)
        {
            var value = defaultValue;
            var attribute = element.GetAttributeNode(name);
            if (attribute != null)
            {
                value = ConvertValue.ToSingle(attribute.Value);
            }
            return value;
        }

        public static double GetAttributeValue(XmlElement element, string name, double defaultValue)
        {
            var value = defaultValue;
            var attribute = element.GetAttributeNode(name);
            if (attribute != null)
            {
                value = ConvertValue.ToDouble(attribute.Value);
            }
            return value;
        }

        public static decimal GetAttributeValue(XmlElement element, string name, decimal defaultValue)
        {
            var value = defaultValue;
            var attribute = element.GetAttributeNode(name);
            if (attribute != null)
            {
                value = ConvertValue.ToDecimal(attribute.Value);
            }
            return value;
        }

        public static bool GetAttributeValue(XmlElement element, string name, bool defaultValue)
        {
            var value = defaultValue;
            var attribute = element.GetAttributeNode(name);
            if (attribute != null)
            {
                value = ConvertValue.ToBool(attribute.Value);
            }
            return value;
        }

        public static DateTime GetAttributeValue(XmlElement element, string name, DateTime defaultValue)
        {
            var value = defaultValue;
            var attribute = element.GetAttributeNode(name);
            if (attribute != null)
            {
                value = ConvertValue.ToDate(attribute.Value);
            }
            return value;
        }

        public static Color GetAttributeValue(XmlElement element, string name, Color defaultValue)
        {
            var value = defaultValue;
            var attribute = element.GetAttributeNode(name);
            if (attribute != null)
            {
                // Applies the same rule as ConvertValue.ToColor: 0 and unparseable text give
                // Color.Empty, and anything else is a signed ARGB value, such as -1 for opaque
                // white.
                int argb = ConvertValue.ToInt(attribute.Value);
                if (argb == 0)
                {
                    value = Color.Empty;
                }
                else
                {
                    value = Color.FromArgb(argb);
                }
            }
            return value;
        }

        public static XmlElement AppendElement(XmlElement parent, string name)
        {
            // The element is created by the parent's owner document so that it can be appended. It
            // always goes after any existing children, even one with the same name.
            var element = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(element);
            return element;
        }

        public static XmlElement AppendElement(XmlElement parent, string name, string value)
        {
            // alwaysAppend defaults to false, so null and empty strings are dropped.
            return AppendElement(parent, name, value, false);
        }

        public static XmlElement AppendElement(XmlElement parent, string name, string value, bool alwaysAppend)
        {
            XmlElement element = null;
            // Null or empty strings are skipped unless alwaysAppend is true; in that case null is
            // returned and parent is not touched.
            if ((value != null && value.Length > 0) || alwaysAppend)
            {
                element = AppendElement(parent, name);
                element.InnerText = value;
            }
            return element;
        }

        public static XmlElement AppendElement(XmlElement parent, string name, byte value)
        {
            return AppendElement(parent, name, value, false);
        }

        public static XmlElement AppendElement(XmlElement parent, string name, byte value, bool alwaysAppend)
        {
            XmlElement element = null;
            // Zero is treated as no value: nothing is added and null is returned, so a later
            // GetElementValue falls back to its default.
            if (value != 0 || alwaysAppend)
            {
                element = AppendElement(parent, name);
                element.InnerText = value.ToString();
            }
            return element;
        }

        public static XmlElement AppendElement(XmlElement parent, string name, short value)
        {
            return AppendElement(parent, name, value, false);
        }

        public static XmlElement AppendElement(XmlElement parent, string name, short value, bool alwaysAppend)
        {
            XmlElement element = null;
            if (value != 0 || alwaysAppend)
            {
                element = AppendElement(parent, name);
                element.InnerText = value.ToString();
            }
            return element;
        }

        public static XmlElement AppendElement(XmlElement parent, string name, int value)
        {
            return AppendElement(parent, name, value, false);
        }

        public static XmlElement AppendElement(XmlElement parent, string name, int value, bool alwaysAppend)
        {
            XmlElement element = null;
            if (value != 0 || alwaysAppend)
            {
                element = AppendElement(parent, name);
                element.InnerText = value.ToString();
            }
            return element;
        }

        public static XmlElement AppendElement(XmlElement parent, string name, float value)
        {
            return AppendElement(parent, name, value, false);
        }

        public static XmlElement AppendElement(XmlElement parent, string name, float value, bool alwaysAppend)
        {
            XmlElement element = null;
            if (value != 0 || alwaysAppend)
            {
                element = AppendElement(parent, name);
                // float and double are written with ToString in the current culture, which
                // ConvertValue parses back with the same culture.
                element.InnerText = value.ToString();
            }
            return element;
        }

        public static XmlElement AppendElement(XmlElement parent, string name, double value)
        {
            return AppendElement(parent, name, value, false);
        }

        public static XmlElement AppendElement(XmlElement parent, string name, double value, bool alwaysAppend)
        {
            XmlElement element = null;
            if (value != 0 || alwaysAppend)
            {
                element = AppendElement(parent, name);
                element.InnerText = value.ToString();
            }
            return element;
        }

        public static XmlElement AppendElement(XmlElement parent, string name, decimal value)
        {
            return AppendElement(parent, name, value, false);
        }

        public static XmlElement AppendElement(XmlElement parent, string name, decimal value, bool alwaysAppend)
        {
            XmlElement element = null;
            if (value != decimal.Zero || alwaysAppend)
            {
                element = AppendElement(parent, name);
                // decimal is written with ToString in the current culture, so any fraction
                // separator follows that culture.
                element.InnerText = value.ToString();
            }
            return element;
        }

        public static XmlElement AppendElement(XmlElement parent, string name, bool value)
        {
            return AppendElement(parent, name, value, false);
        }

        public static XmlElement AppendElement(XmlElement parent, string name, bool value, bool alwaysAppend)
        {
            XmlElement element = null;
            // false is skipped unless alwaysAppend is true, so by default only true is written, as
            // the text "True".
            if (value | alwaysAppend)
            {
                element = AppendElement(parent, name);
                element.InnerText = value.ToString();
            }
            return element;
        }

        public static XmlElement AppendElement(XmlElement parent, string name, DateTime value)
        {
            return AppendElement(parent, name, value, false);
        }

        public static XmlElement AppendElement(XmlElement parent, string name, DateTime value, bool alwaysAppend)
        {
            XmlElement element = null;
            // DateTime's default value marks no date and is skipped.
            if (value != new DateTime() || alwaysAppend)
            {
                element = AppendElement(parent, name);

                //  年月日時分秒形式で保存する
                //  短日付形式でローカライズされた環境でXMLファイル自体をExcel2003でひっぱり込むと
                //  例外が発生するため
                element.InnerText = value.ToString("yyyy/MM/dd HH:mm:ss");
            }
            return element;
        }

        public static XmlElement AppendElement(XmlElement parent, string name, Color value)
        {
            return AppendElement(parent, name, value, false);
        }

        public static XmlElement AppendElement(XmlElement parent, string name, Color value, bool alwaysAppend)
        {
            XmlElement element = null;
            // Color.Empty and transparent black both have ARGB 0 and are skipped. Other colours
            // are stored as a signed decimal integer, such as -16777216 for opaque black.
            if (value.ToArgb() != 0 || alwaysAppend)
            {
                element = AppendElement(parent, name);
                element.InnerText = value.ToArgb().ToString();
            }
            return element;
        }

        public static XmlElement AppendElement(XmlElement parent, string name, Image value)
        {
            return AppendElement(parent, name, value, false);
        }

        public static XmlElement AppendElement(XmlElement parent, string name, Image value, bool alwaysAppend)
        {
            XmlElement element = null;
            if (value != null || alwaysAppend)
            {
                element = AppendElement(parent, name);
                // With alwaysAppend, a null image is written as an empty element.
                element.InnerText = value == null ? "" : ImageToXmlText(value);
            }
            return element;
        }

        /// <summary>
        ///  画像をXML用の文字列に変換する
        /// </summary>
        /// <param name="image">変換する画像</param>
        /// <returns>変換された文字列</returns>
        public static string ImageToXmlText(Image image)
        {
            //  画像をバイナリに変換する
            var converter = new ImageConverter();
            // ImageConverter yields the image's encoded bytes, and ToHexText then doubles their
            // length as text.
            var bytes = (byte[])converter.ConvertTo(image, typeof(byte[]));

            //  バイナリを16進数テキストに変換する
            string xmlText = ConvertValue.ToHexText(bytes);

            return xmlText;
        }

        /// <summary>
        ///  XMLから読み込んだテキストを画像に変換する
        /// </summary>
        /// <param name="xmlText">読み込んだテキスト</param>
        /// <returns>画像</returns>
        public static Image XmlTextToImage(string xmlText)
        {
            //  16進数テキストをバイナリに変換する
            var converter = new ImageConverter();
            Image image = null;
            try
            {
                // Any failure, whether in hex decoding or in building the image, is swallowed and
                // returns null.
                image = converter.ConvertFrom(ConvertValue.ToBytes(xmlText)) as Image;
            }
            catch
            { }

            return image;
        }

        public static void AppendElementIsChild(XmlElement parent, XmlElement child)
        {
            // The child is attached only when it has attributes or child nodes, so empty groups
            // are left out. The child must come from the same document as parent for AppendChild
            // to accept it.
            if (child.Attributes.Count > 0 || child.ChildNodes.Count > 0)
            {
                parent.AppendChild(child);
            }
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name)
        {
            var attribute = element.OwnerDocument.CreateAttribute(name);
            // Attributes.Append replaces an existing attribute of the same name, so repeated calls
            // never leave duplicate attributes.
            element.Attributes.Append(attribute);
            return attribute;
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, string value)
        {
            return AppendAttribute(element, name, value, false);
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, string value, bool alwaysAppend)
        {
            XmlAttribute attribute = null;
            // The skipping rules match the element writers: null or empty text, zero numbers,
            // false, the default date and ARGB 0 are left out unless alwaysAppend is true, and
            // null is returned.
            if ((value != null && value.Length > 0) || alwaysAppend)
            {
                attribute = AppendAttribute(element, name);
                attribute.Value = value;
            }
            return attribute;
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, byte value)
        {
            return AppendAttribute(element, name, value, false);
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, byte value, bool alwaysAppend)
        {
            XmlAttribute attribute = null;
            // A zero byte is not written, and a later GetAttributeValue then returns the caller's
            // default.
            if (value != 0 || alwaysAppend)
            {
                attribute = AppendAttribute(element, name);
                attribute.Value = value.ToString();
            }
            return attribute;
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, short value)
        {
            return AppendAttribute(element, name, value, false);
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, short value, bool alwaysAppend)
        {
            XmlAttribute attribute = null;
            if (value != 0 || alwaysAppend)
            {
                attribute = AppendAttribute(element, name);
                attribute.Value = value.ToString();
            }
            return attribute;
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, int value)
        {
            return AppendAttribute(element, name, value, false);
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, int value, bool alwaysAppend)
        {
            XmlAttribute attribute = null;
            if (value != 0 || alwaysAppend)
            {
                attribute = AppendAttribute(element, name);
                attribute.Value = value.ToString();
            }
            return attribute;
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, float value)
        {
            return AppendAttribute(element, name, value, false);
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, float value, bool alwaysAppend)
        {
            XmlAttribute attribute = null;
            if (value != 0 || alwaysAppend)
            {
                attribute = AppendAttribute(element, name);
                // Written with ToString in the current culture, matching the culture used by the
                // attribute readers.
                attribute.Value = value.ToString();
            }
            return attribute;
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, double value)
        {
            return AppendAttribute(element, name, value, false);
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, double value, bool alwaysAppend)
        {
            XmlAttribute attribute = null;
            if (value != 0 || alwaysAppend)
            {
                attribute = AppendAttribute(element, name);
                attribute.Value = value.ToString();
            }
            return attribute;
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, decimal value)
        {
            return AppendAttribute(element, name, value, false);
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, decimal value, bool alwaysAppend)
        {
            XmlAttribute attribute = null;
            if (value != decimal.Zero || alwaysAppend)
            {
                attribute = AppendAttribute(element, name);
                attribute.Value = value.ToString();
            }
            return attribute;
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, bool value)
        {
            return AppendAttribute(element, name, value, false);
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, bool value, bool alwaysAppend)
        {
            XmlAttribute attribute = null;
            // Only true is written by default, as "True"; false needs alwaysAppend.
            if (value | alwaysAppend)
            {
                attribute = AppendAttribute(element, name);
                attribute.Value = value.ToString();
            }
            return attribute;
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, DateTime value)
        {
            return AppendAttribute(element, name, value, false);
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, DateTime value, bool alwaysAppend)
        {
            XmlAttribute attribute = null;
            if (value != new DateTime() || alwaysAppend)
            {
                attribute = AppendAttribute(element, name);

                //  年月日時分秒形式で保存する
                //ローカライズされた環境でXMLファイル自体をExcel2003でひっぱり込むと短日付の関係で
                //例外が発生する
                attribute.Value = value.ToString("yyyy/MM/dd HH:mm:ss");
            }
            return attribute;
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, Color value)
        {
            return AppendAttribute(element, name, value, false);
        }

        public static XmlAttribute AppendAttribute(XmlElement element, string name, Color value, bool alwaysAppend)
        {
            XmlAttribute attribute = null;
            if (value.ToArgb() != 0 || alwaysAppend)
            {
                attribute = AppendAttribute(element, name);
                // Stored as a signed decimal ARGB integer, which GetAttributeValue with a Color
                // default turns back into a colour.
                attribute.Value = value.ToArgb().ToString();
            }
            return attribute;
        }
    }
}
