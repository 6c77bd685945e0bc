/*
 * Reads and writes settings in two places: appSettings entries in the running application's XML
 * config file, and string values under the machine-wide Windows Run registry key. The config
 * helpers reload the file on each call, find an add element by its key attribute with XPath, and
 * never create entries. The registry helpers share one HKEY_LOCAL_MACHINE Run path and compare
 * names ignoring case.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace Torvoza.KingShop.BLL
{
    public static class Common
    {
        /// <summary>
        /// Shared form reference for other code; nothing here assigns or reads it.
        /// </summary>
        public static Form MainForm;

        public static void SaveAppSetting(string key, string value)
        {
            XmlDocument doc = new XmlDocument();
            string xmlpath = "/configuration/appSettings/add[@key='?']";
            doc.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            // The key is substituted into the XPath, so "Port" selects add[@key='Port']; when no
            // such entry exists the file is left untouched.
            XmlNode node = doc.SelectSingleNode(xmlpath.Replace("?", key));
            if (node != null)
            {
                node.Attributes["value"].InnerText = value;
                doc.Save(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            }
        }

        public static string ReadAppSetting(string key)
        {
            XmlDocument doc = new XmlDocument();
            string xmlpath = "/configuration/appSettings/add[@key='?']";
            doc.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            XmlNode node = doc.SelectSingleNode(xmlpath.Replace("?", key));
            // A missing entry yields an empty string rather than null, so callers can't tell it
            // apart from an empty value.
            if (node == null)
                return "";
            else
                return (node.Attributes["value"].Value == null ? "" : node.Attributes["value"].Value);
        }
        public static bool IsExistKey(string keyName)
        {
            bool isExist = false;
            RegistryKey registry = Registry.LocalMachine;
            RegistryKey runKey = registry.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
            string[] valueNames;
            valueNames = runKey.GetValueNames();
            foreach (string valueName in valueNames)
            {
                if (valueName.ToUpper() == keyName.ToUpper())
                {
                    isExist = true;
                    return isExist;
                }
            }
            return isExist;
        }

        /// <summary> 
        /// 读取键值 
        /// </summary> 
        public static string ReadKey(string keyName)
        {
            RegistryKey registry = Registry.LocalMachine;
            RegistryKey k = registry.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
            try
            {
                // A missing value returns the default "0"; any exception, including a non-string
                // value failing the cast, also becomes "0".
                string temp = (string)k.GetValue(keyName, "0");
                registry.Close(); //不管是 ReadOnly 还是 ReadWrite 皆可使用 
                return temp;
            }
            catch
            {
                return "0";
            }
        }

        /// <summary> 
        /// 写入指定的键值 
        /// </summary> 
        public static bool WriteKey(string keyName, string keyValue)
        {
            RegistryKey registry = Registry.LocalMachine;
            try
            {
                // CreateSubKey opens the Run key for writing, creating it if absent; failures such
                // as lacking write access to HKEY_LOCAL_MACHINE come back as false.
                RegistryKey k = registry.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
                k.SetValue(keyName, keyValue);
                registry.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary> 
        /// 删除注册表的键值 
        /// </summary> 
        public static void DeleteKey(string keyName)
        {
            RegistryKey registry = Registry.LocalMachine;
            string[] valueNames;
            try
            {
                RegistryKey runKey = registry.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
                valueNames = runKey.GetValueNames();
                foreach (string valueName in valueNames)
                {
                    // Every value whose name matches ignoring case is removed; DeleteValue with
                    // false does not throw if the value is gone, and other exceptions are
                    // swallowed.
                    if (valueName.ToUpper() == keyName.ToUpper())
                        runKey.DeleteValue(valueName, false);
                }
            }
            catch
            {
            }
        }
    }
}
