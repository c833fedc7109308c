namespace SettingsBackend
{
    /// <summary>
    /// Reads the settings and devices of an RP1210 vendor from its INI file
    /// </summary>
    public class RP1210_InformationReader
    {
        /// <summary>
        /// Keys of the section [VendorInformation]
        /// </summary>
        public enum VendorInformation
        {
            Devices
        }

        private readonly IniFile m_ini;

        public RP1210_InformationReader(string vendor)
        {
            m_ini = new IniFile(vendor);
        }

        /// <summary>
        /// Gets the debug level (RP1210's -1, no debugging, where missing)
        /// </summary>
        public int DebugLevel => ReadNumber("DebugLevel", (int)RP1210CDebugLevel.NoDebug);

        /// <summary>
        /// Gets the size of the debug file in KB (RP1210's 1024 where missing)
        /// </summary>
        public int DebugFileSize => ReadNumber("DebugFileSize", 1024);

        /// <summary>
        /// Gets the path of the debug file ("" where missing)
        /// </summary>
        public string DebugFile => m_ini.GetValue("VendorInformation", "DebugFile");

        /// <summary>
        /// Gets the debug mode: 1 append, 0 overwrite
        /// </summary>
        public int DebugMode => ReadNumber("DebugMode", 0);

        /// <summary>
        /// Gets the devices listed in Devices
        /// </summary>
        public RP1210_DeviceInfo[] DevicesList
        {
            get
            {
                var devices = new List<RP1210_DeviceInfo>();
                foreach (string id in GetValue(VendorInformation.Devices).Split(','))
                {
                    if (!int.TryParse(id.Trim(), out int index))
                        continue;

                    string section = "DeviceInformation" + index;
                    if (!int.TryParse(m_ini.GetValue(section, "MultiCANChannels"), out int channels))
                        channels = -1;

                    devices.Add(new RP1210_DeviceInfo(index, m_ini.GetValue(section, "DeviceName"), m_ini.GetValue(section, "DeviceParams"), channels));
                }
                return devices.ToArray();
            }
        }

        /// <summary>
        /// Gets the text of a key of [VendorInformation], or ""
        /// </summary>
        public string GetValue(VendorInformation key)
        {
            return m_ini.GetValue("VendorInformation", key.ToString());
        }

        private int ReadNumber(string key, int defaultValue)
        {
            return int.TryParse(m_ini.GetValue("VendorInformation", key), out int value) ? value : defaultValue;
        }
    }
}
