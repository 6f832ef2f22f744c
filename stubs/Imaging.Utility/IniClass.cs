// Replacement for IniClass of the host's utility library (Imaging.Utility), which can't be had:
// reads and writes plain INI files ("[Section]" lines, then "key=value" lines; ';' starts a
// comment). A bare file name such as "Misario.ini" is found in the current directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Imaging.Utility
{
    public class IniClass
    {
        /// <summary>When true, a missing INI file is reported on the console as the object is made.</summary>
        public static bool showErrorsOnInit = true;

        private readonly string _Path;

        public IniClass(string iniFileName)
        {
            _Path = Path.GetFullPath(iniFileName);
            if (showErrorsOnInit && !File.Exists(_Path))
            {
                Console.Error.WriteLine("INI file not found: " + _Path);
            }
        }

        public string IniReadValue(string section, string key, string defaultValue)
        {
            string value;
            return IniReadSection(section).TryGetValue(key, out value) ? value : defaultValue;
        }

        public Dictionary<string, string> IniReadSection(string section)
        {
            Dictionary<string, string> entries = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool inSection = false;
            foreach (string raw in ReadLines())
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                {
                    inSection = string.Equals(line.Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && line.Length > 0 && !line.StartsWith(";"))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && !entries.ContainsKey(line.Substring(0, eq).Trim()))
                    {
                        entries.Add(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
                    }
                }
            }
            return entries;
        }

        /// <summary>
        /// Writes key=value into the section, adding the section or key when missing. With
        /// deleteWhenEmpty an empty value removes the key instead.
        /// </summary>
        public void IniWriteValue(string section, string key, string value, bool deleteWhenEmpty)
        {
            List<string> lines = new List<string>(ReadLines());
            int sectionStart = -1;
            int insertAt = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    if (sectionStart >= 0)
                        break;
                    if (string.Equals(line.Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase))
                        sectionStart = insertAt = i + 1;
                }
                else if (sectionStart >= 0)
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        if (deleteWhenEmpty && string.IsNullOrEmpty(value))
                            lines.RemoveAt(i);
                        else
                            lines[i] = key + "=" + value;
                        File.WriteAllLines(_Path, lines.ToArray(), Encoding.Default);
                        return;
                    }
                    if (line.Length > 0)
                        insertAt = i + 1;
                }
            }
            if (deleteWhenEmpty && string.IsNullOrEmpty(value))
                return;
            if (sectionStart < 0)
            {
                lines.Add("[" + section + "]");
                insertAt = lines.Count;
            }
            lines.Insert(insertAt, key + "=" + value);
            File.WriteAllLines(_Path, lines.ToArray(), Encoding.Default);
        }

        private string[] ReadLines()
        {
            return File.Exists(_Path) ? File.ReadAllLines(_Path, Encoding.Default) : new string[0];
        }
    }
}
