using System;
using System.IO;

namespace ObteNo
{
    /// <summary>
    /// Reads key=value lines under [section] headers of an ini file.
    /// </summary>
    public class IniFile
    {
        private readonly string[] _lines;

        public IniFile(string path)
        {
            _lines = File.ReadAllLines(path);
        }

        /// <summary>
        /// Returns the value of the first key=value under [section], or "" when there is none.
        /// Section and key names are compared case-insensitively.
        /// </summary>
        public string Read(string key, string section)
        {
            string current = null;
            foreach (var raw in _lines)
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(eq + 1).Trim();
                }
            }
            return "";
        }
    }
}
