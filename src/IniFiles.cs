using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace IniFiles
{
    /// <summary>
    /// A Windows-style ini file: [Section] lines and key=value lines. Section and key names match
    /// without regard to case. The default comes back when the file, section or key is absent.
    /// </summary>
    public class TIniFile
    {
        private readonly string FileName;
        private readonly List<string> Lines;

        public TIniFile(string FileName)
        {
            this.FileName = FileName;
            Lines = File.Exists(FileName) ? new List<string>(File.ReadAllLines(FileName)) : new List<string>();
        }

        /// <summary>The index of the key's line in the section, or -1.</summary>
        private int IndexOf(string Section, string Key)
        {
            bool inSection = false;
            for (int i = 0; i < Lines.Count; i++)
            {
                string line = Lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int eq = line.IndexOf('=');
                if (inSection && eq > 0 && string.Equals(line.Substring(0, eq).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public string ReadString(string Section, string Key, string Default)
        {
            int i = IndexOf(Section, Key);
            if (i < 0)
                return Default;
            string line = Lines[i];
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        public int ReadInteger(string Section, string Key, int Default)
        {
            return int.TryParse(ReadString(Section, Key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : Default;
        }

        public double ReadFloat(string Section, string Key, double Default)
        {
            return double.TryParse(ReadString(Section, Key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : Default;
        }
    }
}
