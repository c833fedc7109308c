namespace SettingsBackend
{
    /// <summary>
    /// Keeps the newest firmware seen per kind and type of device and tells each device whether its firmware is outdated
    /// </summary>
    internal class FirmwareChecker
    {
        public static FirmwareChecker Instance { get; } = new FirmwareChecker();

        private readonly Dictionary<(bool, uint), Version> m_newestFirmware = new Dictionary<(bool, uint), Version>();

        /// <summary>
        /// Learns the firmware of a device and sets its StateOfFirmware
        /// </summary>
        /// <param name="device">A newly found device</param>
        public void SetNewFirmwareInformation(PeakDevice device)
        {
            var type = (device.IsCanDevice, device.DeviceTypeIdentification);
            if (!m_newestFirmware.TryGetValue(type, out Version? newest) || device.FirmwareVersion > newest)
            {
                m_newestFirmware[type] = newest = device.FirmwareVersion;
            }

            device.StateOfFirmware = device.FirmwareVersion < newest ? FirmwareState.Outdated : FirmwareState.UpToDate;
        }
    }
}
