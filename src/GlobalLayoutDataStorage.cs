using System.Collections.Generic;
using Imaging.Utility;

namespace Imaging.Reports
{
    /// <summary>
    /// The layout entries shared by every workstation: the same "name=layout" lines as the
    /// [Layouts] section of the workstation's INI file, kept in Layouts.ini in the data folder
    /// under the working folder. A deleted layout is kept as "[DELETED]". Entries are collected
    /// with SetLayoutEntry and written by WriteLayoutData; entries not set stay as they are.
    /// </summary>
    public class GlobalLayoutDataStorage
    {
        private const string _FileName = "\\Layouts.ini";
        private const string _Section = "Layouts";

        private Dictionary<string, string> _Entries = new Dictionary<string, string>();

        public void SetLayoutEntry(string layoutName, string value)
        {
            _Entries[layoutName] = value;
        }

        public void WriteLayoutData()
        {
            IniClass iniClass = new IniClass(ZalneDor.GetDataFolder() + _FileName);
            foreach (KeyValuePair<string, string> entry in _Entries)
            {
                iniClass.IniWriteValue(_Section, entry.Key, entry.Value, false);
            }
            _Entries.Clear();
        }
    }
}
