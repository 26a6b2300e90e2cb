/*
 * Registers and unregisters .NET assemblies for COM, and handles license cleanup, when this
 * installer runs during install and uninstall. Both entry points read the install folder from the
 * Setup key under HKLM and build every path from it. Install first runs the base install. It then
 * unregisters each DLL in the unregister folder tree that has a type library beside it, and
 * finally registers the license manager DLL. Uninstall runs the license tool in uninstall mode and
 * waits for it. If the tool reports cancel, the uninstall is aborted; otherwise the license
 * manager is unregistered before the base uninstall runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;


namespace Belnedex.Dsp.CustomInstaller
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling find this class and call its Install and Uninstall
    /// overrides.
    /// </summary>
    [RunInstaller(true)]
    public class CustomInstaller : Installer
    {
        /// <summary>
        /// These names are combined with the install folder read from the registry, never used on
        /// their own.
        /// </summary>
        private class Constants
        {
            /// <summary>
            /// ライセンス管理情報のレジストリルートパス
            /// </summary>
            public readonly static string LicenseRegKeyRoot = @"SOFTWARE\Belnedex System Planning\Dsp\3.32";

            /// <summary>
            /// セットアップ情報レジストリキーパス
            /// </summary>
            public readonly static string SetupRegKeyPath = Constants.LicenseRegKeyRoot + @"\Setup";

            /// <summary>
            /// インストールフォルダのレジストリ値名
            /// </summary>
            public readonly static string InstallFolderRegValueName = "InstallFolder";

            /// <summary>
            /// ライセンス管理用実行ファイル名
            /// </summary>
            public readonly static string LicenseSettingName = "LicenseSetting.exe";

            /// <summary>
            /// DSP支援ツールライセンス情報管理DLL名
            /// </summary>
            public readonly static string DspLicenseManagerName = "DspLicenseManager.dll";

            /// <summary>
            /// アセンブリ登録解消対象アセンブリ格納ディレクトリ
            /// </summary>
            public readonly static string UnregisterDirName = "UnregisterAssemblys";
        }

        /// <summary>
        /// アンインストール実行時（特にVSから呼ばれる場合）はスペースを含むコマンドラインが引数に含まれる。
        /// のでスペースを含まないコマンドとする。
        /// </summary>
        private const string UninstallModeCommand = "/u";

        /// <summary>
        /// LicenseSettingアンインストールモードでの終了コード
        /// </summary>
        private const int ExitCode_Uninstall = 0;
        /// <summary>
        /// DeleteLicenseInfo compares the tool's exit code only against the cancel code, so this
        /// code and any other value let the uninstall continue.
        /// </summary>
        private const int ExitCode_NotDeleteLicense_Uninstall = 1;
        private const int ExitCode_CancelUninstall = 2;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CustomInstaller()
        {
        }

        public override void Install(IDictionary stateSaver)
        {
            string installFolder = GetRegValue(Registry.LocalMachine, Constants.SetupRegKeyPath, Constants.InstallFolderRegValueName, "");

            // The base install runs before any COM work here, so a failure in the base install
            // stops this method before anything is unregistered or registered.
            base.Install(stateSaver);

            // UnregisterAssemblyフォルダ配下のアセンブリをアンインストール処理する
            try
            {
                // If the folder is missing, GetFiles throws and the empty catch skips the whole
                // loop. Any exception also stops the remaining files, but the license manager
                // registration below still runs.
                foreach (var dllPath in Directory.GetFiles(Path.Combine(installFolder, Constants.UnregisterDirName), "*.dll", SearchOption.AllDirectories))
                {
                    var fileName = Path.GetFileNameWithoutExtension(dllPath);
                    // For example, sub\Foo.dll gives sub\Foo.tlb, so only DLLs shipped with a
                    // same-named type library in the same folder are unregistered.
                    fileName = Path.Combine(Path.GetDirectoryName(dllPath), fileName + ".tlb");
                    if (File.Exists(fileName))
                    {
                        // The result is ignored, and a DLL that fails to load or unregister is
                        // simply passed over.
                        UnregisterAssembly(dllPath);
                    }
                }
            }
            catch { }

            // LicenseManagerレジストリ登録処理
            RegisterAssembly(Path.Combine(installFolder, Constants.DspLicenseManagerName));
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Uninstall(IDictionary savedState)
        {
            // The install folder is looked up again here because nothing from Install is kept
            // between the two calls.
            string installFolder = GetRegValue(Registry.LocalMachine, Constants.SetupRegKeyPath, Constants.InstallFolderRegValueName, "");
            // ライセンス情報の削除処理
            if (!DeleteLicenseInfo(Path.Combine(installFolder, Constants.LicenseSettingName)))
            {
                // ライセンス情報の削除に関して途中でキャンセルが押された場合は、ここに来る。
                throw new InstallException("\n\nアンインストールを中止します。");
            }

            // LicenseManagerレジストリ削除処理
            UnregisterAssembly(Path.Combine(installFolder, Constants.DspLicenseManagerName));

            // The base uninstall runs last, so an abort thrown above leaves the base uninstall
            // undone.
            base.Uninstall(savedState);
        }

        /// <summary>
        /// ライセンス情報を削除する（ライセンスアンインストール総称）
        /// </summary>
        /// <param name="licenseSettingFilePath">LicenseSetting.exeファイルのパス</param>
        /// <returns>キャンセル時:false,それ以外:true</returns>
        private static bool DeleteLicenseInfo(string licenseSettingFilePath)
        {
            // The result starts as true, so a tool that cannot be started or waited on is caught
            // and treated as not cancelled.
            bool isInstallSuccess = true;

            try
            {
                // licenseSettingをアンインストールモードで実行し、Exitコードがキャンセルの場合のみfalseとする。
                Process proc = System.Diagnostics.Process.Start(licenseSettingFilePath, CustomInstaller.UninstallModeCommand);
                // The wait blocks until the tool exits, because ExitCode can only be read after
                // the process has ended.
                proc.WaitForExit();

                if (proc.ExitCode == CustomInstaller.ExitCode_CancelUninstall)
                {
                    isInstallSuccess = false;
                }
            }
            catch { }

            return isInstallSuccess;
        }

        /// <summary>
        /// アセンブリをCOMで利用する為に、レジストリに登録する
        /// </summary>
        /// <param name="assemblyPath">登録対象のアセンブリ格納パス</param>
        /// <returns>登録に成功したらtrue、失敗したらfalse。</returns>
        private static bool RegisterAssembly(string assemblyPath)
        {
            bool isInstallSuccess = true;

            try
            {
                // The assembly is loaded from its file path, so a missing or invalid file throws
                // and the method returns false.
                Assembly assembly = System.Reflection.Assembly.LoadFrom(assemblyPath);
                RegistrationServices regService = new System.Runtime.InteropServices.RegistrationServices();
                // With None, RegistrationServices registers the types without writing a CodeBase
                // entry.
                AssemblyRegistrationFlags flags = System.Runtime.InteropServices.AssemblyRegistrationFlags.None;
                regService.RegisterAssembly(assembly, flags);
            }
            catch
            {
                isInstallSuccess = false;
            }

            return isInstallSuccess;
        }

        /// <summary>
        /// アセンブリの登録を解消する
        /// </summary>
        /// <param name="assemblyPath">登録解消対象のアセンブリ格納パス</param>
        /// <returns>登録解消に成功したらtrue、失敗したらfalse。</returns>
        private static bool UnregisterAssembly(string assemblyPath)
        {
            bool isUninstallSuccess = true;

            try
            {
                // The assembly must be loaded before RegistrationServices can remove the registry
                // entries for its types.
                Assembly assembly = System.Reflection.Assembly.LoadFrom(assemblyPath);
                RegistrationServices regService = new System.Runtime.InteropServices.RegistrationServices();
                regService.UnregisterAssembly(assembly);
            }
            catch
            {
                isUninstallSuccess = false;
            }

            return isUninstallSuccess;
        }

        /// <summary>
        /// 指定したレジストリから、指定したレジストリ値を取得する。
        /// </summary>
        /// <typeparam name="T">取得したい値の型</typeparam>
        /// <param name="parentKey">親キー</param>
        /// <param name="regKeyPath">レジストリキー</param>
        /// <param name="valueName">値の名称</param>
        /// <param name="defaultValue">値が存在しない時の戻り値</param>
        /// <returns>引数にて指定したレジストリ値。</returns>
        private static T GetRegValue<T>(RegistryKey parentKey, string regKeyPath, string valueName, T defaultValue)
        {
            // If the key cannot be opened or the value does not exist, defaultValue is returned.
            var retValue = defaultValue;
            // The key stays null until it opens, so the finally block closes it only when it was
            // actually opened.
            RegistryKey regKey = null;

            try
            {
                // The key is opened read-only, because only a value is read from it.
                regKey = parentKey.OpenSubKey(regKeyPath, false);
                if (regKey != null)
                {
                    // If the stored value is not of type T, the cast throws. The exception is
                    // swallowed and defaultValue is returned.
                    retValue = (T)regKey.GetValue(valueName, defaultValue);
                }
            }
            catch { }
            finally
            {
                // Close runs even when the cast throws, and a failure while closing is swallowed
                // so it cannot replace the value being returned.
                if (regKey != null)
                {
                    try { regKey.Close(); }
                    catch { }
                }
            }

            return retValue;
        }
    }
}
