/*
 * Stores the RP1210 debug settings as keys of [VendorInformation] in a vendor's INI file. Each
 * setter does its own read and rewrite of the file through IniFile and returns false when the file
 * can't be written.
 */
namespace SettingsBackend
{
    /// <summary>
    /// Writes the debug settings of an RP1210 vendor into its INI file
    /// </summary>
    public class RP1210_DebugWriter
    {
        private readonly IniFile m_ini;

        public RP1210_DebugWriter(string vendor)
        {
            m_ini = new IniFile(vendor);
        }

        public bool SetDebugLevel(int level)
        {
            return m_ini.SetValue("VendorInformation", "DebugLevel", level.ToString());
        }

        public bool SetDebugPath(string path)
        {
            return m_ini.SetValue("VendorInformation", "DebugFile", path);
        }

        public bool SetDebugFileSize(uint size)
        {
            return m_ini.SetValue("VendorInformation", "DebugFileSize", size.ToString());
        }

        public bool SetDebugAppendMode(bool append)
        {
            // RP1210_InformationReader.DebugMode reads this key back; overwrite mode is written as
            // "0".
            return m_ini.SetValue("VendorInformation", "DebugMode", append ? ((int)RP1210CAppendModeSetting.Append).ToString() : "0");
        }
    }
}
