// Replacement for TimepointNames of the host's utility library (Imaging.Utility), which can't be
// had: the custom timepoint names that the system administrator defines, read from the
// [Timepoint Names] section of Misario.ini (keys Name1, Name2, ... in order).
using System.Collections.Generic;

namespace Imaging.Utility
{
    public class TimepointNames
    {
        private readonly List<string> _Names = new List<string>();

        /// <summary>Reads the names; false when the INI file defines none.</summary>
        public bool LoadTimepointNames()
        {
            _Names.Clear();
            Dictionary<string, string> section = new IniClass("Misario.ini").IniReadSection("Timepoint Names");
            string name;
            for (int i = 1; section.TryGetValue("Name" + i, out name); i++)
            {
                _Names.Add(name);
            }
            return _Names.Count > 0;
        }

        public int GetTimepointsCount()
        {
            return _Names.Count;
        }

        public string GetTimepointName(int index)
        {
            return _Names[index];
        }
    }
}
