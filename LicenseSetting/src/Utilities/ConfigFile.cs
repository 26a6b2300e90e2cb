/*
 * Keeps one XML configuration document in memory for a single file path and offers typed reads and
 * writes of values and attributes, addressed by key name and value name, handing the tree work to
 * XmlTools. The constructor splits the path, loads the document or builds one with a lone
 * configuration root, and only then hooks the document's change, insert and remove events. Those
 * handlers clear _saved, and Save checks that flag so the file is written only after a change.
 * Callers must call Save before Dispose, because disposing only drops the document references and
 * never writes.
 */
using System;
using System.Xml;
using System.IO;

namespace Utilities
{
    /// <summary>
    /// 读写XML文件
    /// </summary>
    public class ConfigFile : IDisposable
    {
        #region Members
        /// <summary>
        /// Set by Dispose(bool) whether or not disposing is true, so a second call skips the
        /// cleanup branch.
        /// </summary>
        protected bool _disposed = false;             // 对象已被释放
        protected XmlDocument _xmlDocument = null;    // xml文档
        /// <summary>
        /// Passed by ref to XmlTools writers and deleters, so those calls may replace the root
        /// reference held here.
        /// </summary>
        protected XmlElement _xmlRoot = null;         // 根节点

        // 文件
        protected string _folderPath = "";  // 文件夹路径
        protected string _fileName = "";    // 文件名
        protected string _filePath = "";    // 文件名（含目录）

        //保存标志
        protected bool _saved = true;     // 已保存数据

        /// <summary>
        /// These stay empty strings when the constructor gets a null or empty path.
        /// </summary>
        public string FolderPath => _folderPath;
        public string FileName => _fileName;
        public string FilePath => _filePath;

        #endregion

        #region 构造和释放

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public ConfigFile(string filePath)
        {
            // On this early return no document is loaded and no handlers are attached, and Save
            // and Load do nothing because _filePath stays empty.
            if (filePath == null || filePath.Length == 0)
                return;

            _filePath = filePath;
            _folderPath = Path.GetDirectoryName(filePath);
            _fileName = Path.GetFileName(filePath);

            // load file
            Load();

            // 添加节点改变事件
            _xmlDocument.NodeChanged += new XmlNodeChangedEventHandler(xmlDocument_NodeChanged);
            // Subscribing after Load means that appending the root of a freshly built document
            // does not mark it unsaved, so a new empty configuration is not written until
            // something is actually set or deleted.
            _xmlDocument.NodeInserted += new XmlNodeChangedEventHandler(xmlDocument_NodeInserted);
            _xmlDocument.NodeRemoved += new XmlNodeChangedEventHandler(xmlDocument_NodeRemoved);
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this._disposed)
            {
                if (disposing)
                {
                    // Only references are dropped here; unsaved changes are lost, and the event
                    // handlers stay attached to the old document.
                    _xmlDocument = null;
                    _xmlRoot = null;
                }
            }
            _disposed = true;
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region 文件

