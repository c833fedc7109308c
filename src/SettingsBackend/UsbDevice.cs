namespace SettingsBackend
{
    using Peak.Can.PcanApi;
    using System;

    /// <summary>
    /// Wrapper class of a physical USB CAN hardware (i.e. PCAN-USB)
    /// </summary>
    public class UsbDevice : CanDevice
    {
        /// <summary>
        /// Only this sub-type sets IsPcanUsb, which drops MaxDeviceID to 255.
        /// </summary>
        private const UInt32 PcanUsbType = 0x201; // enum_hwType.PUT_USB;

        private PcanDevice m_deviceType;

        /// <summary>
        /// Gets the device type
        /// </summary>
        public override PcanDevice DeviceType => m_deviceType;

        /// <summary>
        /// Gets a value indicating if this device has a device-id
        /// </summary>
        public override bool HasDeviceID => true;

        /// <summary>
        /// Gets a value indicating if the wrapped device is capable of generating error frames
        /// </summary>
        public bool IsPcanUsb { get; private set; } = false;

        /// <summary>
        /// Gets a value indicating if the wrapped device uses slow communication
        /// </summary>
        public bool IsLegacy { get; private set; } = false;

        /// <summary>
        /// Gets the maximum index of the CAN-cores/attached devices for this instance
        /// </summary>
        public override UInt32 MaxDeviceID => (IsPcanUsb ? 255 : LargeMaxDeviceId);

        /// <summary>
        /// Returns null when the device number or the controller count can't be read, so callers
        /// must check for null. Channel is 1-based: its handle is stored at index Channel - 1.
        /// </summary>
        internal static UsbDevice CreateUsbDevice(AvailableHardware channel)
        {
            UsbDevice UsbHw = new()
            {
                m_deviceType = channel.Device
            };

            // Sets handle for this channel
            UsbHw.m_handles[channel.Channel - 1] = channel.Handle;
            UsbHw.DeviceTypeIdentification = channel.SubType;
            UsbHw.IsPcanUsb = (channel.SubType == PcanUsbType);
            if (PcanApi.GetParameter(channel.Device, channel.Handle, ObjectClass.Hardware, UInt32Parameter.HardwareDeviceNumber, out UInt32 value) != StatusErrors.Ok)
            {
                return null;
            }
            UsbHw.DeviceID = value;
            if (PcanApi.GetParameter(channel.Device, channel.Handle, ObjectClass.Hardware, UInt32Parameter.HardwareControllerCount, out value) != StatusErrors.Ok)
            {
                return null;
            }
            UsbHw.Channels = value;
            return UsbHw;
        }

        /// <summary>
        /// Reads FirmwareVersion, so that has to be filled before this call. Returns false only
        /// when the maximum data bitrate can't be read.
        /// </summary>
        internal bool FillPcanUsbSpecificInformation(AvailableHardware channel)
        {
            if (PcanApi.GetParameter(channel.Device, channel.Handle, ObjectClass.Hardware, UInt32Parameter.HardwareBitrateDataMax, out uint devCanFd) != StatusErrors.Ok)
            {
                return false;
            }
            else
            {
                // Anything below 8.3 counts as legacy: 8.2 and 7.9 are legacy, while 8.3 and 8.4.0
                // are not.
                IsLegacy = (FirmwareVersion.Major < 8) || ((FirmwareVersion.Major == 8) && (FirmwareVersion.Minor < 3));
                // This only ever clears CanBeFlashed and never sets it back to true.
                if (IsPcanUsbHub() || (IsLegacy && (devCanFd == 3)))
                {
                    CanBeFlashed = false;
                }
                return true;
            }
        }

        /// <summary>
        /// A hub is known by firmware 4.8 alone, not by its sub-type.
        /// </summary>
        private bool IsPcanUsbHub() => ((FirmwareVersion.Major == 4) && (FirmwareVersion.Minor == 8));

        /// <summary>
        /// Compares if this instance and another given object are equal
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>True, if the underlying hardware device of this instance is the same as the underlying hardware of the parameter-object</returns>
        public override bool Equals(object obj)
        {
            // Equality also needs the same channel count, so GetHashCode folds Channels in as
            // well.
            return (obj is UsbDevice Dev) && base.Equals(obj) && (Channels == Dev.Channels);
        }

        /// <summary>
        /// Gets the hash-code of this instance
        /// </summary>
        /// <returns>Hash code for the current object</returns>
        public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), Channels);
    }
}
