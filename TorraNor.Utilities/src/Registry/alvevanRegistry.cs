/*
 * Reads and writes Windows registry values. The CurrentUser methods build the path Software\VB and
 * VBA Program Settings\key\section, and the LM methods take a path under LocalMachine as given.
 * Each getter catches any exception, logs it with its arguments and returns the default or null.
 * The save and delete methods let exceptions reach the caller.
 */
using System;
using Microsoft.Win32;
using log4net;
using System.Collections.Generic;
using System.Reflection;
using TorraNor.Utilities.Logging;

namespace TorraNor.Utilities.Registry {
    public class alvevanRegistry {
        #region Members
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Public Methods
        public static void SaveSetting(string key, string section, string value, string data) {
            string subKey = @"Software\VB and VBA Program Settings\" + key + @"\" + section;
            // CreateSubKey opens the path or creates every missing level, so saving works on first
            // use. The value is written as a string.
            RegistryKey regRoot = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subKey);
            regRoot.SetValue(value, data, RegistryValueKind.String);
            regRoot.Close();
        }

        public static string GetSetting(string key, string section, string value, string defaultValue) {
            try {
                string subKey = @"Software\VB and VBA Program Settings\" + key + @"\" + section;
                RegistryKey regRoot = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey);
                if (regRoot != null) {
                    // GetValue returns defaultValue when the value name is missing, and ToString
                    // turns non-string data such as a DWORD into text.
                    object found = regRoot.GetValue(value, defaultValue);
                    string retVal = found == null ? null : found.ToString();
                    regRoot.Close();
                    return retVal;
                }
                else {
                    // A missing key path gives the same defaultValue as a missing value name.
                    return defaultValue;
                }
            }
            catch (Exception ex) {
                string logMessage = string.Format("key: {0}, section: {1}, value: {2}, defaultValue: {3}", key, section, value, defaultValue);
                logger.Error(logMessage, alvevanLogMsgType.System, ex);
                return defaultValue;
            }
        }


        public static Dictionary<string, object> GetValuesLM(string key) {
            try {
                RegistryKey regRoot = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);
                if (regRoot != null) {
                    Dictionary<string, object> retVal = new Dictionary<string, object>();
                    string[] names = regRoot.GetValueNames();
                    foreach (string s in names) {
                        // Values keep their registry type, for example an int for a DWORD or a
                        // string[] for a multi-string, and are not turned into text.
                        object val = regRoot.GetValue(s, null);

                        retVal.Add(s, val);
                    }
                    regRoot.Close();
                    return retVal;
                }
                else {
                    // Null means the key is missing or the read failed. An existing key with no
                    // values gives an empty dictionary instead.
                    return null;
                }
            }
            catch (Exception ex) {
                string logMessage = string.Format("key: {0}", key);
                logger.Error(logMessage, alvevanLogMsgType.System, ex);
                return null;
            }
        }

        public static Dictionary<string, string> GetKeysLM(string key) {
            try {
                RegistryKey regRoot = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);
                if (regRoot != null) {
                    Dictionary<string, string> retVal = new Dictionary<string, string>();
                    string[] names = regRoot.GetSubKeyNames();
                    foreach (string s in names) {
                        // Each subkey name is both key and value, so callers get the set of names
                        // with dictionary lookup.
                        retVal.Add(s, s);
                    }
                    regRoot.Close();
                    return retVal;
                }
                else {
                    return null;
                }
            }
            catch (Exception ex) {
                string logMessage = string.Format("key: {0}", key);
                logger.Error(logMessage, alvevanLogMsgType.System, ex);
                return null;
            }
        }

        public static void SaveSettingLM(string key, string value, object data) {
            RegistryKey regRoot = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key);
            // ToString stores every value as text, so data must not be null and GetSettingLM later
            // returns a string.
            regRoot.SetValue(value, data.ToString());
            regRoot.Close();
        }

        public static object GetSettingLM(string key, string value, object defaultData) {
            try {
                RegistryKey regRoot = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);
                if (regRoot != null) {
                    object retVal = regRoot.GetValue(value, defaultData);
                    // Only values read through an existing key are turned into text. If the key
                    // exists but the value is absent, a default of 5 comes back as the string "5",
                    // while a missing key returns the int 5 unchanged.
                    if (retVal != null) retVal = retVal.ToString();
                    regRoot.Close();
                    return retVal;
                }
                else {
                    return defaultData;
                }
            }
            catch (Exception ex) {
                string logMessage = string.Format("key: {0}, value: {1}, defaultData: {2}", key, value, defaultData == null ? "null" : defaultData.ToString());
                logger.Error(logMessage, alvevanLogMsgType.System, ex);
                return defaultData;
            }
        }

        public static void DeleteSettingTree(string parentKey, string subKey) {
            if (String.IsNullOrEmpty(parentKey) || String.IsNullOrEmpty(subKey))
                throw new ArgumentException("Invalid arguments supplied");

            // The key is opened writable, which DeleteSubKeyTree needs, and the using block closes
            // it. A missing parentKey does nothing, but a missing subKey makes DeleteSubKeyTree
            // throw.
            using (RegistryKey rootReg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(parentKey, true)) {
                if (rootReg != null) {
                    rootReg.DeleteSubKeyTree(subKey);
                }
            }
        }
        #endregion
    }
}
