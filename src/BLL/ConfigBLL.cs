/*
 * Keeps the program's start-with-Windows option in line with a saved setting by writing or
 * removing a value under the current user's Run registry key. UpdateSetting saves the setting
 * first and then calls SetAutoStart or CancelAutoStart, so a registry failure does not undo the
 * saved setting.
 */
using System;
using Microsoft.Win32;
using NtripCaster.DBEntitySQLite;

namespace NtripCaster.BLL
{
    class ConfigBLL
    {
        //注册表项名
        private const string regPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run"; 
        //注册表项父名称
        private const string regParentPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion";
        //键值名
        public const string key = "ntripcaster";
        /// <summary>
        /// The stored registry value is the whole command line: the executable path followed by "
        /// -s".
        /// </summary>
        public static string appPath = System.Windows.Forms.Application.ExecutablePath + " -s";

        public static void UpdateSetting(Setting setting)
        {
            setting.UpdateSetting();
            // Only a value of exactly 1 turns autostart on; any other value removes the entry.
            if (setting.bBoot == 1)
            {
                SetAutoStart();
            }
            else
            {
                CancelAutoStart();
            }
        }

        /// <summary>
        /// 开机自启动
        /// </summary>
        public static bool SetAutoStart()
        {
            try
            {
                // The parent key is opened for writing, or created if absent, before the Run key
                // itself is opened.
                RegistryKey rkl = Registry.CurrentUser.OpenSubKey(regParentPath, true);
                if (rkl == null)
                {
                    Registry.CurrentUser.CreateSubKey(regParentPath).Close();
                }
                else
                    rkl.Close();
                // CreateSubKey opens the Run key if it exists and creates it otherwise. SetValue
                // overwrites an existing entry of the same name.
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(regPath);
                rk.SetValue(key, appPath, RegistryValueKind.String);
                rk.Close();
                return true;
            }
            catch (System.Security.SecurityException se)
            {
                // Security errors and any other failure are shown to the user, then false is
                // returned.
                System.Windows.Forms.MessageBox.Show(se.Message);
                return false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 取消开机自启动
        /// </summary>
        public static bool CancelAutoStart()
        {
            try
            {
                // A missing Run key or a missing value throws here. The exception is caught and
                // false is returned, without the message box SetAutoStart shows.
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(regPath, true);
                rk.DeleteValue(key);
                rk.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
