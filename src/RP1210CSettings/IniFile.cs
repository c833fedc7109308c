using System.IO;

namespace SettingsBackend
{
    /// <summary>
    /// Reads and writes an INI file; every call reads the file anew
    /// </summary>
    internal class IniFile
    {
        private readonly string m_path;

        /// <summary>
        /// Initializes the INI file of an RP1210 vendor, which lies in the Windows folder
        /// </summary>
        /// <param name="vendor">Vendor name, e.g. "PEAKRP32"</param>
        public IniFile(string vendor)
        {
            m_path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), vendor + ".ini");
        }

        /// <summary>
        /// Gets the text of a key, or "" where the file, section or key is missing
        /// </summary>
        public string GetValue(string section, string key)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, key);
            return index < 0 ? "" : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Writes the text of a key, adding the section or key where missing
        /// </summary>
        /// <returns>False, if the file can't be read or written</returns>
        public bool SetValue(string section, string key, string value)
        {
            return Change(lines =>
            {
                int index = FindKey(lines, section, key);
                if (index >= 0)
                {
                    lines[index] = key + "=" + value;
                    return;
                }

                int start = FindSection(lines, section);
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else
                {
                    lines.Insert(SectionEnd(lines, start), key + "=" + value);
                }
            });
        }

        /// <summary>
        /// Removes a section with all its keys
        /// </summary>
        /// <returns>False, if the file can't be read or written</returns>
        public bool RemoveSection(string section)
        {
            return Change(lines =>
            {
                int start = FindSection(lines, section);
                if (start >= 0)
                    lines.RemoveRange(start, SectionEnd(lines, start) - start);
            });
        }

        private bool Change(Action<List<string>> change)
        {
            try
            {
                List<string> lines = ReadLines();
                change(lines);
                File.WriteAllLines(m_path, lines);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        private List<string> ReadLines()
        {
            try
            {
                return File.ReadAllLines(m_path).ToList();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return new List<string>();
            }
        }

        private static int FindSection(List<string> lines, string section)
        {
            return lines.FindIndex(line => line.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
        }

        private static int SectionEnd(List<string> lines, int start)
        {
            int end = lines.FindIndex(start + 1, line => line.Trim().StartsWith("["));
            return end < 0 ? lines.Count : end;
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            int start = FindSection(lines, section);
            if (start < 0)
                return -1;

            int end = SectionEnd(lines, start);
            for (int i = start + 1; i < end; i++)
            {
                int separator = lines[i].IndexOf('=');
                if (separator > 0 && lines[i].Substring(0, separator).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
