/*
 * Reads and writes settings in Misario.ini through IniClass, and keeps each value read in a static
 * dictionary keyed "section@key". With useCached true, a key already present returns its stored
 * string without opening the file. Otherwise the file is read and the entry is replaced. String
 * and int reads store the raw text, while bool reads store "true" or "false". Because every
 * overload shares one entry per key, a later read of another type parses that stored text.
 * SetIniString writes the file and removes the entry, and the folder helpers build paths from the
 * Environment/Working value.
 */
using System;
using System.Collections.Generic;

using Imaging.Utility;

namespace Imaging.Reports
{
    /// <summary>
    /// Temporary class created based on old ZalneDor class, but uses IniClass instead of protected WIN32 API methods.
    /// </summary>
    public class ZalneDor
    {
        // Caches the setting values to allow improved performance over a ZalneDor that opens the ini file every time it needs to read/write
        private static Dictionary<string, string> _CachedSettings = new Dictionary<string, string>();

        public static string GetIniString(string section, string key)
        {
            return GetIniString(section, key, true);
        }

        public static string GetIniString(string section, string key, bool useCached)
        {
            // A key of "Print" in section "Options" is cached as "Options@Print". Whatever
            // overload filled that entry, its text is returned here unchanged, for example "true"
            // left by GetIniBool.
            if (useCached && _CachedSettings.ContainsKey(section + "@" + key))
            {
                return _CachedSettings[section + "@" + key];
            }

            IniClass iniClass = new IniClass("Misario.ini");
            string retVal = iniClass.IniReadValue(section, key, "");
            // Dictionary.Add throws on a duplicate key, so when useCached is false the old entry
            // is removed before the fresh value is added.
            if (_CachedSettings.ContainsKey(section + "@" + key))
            {
                _CachedSettings.Remove(section + "@" + key);
            }
            _CachedSettings.Add(section + "@" + key, retVal);
            return retVal;
        }

        public static string GetIniString(string section, string key, string defaultValue)
        {
            return GetIniString(section, key, defaultValue, true);
        }

        public static string GetIniString(string section, string key, string defaultValue, bool useCached)
        {
            if (useCached && _CachedSettings.ContainsKey(section + "@" + key))
            {
                return _CachedSettings[section + "@" + key];
            }

            IniClass iniClass = new IniClass("Misario.ini");
            string retVal = iniClass.IniReadValue(section, key, defaultValue);
            if (_CachedSettings.ContainsKey(section + "@" + key))
            {
                _CachedSettings.Remove(section + "@" + key);
            }
            _CachedSettings.Add(section + "@" + key, retVal);
            return retVal;
        }

        /// <summary>
        /// Writes the file and drops the cached copy, so the next read loads the new value.
        /// </summary>
        public static void SetIniString(string section, string key, string value)
        {
            IniClass iniClass = new IniClass("Misario.ini");
            iniClass.IniWriteValue(section, key, value, false);
            _CachedSettings.Remove(section + "@" + key);
        }

        /// <summary>
        /// The cache is neither read nor updated here. The same dictionary that IniReadSection
        /// returns comes back through sectionEntries, with its keys copied into the list in
        /// enumeration order.
        /// </summary>
        public static List<string> GetIniSection(string section, out Dictionary<string,string> sectionEntries)
        {
            Dictionary<string,string> allEntries;
            List<string> allKeys = new List<string>();

            IniClass iniClass = new IniClass("Misario.ini");
            
            allEntries = iniClass.IniReadSection(section);
            foreach(string k in allEntries.Keys) {
                allKeys.Add(k);
            }
            sectionEntries = allEntries;
            return allKeys;
        }

        public static int GetIniInt(string section, string key, int defaultValue)
        {
            return GetIniInt(section, key, defaultValue, true);
        }

        public static int GetIniInt(string section, string key, int defaultValue, bool useCached)
        {
            if (useCached && _CachedSettings.ContainsKey(section + "@" + key))
            {
                // A cached value that does not parse gives 0, not defaultValue. So "abc" yields 0,
                // and so does "true" left by GetIniBool.
                string retVal1 = _CachedSettings[section + "@" + key];
                int iRetVal1 = 0;
                int.TryParse(retVal1, out iRetVal1);
                return iRetVal1;
            }

            IniClass iniClass = new IniClass("Misario.ini");
            // The default is passed to the reader as text. A value in the file that is not a
            // number still parses to 0.
            string retVal = iniClass.IniReadValue(section, key, defaultValue.ToString());
            if (_CachedSettings.ContainsKey(section + "@" + key))
            {
                _CachedSettings.Remove(section + "@" + key);
            }
            _CachedSettings.Add(section + "@" + key, retVal);
            
            int iRetVal = 0;
            int.TryParse(retVal, out iRetVal);

            return iRetVal;
        }

        public static bool GetIniBool(string section, string key, bool defaultValue)
        {
            return GetIniBool(section, key, defaultValue, true);
        }

        public static bool GetIniBool(string section, string key, bool defaultValue, bool useCached)
        {
            if (useCached && _CachedSettings.ContainsKey(section + "@" + key))
            {
                string retVal2 = _CachedSettings[section + "@" + key];

                // Only the exact lowercase "true" counts. A raw "1" cached by GetIniString or
                // GetIniInt therefore reads as false here.
                if (retVal2 == "true")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // The default is encoded as "1" or "0" so that it goes through the same integer parse
            // as a value read from the file.
            int convert = defaultValue ? 1 : 0;

            IniClass iniClass = new IniClass("Misario.ini");
            string retVal = iniClass.IniReadValue(section, key, convert.ToString());

            int iRetVal = 0;
            int.TryParse(retVal, out iRetVal);

            if (_CachedSettings.ContainsKey(section + "@" + key))
            {
                _CachedSettings.Remove(section + "@" + key);
            }

            // Any nonzero integer is true, so "2" gives true. Text such as "yes" fails to parse,
            // becomes 0 and gives false. The cached "true" or "false" is what later cached reads
            // compare against.
            if (iRetVal != 0)
            {
                _CachedSettings.Add(section + "@" + key, "true");
                return true;
            }
            else
            {
                _CachedSettings.Add(section + "@" + key, "false");
                return false;
            }
        }

        private const string _Working = "Working";
        private const string _DataPath = "\\Data";
        private const string _LayoutPath = "\\Data\\Layouts";

        public static string GetWorkingFolder()
        {
            string cacheKey = "Environment" + "@" + _Working;
            // This read always uses the cache. Once Working has been read, changes to the file are
            // not seen through this method.
            if (_CachedSettings.ContainsKey(cacheKey))
                return _CachedSettings[cacheKey];

            IniClass iniClass = new IniClass("Misario.ini");
            string retVal = iniClass.IniReadValue("Environment", _Working, "");
            if (_CachedSettings.ContainsKey(cacheKey))
            {
                _CachedSettings.Remove(cacheKey);
            }
            _CachedSettings.Add(cacheKey, retVal);
            return retVal;
        }

        public static string GetDataFolder()
        {
            // The subfolder is appended to the Working value as it stands. "C:\App" gives
            // "C:\App\Data", and an empty value gives "\Data".
            return GetWorkingFolder() + _DataPath;
        }

        public static string GetLayoutsFolder()
        {
            return GetWorkingFolder() + _LayoutPath;
        }
    }
}
