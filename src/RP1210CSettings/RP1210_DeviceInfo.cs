namespace SettingsBackend
{
    /// <summary>
    /// A device of an RP1210 vendor as its INI file describes it
    /// </summary>
    public class RP1210_DeviceInfo
    {
        /// <summary>
        /// Gets the device id
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// Gets the device name ("" where missing)
        /// </summary>
        public string DeviceName { get; private set; }

        /// <summary>
        /// Gets the parameter string of the device ("" where missing)
        /// </summary>
        public string DeviceParams { get; private set; }

        /// <summary>
        /// Gets the number of CAN channels (-1 where missing)
        /// </summary>
        public int MultiCANChannels { get; private set; }

        public RP1210_DeviceInfo(int index, string deviceName, string deviceParams, int multiCANChannels)
        {
            Index = index;
            DeviceName = deviceName;
            DeviceParams = deviceParams;
            MultiCANChannels = multiCANChannels;
        }
    }
}
