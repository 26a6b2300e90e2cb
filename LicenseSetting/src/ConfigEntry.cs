/*
 * Reads the XML settings file that sits in the startup folder and shares the executable's name
 * with a .config extension. It turns the file into a product name, a single license type and a
 * list of ProductInfo entries built from numbered Product sections. Load must run before the
 * properties are used, because it creates the list, and it reports failure with an error box and a
 * false result.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Utilities;

/// <summary>
/// 設定ファイルロードクラス
/// </summary>
public class ConfigEntry
{
    /// <summary>
    /// エンジンモードの定義
    /// </summary>
    public enum TargetPlatforms { x86, x64 }
    /// <summary>
    /// ライセンスタイプの定義
    /// </summary>
    public enum LicenseTypes { None, Online, USB, LicenseID }

    // 製品情報リスト
    List<ProductInfo> _productInfos;
    string _productName = "";
    /// <summary>
    /// This stays Online until Load reads a license type from the file, so it is also the value
    /// when the file is missing.
    /// </summary>
    LicenseTypes _licenseType = LicenseTypes.Online;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ConfigEntry()
    {
    }

    /// <summary>
    /// 設定ファイル読み込み
    /// </summary>
    public bool Load()
    {
        bool ret = false;

        _productInfos = new List<ProductInfo>();

        // For an executable named LicenseSetting.exe this gives LicenseSetting.config.
        string configFileName = Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath) + ".config";
        string fileName = Path.Combine(Application.StartupPath, configFileName);

        if (File.Exists(fileName))
        {
            ConfigFile cfg = new ConfigFile(fileName);

            _productName = cfg.GetAttr("ProductInfo", "ProductName", "Value", "ソフトウェア");

            /// ライセンスタイプ
            string lt = cfg.GetAttr("ProductInfo", "LicenseType", "Value", "");
            // Matching is exact and case-sensitive against the enum names, so empty text, None or
            // any other value falls back to Online.
            if (lt == LicenseTypes.USB.ToString())
            {
                _licenseType = LicenseTypes.USB;
            }
            else if (lt == LicenseTypes.LicenseID.ToString())
            {
                _licenseType = LicenseTypes.LicenseID;
            }
            else
            {
                _licenseType = LicenseTypes.Online;
            }

            // Reads at most ten sections, Product1 through Product10, and stops at the first
            // missing one: with Product1, Product2 and Product4 present, only two products load.
            for (int i = 1; i <= 10; i++)
            {
                string module = "Product" + i.ToString();
                if (!cfg.ContainKey(module))
                {
                    break;
                }

                // Each entry receives the license type resolved above, so this loop must run after
                // that step.
                _productInfos.Add(new ProductInfo(cfg, module, _licenseType));
            }
            cfg.Dispose();
        }

        // A missing file and a file without a Product1 section both leave the list empty and end
        // up here.
        if (_productInfos.Count != 0)
        {
            ret = true;
        }
        else
        {
            string msg = "'" + configFileName + "' が存在しないか、内容が不正です。";
            MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        return ret;
    }

    /// <summary>
    /// Mode制御ファイル存在チェック
    /// </summary>
    bool IsModeControlFileExists(string fileName)
    {
        bool isExists = false;

        try
        {
            string fname = Path.Combine(Application.StartupPath, fileName);

            if (File.Exists(fname))
            {
                isExists = true;
            }

        }
        catch
        {
        }

        return isExists;
    }

    public string ProductName
    {
        get { return _productName; }
    }

    public LicenseTypes LicenseType
    {
        get { return _licenseType; }
    }

    public List<ProductInfo> ProductInfos
    {
        get { return _productInfos; }
    }
}
