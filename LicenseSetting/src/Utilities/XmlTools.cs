/*
 * Reads and writes XML settings documents through a standard-library XmlDocument, working one
 * level down (an element's direct children or attributes) or two levels down (element, key child,
 * value child). Writers turn typed values into text with ToString, skipping a value equal to its
 * type's default unless alwaysAppend is set. Readers turn text back through the ConvertValue
 * parsers, which use the current culture like ToString, so a missing node and a default value read
 * back the same way. Loading and saving report failures in a message box and signal them by
 * returning null or false, not by throwing. Images are stored as uppercase hex text of their
 * encoded bytes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Utilities;

public static class XmlTools
	{
		/// <summary>
		/// Only the UTF-8 declaration is added, so the caller must append the single root element
		/// before the document is valid to save or query.
		/// </summary>
		public static XmlDocument CreateXmlDocument()
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
			return xmlDocument;
		}

		/// <summary>
		/// FileMode.Open never creates the file, and any exception leaves result true, so a missing
		/// file, a bad path or a file held open by another process are all reported as read-only.
		/// </summary>
		public static bool IsFileReadOnly(string filePath)
		{
			bool result = true;
			try
			{
				FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Write);
				if (fileStream == null)
				{
					return result;
				}
				// The stream is closed at once, so the check holds the file open only for the
				// moment of the probe.
				fileStream.Close();
				result = false;
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// A missing file returns null silently, while a file that exists but fails to load shows
		/// the error with its path and also returns null, so callers must test for null either way.
		/// </summary>
		public static XmlDocument LoadXml(string filePath)
		{
			XmlDocument result = null;
			if (!File.Exists(filePath))
			{
				return result;
			}
			result = new XmlDocument();
			try
			{
				result.Load(filePath);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message+Environment.NewLine+Environment.NewLine+"ファイル名: '"+filePath+"'", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				result = null;
			}
			return result;
		}

		public static bool SaveXml(XmlDocument document, string filePath)
		{
			return SaveXml(document, filePath, createFolder: false);
		}

		/// <summary>
		/// A null document returns false without a message. Errors from creating the directory or
		/// from Save are caught, shown with the file path, and turned into false.
		/// </summary>
		public static bool SaveXml(XmlDocument document, string filePath, bool createFolder)
		{
			if (document == null)
			{
				return false;
			}
			try
			{
				// Only when createFolder is true is the parent directory made, so the plain
				// overload fails on a path whose folder does not exist yet.
				if (createFolder)
				{
					string directoryName = Path.GetDirectoryName(filePath);
					if (!Directory.Exists(directoryName))
					{
						Directory.CreateDirectory(directoryName);
					}
				}
				document.Save(filePath);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message+Environment.NewLine+Environment.NewLine+"ファイル名: '"+filePath+"'", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only direct children that are elements are checked, so text, comments and deeper
		/// descendants never match. Name includes any namespace prefix. The loop stops at the first
		/// match, and parent must not be null.
		/// </summary>
		public static bool ContainsChildElement(XmlElement parent, string name)
		{
			bool result = false;
			foreach (object node in parent.ChildNodes)
			{
				XmlElement childElement = node as XmlElement;
				if (childElement != null && childElement.Name == name)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		public static bool ContainsAttribute(XmlElement element, string name)
		{
			return element.GetAttributeNode(name) != null;
		}

		/// <summary>
		/// GetChildElement returns null for a null element, so ContainKey(null, ...) is false
		/// rather than an exception.
		/// </summary>
		public static bool ContainKey(XmlElement element, string keyName)
		{
			if (GetChildElement(element, keyName) == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks the two-level path element/keyName/valueName, where each step looks only at the
		/// first direct child with that name.
		/// </summary>
		public static bool ContainValueName(XmlElement element, string keyName, string valueName)
		{
			if (!ContainKey(element, keyName))
			{
				return false;
			}
			XmlElement keyElement = GetChildElement(element, keyName);
			if (!ContainsChildElement(keyElement, valueName))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The stored text is compared with ordinal string inequality, so "True" and "true" do not
		/// match.
		/// </summary>
		public static bool ContainValue(XmlElement element, string keyName, string valueName, string value)
		{
			if (!ContainValueName(element, keyName, valueName))
			{
				return false;
			}
			if (GetChildElement(element, keyName)[valueName].InnerText != value)
			{
				return false;
			}
			return true;
		}

		public static bool ContainAttr(XmlElement parent, string keyName, string valueName, string attrName)
		{
			if (!ContainValueName(parent, keyName, valueName))
			{
				return false;
			}
			if (!ContainsAttribute(GetChildElement(parent, keyName)[valueName], attrName))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the first direct child element named keyName, or null for a null parent or no
		/// match. Every key and value lookup in this class goes through it, so all of them see only
		/// the first of any duplicates.
		/// </summary>
		public static XmlElement GetChildElement(XmlElement parentElement, string keyName)
		{
			if (parentElement == null)
			{
				return null;
			}
			if (!ContainsChildElement(parentElement, keyName))
			{
				return null;
			}
			return parentElement[keyName];
		}

		/// <summary>
		/// The typed getters fix the default to the type's zero value, false, "", default(DateTime)
		/// or Color.Empty, matching what the writers skip, so a value that was never written reads
		/// back as that default.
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
			return GetElementValue(parent, name, 0.0);
		}

		public static decimal GetElementValueDecimal(XmlElement parent, string name)
		{
			return GetElementValue(parent, name, 0m);
		}

		public static bool GetElementValueBoolean(XmlElement parent, string name)
		{
			return GetElementValue(parent, name, defaultValue: false);
		}

		public static DateTime GetElementValueDate(XmlElement parent, string name)
		{
			return GetElementValue(parent, name, default(DateTime));
		}

		public static Color GetElementValueColor(XmlElement parent, string name)
		{
			return GetElementValue(parent, name, Color.Empty);
		}

		/// <summary>
		/// Returns null when the child is missing or its text cannot be decoded. parent is used
		/// outside the try block, so a null parent still throws.
		/// </summary>
		public static Image GetElementValueImage(XmlElement parent, string name)
		{
			Image result = null;
			if (!ContainsChildElement(parent, name))
			{
				return result;
			}
			try
			{
				result = XmlTextToImage(parent[name].InnerText);
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// defaultValue is returned only when the child element is absent. An empty element returns
		/// "" here, and in the typed overloads below an empty or unparsable element returns the
		/// parser's default instead.
		/// </summary>
		public static string GetElementValue(XmlElement parent, string name, string defaultValue)
		{
			if (!ContainsChildElement(parent, name))
			{
				return defaultValue;
			}
			return parent[name].InnerText;
		}

		public static byte GetElementValue(XmlElement parent, string name, byte defaultValue)
		{
			if (!ContainsChildElement(parent, name))
			{
				return defaultValue;
			}
			return ConvertValue.ToByte(parent[name].InnerText);
		}

		public static short GetElementValue(XmlElement parent, string name, short defaultValue)
		{
			if (!ContainsChildElement(parent, name))
			{
				return defaultValue;
			}
			return ConvertValue.ToShort(parent[name].InnerText);
		}

		/// <summary>
		/// For example, a call with defaultValue 5 returns 5 when Count is absent, but returns 0
		/// for &lt;Count/&gt; or &lt;Count&gt;abc&lt;/Count&gt;, because ConvertValue.ToInt maps
		/// bad text to 0.
		/// </summary>
		public static int GetElementValue(XmlElement parent, string name, int defaultValue)
		{
			if (!ContainsChildElement(parent, name))
			{
				return defaultValue;
			}
			return ConvertValue.ToInt(parent[name].InnerText);
		}

		public static float GetElementValue(XmlElement parent, string name, float defaultValue)
		{
			if (!ContainsChildElement(parent, name))
			{
				return defaultValue;
			}
			return ConvertValue.ToFloat(parent[name].InnerText);
		}

		public static double GetElementValue(XmlElement parent, string name, double defaultValue)
		{
			if (!ContainsChildElement(parent, name))
			{
				return defaultValue;
			}
			return ConvertValue.ToDouble(parent[name].InnerText);
		}

		public static decimal GetElementValue(XmlElement parent, string name, decimal defaultValue)
		{
			if (!ContainsChildElement(parent, name))
			{
				return defaultValue;
			}
			return ConvertValue.ToDecimal(parent[name].InnerText);
		}

		public static bool GetElementValue(XmlElement parent, string name, bool defaultValue)
		{
			if (!ContainsChildElement(parent, name))
			{
				return defaultValue;
			}
			return ConvertValue.ToBool(parent[name].InnerText);
		}

		public static DateTime GetElementValue(XmlElement parent, string name, DateTime defaultValue)
		{
			if (!ContainsChildElement(parent, name))
			{
				return defaultValue;
			}
			// ConvertValue.ToDate gives DateTime.MinValue for bad text, which equals
			// default(DateTime), so a bad date and a missing one cannot be told apart when the
			// default overload is used.
			return ConvertValue.ToDate(parent[name].InnerText);
		}

		public static Color GetElementValue(XmlElement parent, string name, Color defaultValue)
		{
			if (!ContainsChildElement(parent, name))
			{
				return defaultValue;
			}
			// The text is read as a signed ARGB integer, and "0" or non-numeric text gives
			// Color.Empty whatever defaultValue was passed.
			return ConvertValue.ToColor(parent[name].InnerText);
		}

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
			return GetAttributeValue(parent, name, 0.0);
		}

		public static decimal GetAttributeValueDecimal(XmlElement parent, string name)
		{
			return GetAttributeValue(parent, name, 0m);
		}

		public static bool GetAttributeValueBoolean(XmlElement parent, string name)
		{
			return GetAttributeValue(parent, name, defaultValue: false);
		}

		public static DateTime GetAttributeValueDate(XmlElement parent, string name)
		{
			return GetAttributeValue(parent, name, default(DateTime));
		}

		public static Color GetAttributeValueColor(XmlElement parent, string name)
		{
			return GetAttributeValue(parent, name, Color.Empty);
		}

		/// <summary>
		/// The attribute readers follow the same rule as the element readers: defaultValue only for
		/// a missing attribute, the parser's default for an empty or bad value. element must not be
		/// null.
		/// </summary>
		public static string GetAttributeValue(XmlElement element, string name, string defaultValue)
		{
			XmlAttribute attributeNode = element.GetAttributeNode(name);
			if (attributeNode == null)
			{
				return defaultValue;
			}
			return attributeNode.Value;
		}

		public static byte GetAttributeValue(XmlElement element, string name, byte defaultValue)
		{
			XmlAttribute attributeNode = element.GetAttributeNode(name);
			if (attributeNode == null)
			{
				return defaultValue;
			}
			return ConvertValue.ToByte(attributeNode.Value);
		}

		public static short GetAttributeValue(XmlElement element, string name, short defaultValue)
		{
			XmlAttribute attributeNode = element.GetAttributeNode(name);
			if (attributeNode == null)
			{
				return defaultValue;
			}
			return ConvertValue.ToShort(attributeNode.Value);
		}

		public static int GetAttributeValue(XmlElement element, string name, int defaultValue)
		{
			XmlAttribute attributeNode = element.GetAttributeNode(name);
			if (attributeNode == null)
			{
				return defaultValue;
			}
			return ConvertValue.ToInt(attributeNode.Value);
		}

		public static float GetAttributeValue(XmlElement element, string name, float defaultValue)
		{
			XmlAttribute attributeNode = element.GetAttributeNode(name);
			if (attributeNode == null)
			{
				return defaultValue;
			}
			return ConvertValue.ToFloat(attributeNode.Value);
		}

		public static double GetAttributeValue(XmlElement element, string name, double defaultValue)
		{
			XmlAttribute attributeNode = element.GetAttributeNode(name);
			if (attributeNode == null)
			{
				return defaultValue;
			}
			return ConvertValue.ToDouble(attributeNode.Value);
		}

		public static decimal GetAttributeValue(XmlElement element, string name, decimal defaultValue)
		{
			XmlAttribute attributeNode = element.GetAttributeNode(name);
			if (attributeNode == null)
			{
				return defaultValue;
			}
			return ConvertValue.ToDecimal(attributeNode.Value);
		}

		public static bool GetAttributeValue(XmlElement element, string name, bool defaultValue)
		{
			XmlAttribute attributeNode = element.GetAttributeNode(name);
			if (attributeNode == null)
			{
				return defaultValue;
			}
			return ConvertValue.ToBool(attributeNode.Value);
		}

		public static DateTime GetAttributeValue(XmlElement element, string name, DateTime defaultValue)
		{
			XmlAttribute attributeNode = element.GetAttributeNode(name);
			if (attributeNode == null)
			{
				return defaultValue;
			}
			return ConvertValue.ToDate(attributeNode.Value);
		}

		public static Color GetAttributeValue(XmlElement element, string name, Color defaultValue)
		{
			XmlAttribute attributeNode = element.GetAttributeNode(name);
			if (attributeNode == null)
			{
				return defaultValue;
			}
			// This repeats ConvertValue.ToColor inline. Written colours are negative for opaque
			// alpha, so "-16777216" (0xFF000000) gives opaque black, while 0 or bad text gives
			// Color.Empty.
			int argb = ConvertValue.ToInt(attributeNode.Value);
			if (argb == 0)
			{
				return Color.Empty;
			}
			return Color.FromArgb(argb);
		}

		/// <summary>
		/// ContainValueName and the indexers both take the first matching child at each level, so
		/// the guard checks the same element that is read.
		/// </summary>
		public static string GetValue(XmlElement element, string keyName, string valueName, string defaultValue)
		{
			if (!ContainValueName(element, keyName, valueName))
			{
				return defaultValue;
			}
			return element[keyName][valueName].InnerText;
		}

		/// <summary>
		/// Reads the attribute from the first value element under the first key element, returning
		/// defaultAttr if any of the three is absent.
		/// </summary>
		public static string GetAttr(XmlElement element, string keyName, string valueName, string attrName, string defaultAttr)
		{
			if (!ContainAttr(element, keyName, valueName, attrName))
			{
				return defaultAttr;
			}
			return element[keyName][valueName].Attributes[attrName].Value;
		}

		/// <summary>
		/// Missing key elements are created under element. With add true a new value element is
		/// appended even when one exists. For example, writing Width "800" then "1024" with add
		/// true leaves two Width children, and GetValue still returns "800". doc must own element,
		/// or appending the new nodes fails. A null element makes the call do nothing.
		/// </summary>
		public static void SetValue(ref XmlElement element, ref XmlDocument doc, string keyName, string valueName, string value, bool add)
		{
			if (element == null)
			{
				return;
			}
			XmlElement keyElement = GetChildElement(element, keyName);
			if (keyElement == null)
			{
				keyElement = doc.CreateElement(keyName);
				element.AppendChild(keyElement);
			}
			XmlElement valueElement = GetChildElement(keyElement, valueName);
			// The non-short-circuit | evaluates both sides, which is harmless here because the
			// first is a plain comparison.
			if (valueElement == null | add)
			{
				valueElement = doc.CreateElement(valueName);
				valueElement.InnerText = value;
				keyElement.AppendChild(valueElement);
			}
			else
			{
				valueElement.InnerText = value;
			}
		}

		/// <summary>
		/// Creates the key and value elements if they are missing, the value element with no text.
		/// Then it adds the attribute or overwrites the existing one, so repeated calls never
		/// duplicate it.
		/// </summary>
		public static void SetAttr(ref XmlElement element, ref XmlDocument doc, string keyName, string valueName, string attrName, string attr)
		{
			if (element == null)
			{
				return;
			}
			XmlElement keyElement = GetChildElement(element, keyName);
			if (keyElement == null)
			{
				keyElement = doc.CreateElement(keyName);
				element.AppendChild(keyElement);
			}
			XmlElement valueElement = GetChildElement(keyElement, valueName);
			if (valueElement == null)
			{
				valueElement = doc.CreateElement(valueName);
				keyElement.AppendChild(valueElement);
			}
			XmlAttribute xmlAttribute = valueElement.GetAttributeNode(attrName);
			if (xmlAttribute == null)
			{
				xmlAttribute = doc.CreateAttribute(attrName);
				valueElement.Attributes.Append(xmlAttribute);
			}
			xmlAttribute.Value = attr;
		}

		/// <summary>
		/// The element comes from parent's own document, so it can be appended without import. A
		/// same-named child is never replaced; a second call adds a sibling.
		/// </summary>
		public static XmlElement AppendElement(XmlElement parent, string name)
		{
			XmlElement xmlElement = parent.OwnerDocument.CreateElement(name);
			parent.AppendChild(xmlElement);
			return xmlElement;
		}

		public static XmlElement AppendElement(XmlElement parent, string name, string value)
		{
			return AppendElement(parent, name, value, alwaysAppend: false);
		}

		/// <summary>
		/// Null or empty text is skipped unless alwaysAppend is true. A skipped write returns null,
		/// so callers that go on using the result must check it.
		/// </summary>
		public static XmlElement AppendElement(XmlElement parent, string name, string value, bool alwaysAppend)
		{
			XmlElement result = null;
			if ((value != null && value.Length > 0) || alwaysAppend)
			{
				result = AppendElement(parent, name);
				result.InnerText = value;
			}
			return result;
		}

		public static XmlElement AppendElement(XmlElement parent, string name, byte value)
		{
			return AppendElement(parent, name, value, alwaysAppend: false);
		}

		/// <summary>
		/// The numeric overloads skip zero unless alwaysAppend is set. ToString uses the current
		/// culture, so a decimal 1.5 may be written as "1,5", which the matching ConvertValue
		/// parser reads back only under a culture with the same separator.
		/// </summary>
		public static XmlElement AppendElement(XmlElement parent, string name, byte value, bool alwaysAppend)
		{
			XmlElement result = null;
			if (value != 0 || alwaysAppend)
			{
				result = AppendElement(parent, name);
				result.InnerText = value.ToString();
			}
			return result;
		}

		public static XmlElement AppendElement(XmlElement parent, string name, short value)
		{
			return AppendElement(parent, name, value, alwaysAppend: false);
		}

		public static XmlElement AppendElement(XmlElement parent, string name, short value, bool alwaysAppend)
		{
			XmlElement result = null;
			if (value != 0 || alwaysAppend)
			{
				result = AppendElement(parent, name);
				result.InnerText = value.ToString();
			}
			return result;
		}

		public static XmlElement AppendElement(XmlElement parent, string name, int value)
		{
			return AppendElement(parent, name, value, alwaysAppend: false);
		}

		public static XmlElement AppendElement(XmlElement parent, string name, int value, bool alwaysAppend)
		{
			XmlElement result = null;
			if (value != 0 || alwaysAppend)
			{
				result = AppendElement(parent, name);
				result.InnerText = value.ToString();
			}
			return result;
		}

		public static XmlElement AppendElement(XmlElement parent, string name, float value)
		{
			return AppendElement(parent, name, value, alwaysAppend: false);
		}

		public static XmlElement AppendElement(XmlElement parent, string name, float value, bool alwaysAppend)
		{
			XmlElement result = null;
			if (value != 0f || alwaysAppend)
			{
				result = AppendElement(parent, name);
				result.InnerText = value.ToString();
			}
			return result;
		}

		public static XmlElement AppendElement(XmlElement parent, string name, double value)
		{
			return AppendElement(parent, name, value, alwaysAppend: false);
		}

		public static XmlElement AppendElement(XmlElement parent, string name, double value, bool alwaysAppend)
		{
			XmlElement result = null;
			if (value != 0.0 || alwaysAppend)
			{
				result = AppendElement(parent, name);
				result.InnerText = value.ToString();
			}
			return result;
		}

		public static XmlElement AppendElement(XmlElement parent, string name, decimal value)
		{
			return AppendElement(parent, name, value, alwaysAppend: false);
		}

		public static XmlElement AppendElement(XmlElement parent, string name, decimal value, bool alwaysAppend)
		{
			XmlElement result = null;
			if (value != 0m || alwaysAppend)
			{
				result = AppendElement(parent, name);
				result.InnerText = value.ToString();
			}
			return result;
		}

		public static XmlElement AppendElement(XmlElement parent, string name, bool value)
		{
			return AppendElement(parent, name, value, alwaysAppend: false);
		}

		public static XmlElement AppendElement(XmlElement parent, string name, bool value, bool alwaysAppend)
		{
			XmlElement result = null;
			// false is written only with alwaysAppend. true is written as "True", which
			// bool.TryParse accepts, so it reads back.
			if (value | alwaysAppend)
			{
				result = AppendElement(parent, name);
				result.InnerText = value.ToString();
			}
			return result;
		}

		public static XmlElement AppendElement(XmlElement parent, string name, DateTime value)
		{
			return AppendElement(parent, name, value, alwaysAppend: false);
		}

		/// <summary>
		/// default(DateTime) counts as unset and is skipped. The format drops fractions of a second
		/// and DateTimeKind, and in a custom format "/" and ":" are replaced by the current
		/// culture's separators before DateTime.TryParse reads the text back.
		/// </summary>
		public static XmlElement AppendElement(XmlElement parent, string name, DateTime value, bool alwaysAppend)
		{
			XmlElement result = null;
			if (!value.Equals(default(DateTime)) || alwaysAppend)
			{
				result = AppendElement(parent, name);
				result.InnerText = value.ToString("yyyy/MM/dd HH:mm:ss");
			}
			return result;
		}

		public static XmlElement AppendElement(XmlElement parent, string name, Color value)
		{
			return AppendElement(parent, name, value, alwaysAppend: false);
		}

		/// <summary>
		/// ToArgb is 0 both for Color.Empty and for transparent black, so both are skipped. Only
		/// the integer is stored, so a named colour such as Color.Red is written as -65536 and
		/// reads back as an unnamed colour with the same ARGB value.
		/// </summary>
		public static XmlElement AppendElement(XmlElement parent, string name, Color value, bool alwaysAppend)
		{
			XmlElement result = null;
			if (value.ToArgb() != 0 || alwaysAppend)
			{
				result = AppendElement(parent, name);
				result.InnerText = value.ToArgb().ToString();
			}
			return result;
		}

		public static XmlElement AppendElement(XmlElement parent, string name, Image value)
		{
			return AppendElement(parent, name, value, alwaysAppend: false);
		}

		/// <summary>
		/// With alwaysAppend and a null image an empty element is written. Reading it back gives
		/// the converter an empty byte array, and XmlTextToImage swallows any exception this raises
		/// and returns null.
		/// </summary>
		public static XmlElement AppendElement(XmlElement parent, string name, Image value, bool alwaysAppend)
		{
			XmlElement result = null;
			if (value != null || alwaysAppend)
			{
				result = AppendElement(parent, name);
				result.InnerText = value == null ? "" : ImageToXmlText(value);
			}
			return result;
		}

		/// <summary>
		/// ImageConverter gives the image's encoded bytes, and ToHexText writes two characters per
		/// byte, so a 1,000-byte image becomes 2,000 characters of text.
		/// </summary>
		public static string ImageToXmlText(Image image)
		{
			ImageConverter imageConverter = new ImageConverter();
			return ConvertValue.ToHexText((byte[])imageConverter.ConvertTo(image, typeof(byte[])));
		}

		/// <summary>
		/// ToBytes throws on characters that are not hex and on odd-length text (for "ABC" the
		/// second pair starts past the end), and either error is caught here, so bad text yields
		/// null.
		/// </summary>
		public static Image XmlTextToImage(string xmlText)
		{
			ImageConverter imageConverter = new ImageConverter();
			Image result = null;
			try
			{
				result = imageConverter.ConvertFrom(ConvertValue.ToBytes(xmlText)) as Image;
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Attaches child only if something was written into it. Text counts as a child node, so an
		/// element built with the skipping AppendElement or AppendAttribute overloads is dropped
		/// only when every value was a default. child must belong to parent's document.
		/// </summary>
		public static void AppendElementIsChild(XmlElement parent, XmlElement child)
		{
			if (child.Attributes.Count != 0 || child.ChildNodes.Count != 0)
			{
				parent.AppendChild(child);
			}
		}

		/// <summary>
		/// Created from element's own document. Appending to an attribute collection that already
		/// holds the same name replaces that attribute, so an element never carries the name twice.
		/// </summary>
		public static XmlAttribute AppendAttribute(XmlElement element, string name)
		{
			XmlAttribute xmlAttribute = element.OwnerDocument.CreateAttribute(name);
			element.Attributes.Append(xmlAttribute);
			return xmlAttribute;
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, string value)
		{
			return AppendAttribute(element, name, value, alwaysAppend: false);
		}

		/// <summary>
		/// Null or empty values are skipped unless alwaysAppend is true, and a skipped write
		/// returns null. The typed overloads below use the same zero, false, default(DateTime) and
		/// zero-ARGB rules, and the same current-culture text, as the element writers.
		/// </summary>
		public static XmlAttribute AppendAttribute(XmlElement element, string name, string value, bool alwaysAppend)
		{
			XmlAttribute result = null;
			if ((value != null && value.Length > 0) || alwaysAppend)
			{
				result = AppendAttribute(element, name);
				result.Value = value;
			}
			return result;
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, byte value)
		{
			return AppendAttribute(element, name, value, alwaysAppend: false);
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, byte value, bool alwaysAppend)
		{
			XmlAttribute result = null;
			if (value != 0 || alwaysAppend)
			{
				result = AppendAttribute(element, name);
				result.Value = value.ToString();
			}
			return result;
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, short value)
		{
			return AppendAttribute(element, name, value, alwaysAppend: false);
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, short value, bool alwaysAppend)
		{
			XmlAttribute result = null;
			if (value != 0 || alwaysAppend)
			{
				result = AppendAttribute(element, name);
				result.Value = value.ToString();
			}
			return result;
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, int value)
		{
			return AppendAttribute(element, name, value, alwaysAppend: false);
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, int value, bool alwaysAppend)
		{
			XmlAttribute result = null;
			if (value != 0 || alwaysAppend)
			{
				result = AppendAttribute(element, name);
				result.Value = value.ToString();
			}
			return result;
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, float value)
		{
			return AppendAttribute(element, name, value, alwaysAppend: false);
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, float value, bool alwaysAppend)
		{
			XmlAttribute result = null;
			if (value != 0f || alwaysAppend)
			{
				result = AppendAttribute(element, name);
				result.Value = value.ToString();
			}
			return result;
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, double value)
		{
			return AppendAttribute(element, name, value, alwaysAppend: false);
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, double value, bool alwaysAppend)
		{
			XmlAttribute result = null;
			if (value != 0.0 || alwaysAppend)
			{
				result = AppendAttribute(element, name);
				result.Value = value.ToString();
			}
			return result;
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, decimal value)
		{
			return AppendAttribute(element, name, value, alwaysAppend: false);
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, decimal value, bool alwaysAppend)
		{
			XmlAttribute result = null;
			if (value != 0m || alwaysAppend)
			{
				result = AppendAttribute(element, name);
				result.Value = value.ToString();
			}
			return result;
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, bool value)
		{
			return AppendAttribute(element, name, value, alwaysAppend: false);
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, bool value, bool alwaysAppend)
		{
			XmlAttribute result = null;
			if (value | alwaysAppend)
			{
				result = AppendAttribute(element, name);
				result.Value = value.ToString();
			}
			return result;
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, DateTime value)
		{
			return AppendAttribute(element, name, value, alwaysAppend: false);
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, DateTime value, bool alwaysAppend)
		{
			XmlAttribute result = null;
			if (!value.Equals(default(DateTime)) || alwaysAppend)
			{
				result = AppendAttribute(element, name);
				result.Value = value.ToString("yyyy/MM/dd HH:mm:ss");
			}
			return result;
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, Color value)
		{
			return AppendAttribute(element, name, value, alwaysAppend: false);
		}

		public static XmlAttribute AppendAttribute(XmlElement element, string name, Color value, bool alwaysAppend)
		{
			XmlAttribute result = null;
			if (value.ToArgb() != 0 || alwaysAppend)
			{
				result = AppendAttribute(element, name);
				result.Value = value.ToArgb().ToString();
			}
			return result;
		}

		/// <summary>
		/// Only the first key element with that name is removed, so duplicates made by SetValue or
		/// AppendElement survive one call. A null element or a missing key does nothing.
		/// </summary>
		public static void DeleteKey(ref XmlElement element, string keyName)
		{
			if (element == null)
			{
				return;
			}
			if (!ContainKey(element, keyName))
			{
				return;
			}
			XmlNode xmlNode = GetChildElement(element, keyName);
			element.RemoveChild(xmlNode);
		}

		/// <summary>
		/// A null element or a missing key or value does nothing, because ContainValueName returns
		/// false for them. Only the first matching value element is removed, and the key element is
		/// left in place even when it becomes empty.
		/// </summary>
		public static void DeleteValue(ref XmlElement element, string keyName, string valueName)
		{
			if (ContainValueName(element, keyName, valueName))
			{
				XmlElement keyElement = GetChildElement(element, keyName);
				keyElement.RemoveChild(keyElement[valueName]);
			}
		}
	}
