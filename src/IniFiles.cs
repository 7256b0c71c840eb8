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

        /// <summary>
        /// The index of the key's line, or -1. End is the index after the section's last non-blank
        /// line, or -1 when the section is absent.
        /// </summary>
        private int IndexOf(string Section, string Key, out int End)
        {
            bool inSection = false;
            End = -1;
            for (int i = 0; i < Lines.Count; i++)
            {
                string line = Lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                        End = i + 1;
                    continue;
                }
                if (!inSection || line.Length == 0)
                    continue;
                End = i + 1;
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public string ReadString(string Section, string Key, string Default)
        {
            int i = IndexOf(Section, Key, out _);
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

        /// <summary>
        /// Replaces the key's value in place, or adds the key (and its section) where absent, and
        /// writes the file at once; every other line stays.
        /// </summary>
        public void WriteString(string Section, string Key, string Value)
        {
            int i = IndexOf(Section, Key, out int end);
            if (i >= 0)
                Lines[i] = Lines[i].Substring(0, Lines[i].IndexOf('=') + 1) + Value;
            else if (end >= 0)
                Lines.Insert(end, Key + "=" + Value);
            else
                Lines.AddRange(new[] { "[" + Section + "]", Key + "=" + Value });
            File.WriteAllLines(FileName, Lines);
        }

        public void WriteInteger(string Section, string Key, int Value)
        {
            WriteString(Section, Key, Value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Writes the shortest text that reads back as the same value.</summary>
        public void WriteFloat(string Section, string Key, double Value)
        {
            WriteString(Section, Key, Value.ToString("R", CultureInfo.InvariantCulture));
        }
    }
}