        /// <summary>
        /// 加载文件
        /// </summary>
        protected void Load()
        {
            if (_filePath.Length == 0)
                return;

            // 加载配置
            _xmlDocument = XmlTools.LoadXml(_filePath);

            // When LoadXml returns null, a new document is built whose only node is a
            // configuration element, and that element becomes the root used by every query.
            if (_xmlDocument == null)
            {
                _xmlDocument = XmlTools.CreateXmlDocument();

                // 创建根节点
                _xmlRoot = _xmlDocument.CreateElement("configuration");
                _xmlDocument.AppendChild(_xmlRoot);
            }
            else
            {
                _xmlRoot = _xmlDocument.DocumentElement;
            }

            // Reloading resets the flag, so earlier in-memory edits no longer count as pending.
            _saved = true;
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        public void Save()
        {
            if (_filePath.Length == 0 || _saved)
                return;

            // The flag is cleared only on a true result, so after a failed write the next Save
            // tries again.
            if (XmlTools.SaveXml(_xmlDocument, _filePath, true))
                _saved = true;
        }

        #endregion

        #region 查询接口

        /// <summary>
        /// 是否含有指定键值的节点
        /// </summary>
        public bool ContainKey(string keyName)
        {
            return XmlTools.ContainKey(_xmlRoot, keyName);
        }

        /// <summary>
        /// 判断key下是否含有指定输入值名称的指送
        /// </summary>
        public bool ContainValueName(string keyName, string valueName)
        {
            return XmlTools.ContainValueName(_xmlRoot, keyName, valueName);
        }

        /// <summary>
        /// 判断key下是否含有指定值
        /// </summary>
        public bool ContainValue(string keyName, string valueName, string value)
        {
            return XmlTools.ContainValue(_xmlRoot, keyName, valueName, value);
        }

        /// <summary>
        /// 判断 valueName 是否含有对应的attr
        /// </summary>
        public bool ContainAttr(string keyName, string valueName, string attrName)
        {
            return XmlTools.ContainAttr(_xmlRoot, keyName, valueName, attrName);
        }

        #endregion

        #region 读写配置项

        /// <summary>
        /// 删除键
        /// </summary>
        public void DeleteKey(string keyName)
        {
            XmlTools.DeleteKey(ref _xmlRoot, keyName);
        }

        /// <summary>
        /// 删除键值
        /// </summary>
        public void DeleteValue(string keyName, string valueName)
        {
            XmlTools.DeleteValue(ref _xmlRoot, keyName, valueName);
        }

        /// <summary>
        /// 根据输入值名称获取键值
        /// </summary>
        public string GetValue(string keyName, string valueName, string defaultValue)
        {
            // A missing value name returns defaultValue at once, without asking GetValue.
            if (XmlTools.ContainValueName(_xmlRoot, keyName, valueName) == false)
                return defaultValue;

            return XmlTools.GetValue(_xmlRoot, keyName, valueName, defaultValue);
        }

        public int GetValue(string keyName, string valueName, int defaultValue)
        {
            int value = defaultValue;
            // The default is passed as text so that a missing entry parses back to it. If the
            // stored text does not parse, as for stored "abc", the result is defaultValue.
            if (!int.TryParse(GetValue(keyName, valueName, defaultValue.ToString()), out value)) value = defaultValue;
            return value;
        }

        public bool GetValue(string keyName, string valueName, bool defaultValue)
        {
            bool value = defaultValue;
            // bool.ToString gives "True" or "False", which TryParse reads back without regard to
            // case. Unparsable text yields defaultValue.
            if (!bool.TryParse(GetValue(keyName, valueName, defaultValue.ToString()), out value)) value = defaultValue;
            return value;
        }

        /// <summary>
        /// 根据输入值名称获属性
        /// </summary>
        public string GetAttr(string keyName, string valueName, string attrName, string defaultAttr)
        {
            return XmlTools.GetAttr(_xmlRoot, keyName, valueName, attrName, defaultAttr);
        }

        public int GetAttr(string keyName, string valueName, string attrName, int defaultAttr)
        {
            int attr = defaultAttr;
            // As with the int GetValue, a missing attribute parses from defaultAttr's text, and
            // unparsable text gives defaultAttr too.
            if (!int.TryParse(GetAttr(keyName, valueName, attrName, defaultAttr.ToString()), out attr)) attr = defaultAttr;
            return attr;
        }

        public bool GetAttr(string keyName, string valueName, string attrName, bool defaultAttr)
        {
            bool attr = defaultAttr;
            // Unparsable attribute text gives defaultAttr.
            if (!bool.TryParse(GetAttr(keyName, valueName, attrName, defaultAttr.ToString()), out attr)) attr = defaultAttr;
            return attr;
        }

        /// <summary>
        /// 序列化保存键值
        /// </summary>
        public void SetValue(string keyName, string valueName, string value, bool add)
        {
            // The document goes by ref alongside the root so XmlTools can create nodes with it.
            // The resulting insert or change events mark the file unsaved.
            XmlTools.SetValue(ref _xmlRoot, ref _xmlDocument, keyName, valueName, value, add);
        }

        public void SetValue(string keyName, string valueName, string value)
        {
            // Every typed SetValue overload ends here with add set to false.
            SetValue(keyName, valueName, value, false);
        }

        public void SetValue(string keyName, string valueName, int value)
        {
            // Stored as the ToString text, which the int GetValue reads back with int.TryParse.
            SetValue(keyName, valueName, value.ToString());
        }

        public void SetValue(string keyName, string valueName, bool value)
        {
            // Stored as "True" or "False", the form the bool GetValue reads back.
            SetValue(keyName, valueName, value.ToString());
        }

        /// <summary>
        /// 设置值名称对应的属性
        /// </summary>
        public void SetAttr(string keyName, string valueName, string attrName, string attr)
        {
            // Like SetValue, any node this creates or changes raises a document event that clears
            // _saved.
            XmlTools.SetAttr(ref _xmlRoot, ref _xmlDocument, keyName, valueName, attrName, attr);
        }

        public void SetAttr(string keyName, string valueName, string attrName, int attr)
        {
            // Stored as the ToString text, which the int GetAttr parses back.
            SetAttr(keyName, valueName, attrName, attr.ToString());
        }

        public void SetAttr(string keyName, string valueName, string attrName, bool attr)
        {
            // Stored as "True" or "False", which the bool GetAttr parses back.
            SetAttr(keyName, valueName, attrName, attr.ToString());
        }

        #endregion

        #region 节点改变事件

        /// <summary>
        /// 节点改变
        /// </summary>
        private void xmlDocument_NodeChanged(object sender, XmlNodeChangedEventArgs e)
        {
            // Any change to a node's value marks the document as needing a save.
            _saved = false;
        }

        /// <summary>
        /// 节点插入
        /// </summary>
        private void xmlDocument_NodeInserted(object sender, XmlNodeChangedEventArgs e)
        {
            // Each node insertion, such as a new key, value or attribute, marks the document
            // unsaved.
            _saved = false;
        }

        /// <summary>
        /// 节点移除
        /// </summary>
        private void xmlDocument_NodeRemoved(object sender, XmlNodeChangedEventArgs e)
        {
            // Deletions through DeleteKey or DeleteValue reach here, so removing an entry also
            // makes Save write the file.
            _saved = false;
        }
        #endregion
    }
}
