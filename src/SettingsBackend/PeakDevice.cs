namespace SettingsBackend
{
    /// <summary>
    /// Base of a PEAK hardware device (CAN or LIN)
    /// </summary>
    public abstract class PeakDevice
    {
        /// <summary>
        /// Largest device id of a 32-bit device id
        /// </summary>
        public const uint LargeMaxDeviceId = 0xFFFFFFFF;

        /// <summary>
        /// Gets the name of the device
        /// </summary>
        public string Name { get; protected set; } = "";

        /// <summary>
        /// Gets the device id (if HasDeviceID)
        /// </summary>
        public uint DeviceID { get; protected set; }

        /// <summary>
        /// Gets the firmware version
        /// </summary>
        public Version FirmwareVersion { get; protected set; } = new Version();

        /// <summary>
        /// Gets the number that identifies the type of the device
        /// </summary>
        public uint DeviceTypeIdentification { get; protected set; }

        /// <summary>
        /// Gets a value indicating if the firmware of the device can be updated
        /// </summary>
        public bool CanBeFlashed { get; protected set; }

        /// <summary>
        /// Gets the state of the firmware compared with the newest known for the device type
        /// </summary>
        public FirmwareState StateOfFirmware { get; internal set; }

        public abstract bool HasDeviceID { get; }

        public abstract uint MaxDeviceID { get; }

        public abstract bool CanIdentify { get; }

        public abstract bool IsCanDevice { get; }

        public abstract bool SetDeviceID(uint newId);

        public abstract void Identify();

        public abstract bool HasHandle(uint handle);
    }
}
