namespace SettingsBackend
{
    /// <summary>
    /// Adds devices to and removes them from the INI file of PEAK's RP1210C API
    /// </summary>
    public class RP1210CDeviceManager
    {
        private const string Vendor = "PEAKRP32";

        /// <summary>
        /// Gets the one instance
        /// </summary>
        public static RP1210CDeviceManager Instance { get; } = new RP1210CDeviceManager();

        /// <summary>
        /// Gets why the last call failed
        /// </summary>
        public string LastError { get; private set; } = "";

        private readonly IniFile m_ini = new IniFile(Vendor);
        private readonly RP1210_InformationReader m_reader = new RP1210_InformationReader(Vendor);

        private RP1210CDeviceManager()
        {
        }

        /// <summary>
        /// Adds a device under the lowest free device id
        /// </summary>
        /// <param name="parameters">Parameter string of the device, old or new style</param>
        /// <returns>True on success; else LastError says why</returns>
        public bool RegisterDevice(string parameters)
        {
            List<int> ids = m_reader.DevicesList.Select(device => device.Index).ToList();
            int id = 1;
            while (ids.Contains(id))
                id++;

            string[] values = parameters.Split(',');
            bool newStyle = values[0].StartsWith("device=");
            string kind = newStyle ? values[0].Substring("device=".Length) : values[0];
            string name = kind switch
            {
                "pcan_usb" => "PCAN-USB",
                "pcan_pci" => "PCAN-PCI",
                "pcan_lan" => "PCAN-LAN",
                "pcan_pccard" => "PCAN-PC Card",
                _ => kind,
            };
            // only the old style parameters of PCI hardware carry a channel count
            string channels = (!newStyle && kind == "pcan_pci" && values.Length > 4) ? values[4] : "1";

            ids.Add(id);
            string section = "DeviceInformation" + id;
            return Write(m_ini.SetValue(section, "DeviceID", id.ToString()) &&
                         m_ini.SetValue(section, "DeviceName", name) &&
                         m_ini.SetValue(section, "DeviceDescription", name) &&
                         m_ini.SetValue(section, "DeviceParams", parameters) &&
                         m_ini.SetValue(section, "MultiCANChannels", channels) &&
                         m_ini.SetValue("VendorInformation", "Devices", string.Join(",", ids)));
        }

        /// <summary>
        /// Removes a device
        /// </summary>
        /// <param name="id">Device id</param>
        /// <returns>True on success; else LastError says why</returns>
        public bool UnregisterDevice(byte id)
        {
            List<int> ids = m_reader.DevicesList.Select(device => device.Index).ToList();
            if (!ids.Remove(id))
            {
                LastError = $"Device {id} is not listed in {Vendor}.ini";
                return false;
            }

            return Write(m_ini.RemoveSection("DeviceInformation" + id) &&
                         m_ini.SetValue("VendorInformation", "Devices", string.Join(",", ids)));
        }

        private bool Write(bool succeeded)
        {
            LastError = succeeded ? "" : $"{Vendor}.ini can't be written";
            return succeeded;
        }
    }
}
