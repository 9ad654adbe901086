/*
 * Reads and writes string values under a chosen registry root. The constructor picks the root
 * once, and both methods open a subkey, act, and close it again.
 */
using System;
using Microsoft.Win32;

namespace aIE
{
    /// <summary>
    /// 注册表读写：hive 为 "CURRENT_USER" 或 "LOCAL_MACHINE"
    /// </summary>
    public class RWReg
    {
        private RegistryKey _Root;

        public RWReg(string hive)
        {
            // Any value other than "LOCAL_MACHINE" selects HKEY_CURRENT_USER.
            if (hive == "LOCAL_MACHINE")
                _Root = Registry.LocalMachine;
            else
                _Root = Registry.CurrentUser;
        }

        /// <summary>
        /// 读取键值，键或值不存在时返回 defaultValue
        /// </summary>
        public string GetRegVal(string key, string name, string defaultValue)
        {
            // The key is opened read-only; a missing key returns defaultValue without opening
            // anything.
            RegistryKey _Key = _Root.OpenSubKey(key);
            if (_Key == null)
                return defaultValue;
            object _Value = _Key.GetValue(name);
            _Key.Close();
            if (_Value == null)
                return defaultValue;
            // Values of any registry type come back through ToString.
            return _Value.ToString();
        }

        /// <summary>
        /// 写入键值，键不存在时创建
        /// </summary>
        public void SetRegVal(string key, string name, string value)
        {
            // Opens the key for writing, creating it and missing parents as needed; the value is
            // always stored as a string.
            RegistryKey _Key = _Root.CreateSubKey(key);
            _Key.SetValue(name, value);
            _Key.Close();
        }
    }
}
