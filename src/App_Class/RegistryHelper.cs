/*
 * Wraps Microsoft.Win32 registry calls in static helpers that name a hive either by its full text
 * name or by the RegistryType enum, which GetRegistryHive maps to one of three root keys. Read
 * helpers return null or an empty list when a key is absent. Write and delete helpers report
 * success as a bool, and the OpenSubKey wrappers turn any exception into null. Keys opened inside
 * a helper are closed on its normal path, but keys returned by the OpenSubKey wrappers belong to
 * the caller to dispose.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Design.App_Class
{
    /// <summary>
    /// 有關Registry的介面，內含六種不同類型
    /// 
    /// Registry色HKEY_CLASSES_ROOT     Info:有關檔案類別與檔案關聯的資訊
    /// Registry色HKEY_CURRENT_USER     Info:登錄目前使用者的偏好設定值
    /// Registry色HKEY_LOCAL_MACHINE    Info:定義此電腦特定的組態
    /// Registry色HKEY_USERS            Info:定義新使用者的預設組態
    /// Registry色HKEY_CURRENT_CONFIG   Info:定義此電腦特定的硬體組態
    /// 
    /// 
    /// Ex:HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\Himem\Type
    /// HKLM\SYSTEM\CurrentControlSet\Services\Himem
    /// </summary>
    public class RegistryHelper
    {
        /// <summary>
        /// Only three hives can be reached through this enum. HKEY_USERS and HKEY_CURRENT_CONFIG
        /// are reachable only through the string form of DeleteSubKeyTree.
        /// </summary>
        public enum RegistryType
        {
            LocalMachine,
            CurrentUser,            
            ClassesRoot
        }

        /// <summary>
        /// HKEY_CLASSES_ROOT     Info:有關檔案類別與檔案關聯的資訊
        /// HKEY_CURRENT_USER     Info:登錄目前使用者的偏好設定值
        /// HKEY_LOCAL_MACHINE    Info:定義此電腦特定的組態
        /// HKEY_USERS            Info:定義新使用者的預設組態
        /// HKEY_CURRENT_CONFIG   Info:定義此電腦特定的硬體組態
        /// </summary>
        /// <param name="MainKey">(Case insensitive)</param>
        /// <param name="SubKey">(Case insensitive)</param>
        public static void DeleteSubKeyTree(string MainKey, string SubKey)
        {
            // The hive must be spelled out in full, in any letter case. Abbreviations such as HKLM
            // match no branch, and an unmatched name returns silently with nothing deleted.
            // Exceptions from the registry, such as for a missing subkey or lacking rights, reach
            // the caller.
            if (MainKey.ToUpper().CompareTo("HKEY_CLASSES_ROOT") == 0)
            {
                Registry.ClassesRoot.DeleteSubKeyTree(SubKey);
            }
            else if (MainKey.ToUpper().CompareTo("HKEY_CURRENT_USER") == 0)
            {
                Registry.CurrentUser.DeleteSubKeyTree(SubKey);
            }
            else if (MainKey.ToUpper().CompareTo("HKEY_LOCAL_MACHINE") == 0)
            {
                Registry.LocalMachine.DeleteSubKeyTree(SubKey);
            }
            else if (MainKey.ToUpper().CompareTo("HKEY_USERS") == 0)
            {
                Registry.Users.DeleteSubKeyTree(SubKey);
            }
            else if (MainKey.ToUpper().CompareTo("HKEY_CURRENT_CONFIG") == 0)
            {
                Registry.CurrentConfig.DeleteSubKeyTree(SubKey);
            }
        }

        /// <summary>
        /// Returns null both when the subkey is absent and when opening throws, for example for
        /// lack of access, so callers cannot tell the two cases apart.
        /// </summary>
        public static RegistryKey OpenSubKey(RegistryKey regKey, string subKey)
        {
            try
            {
                return regKey.OpenSubKey(subKey);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A key that exists but may not be opened with the requested write access also gives null
        /// here, because the exception is swallowed.
        /// </summary>
        public static RegistryKey OpenSubKey(RegistryKey regKey, string subKey, bool writeable)
        {
            try
            {
                return regKey.OpenSubKey(subKey, writeable);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gives null when the key is absent, the value is absent, or the value is not a string,
        /// such as a DWORD. Exceptions while opening the key are not caught.
        /// </summary>
        public static string ReadValue(RegistryType registryType, string subKey, string keyName)
        {
            using (var subKeyRegister = GetRegistryHive(registryType).OpenSubKey(subKey))
                return (subKeyRegister == null) ? null : subKeyRegister.GetValue(keyName) as string;
        }

        public static bool WriteValue(RegistryType registryType, string subKey, string keyName, string value)
        {
            // The key is opened writable and created when absent, so a first write builds the
            // path. A key that can't be opened or created, as without the rights, gives false.
            try
            {
                var subKeyRegister = GetRegistryHive(registryType).OpenSubKey(subKey, true);

                if (subKeyRegister == null)
                {
                    subKeyRegister = GetRegistryHive(registryType).CreateSubKey(subKey);
                }

                using (subKeyRegister)
                    subKeyRegister.SetValue(keyName, value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when the key cannot be opened or the value does not exist, since
        /// DeleteValue throws for a missing name. The finally closes the key on both paths.
        /// </summary>
        public static bool DeleteKeyValue(RegistryType registryType, string subKey, string keyName)
        {
            var subKeyRegister = GetRegistryHive(registryType).OpenSubKey(subKey, true);

            if (subKeyRegister == null)
                return false;
           
            try
            {
                subKeyRegister.DeleteValue(keyName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                subKeyRegister.Close();
            }
        }

        /// <summary>
        /// 讀取指定key的所有子key的key name 跟 key value
        /// </summary>
        /// <remarks>
        /// return value: 
        /// ---------------------
        /// 
        /// ex:
        ///     each index is a list
        ///     [0]:["keyName","keyValue"]
        ///     [1]:["keyName","keyValue"]
        ///     [2]:["keyName","keyValue"]
        ///     [3]:["keyName","keyValue"]
        ///     [...]:["...","..."]
        ///     [k]:["keyName","keyValue"]
        /// </remarks>
        public static List<List<string>> ReadAllKeyValues(RegistryType registryType, string subKey)
        {
            var keyValueList = new List<List<string>>();
            var subKeyRegister = GetRegistryHive(registryType).OpenSubKey(subKey);

            if (subKeyRegister == null)
                return keyValueList;

            // Each inner list holds the value name and its data. Non-string data, such as a DWORD
            // or binary value, shows as null in the second slot.
            string[] keyNames = subKeyRegister.GetValueNames();
            foreach (var keyName in keyNames)
            {
                //排除最後access的key
                if (keyName != "MRUListEx")
                {
                    keyValueList.Add(new List<string> { keyName, subKeyRegister.GetValue(keyName) as string });
                }
                     
            }
            subKeyRegister.Close();
            return keyValueList;
        }

        /// <summary>
        /// Any number outside the three members gives null, and callers then fail with
        /// NullReferenceException when they use it. WriteValue catches this and returns false.
        /// </summary>
        private static RegistryKey GetRegistryHive(RegistryType registryType)
        {
            switch (registryType)
            {
                case RegistryType.LocalMachine:
                    return Registry.LocalMachine;
                case RegistryType.CurrentUser:
                    return Registry.CurrentUser;
                case RegistryType.ClassesRoot:
                    return Registry.ClassesRoot;
                default:
                    return null;
            }
        }

        public static List<string> ReadAllSubKey(RegistryType registryType, string subKey)
        {
            var subKeyList = new List<string>();
            var subKeyRegister = GetRegistryHive(registryType).OpenSubKey(subKey);

            if (subKeyRegister == null)
                return subKeyList;

            string[] subKeyNames = subKeyRegister.GetSubKeyNames();
            foreach (var subKeyName in subKeyNames)
            {
               // Paths stay relative to the hive: subKey Software\App with a child Cfg gives
               // Software\App\Cfg, so each entry can be passed back into ReadValue or
               // ReadAllKeyValues with the same RegistryType.
               subKeyList.Add( subKey + @"\" + subKeyName);
            }
            subKeyRegister.Close();
            return subKeyList;
        }

    }
}
