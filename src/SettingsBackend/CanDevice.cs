/*
 * Base for CAN devices reported by the PCAN API. CreateDevice takes one enumerated channel and
 * lets the USB, PCI or LAN subclass build the device. It then fills name, handle and firmware
 * version from hardware parameters, adds USB details for USB and DCI devices, and registers the
 * result with FirmwareChecker. A device keeps up to six channel handles indexed by channel number
 * minus one, and later channels of the same hardware are attached through ChannelCouldBeMatching
 * and AddHandle. Parameter reads and writes go through the first handle.
 */
using Peak.Can.PcanApi;

namespace SettingsBackend
{
    public abstract class CanDevice : PeakDevice
    {
        /// <summary>
        /// Slot i holds the handle of channel i+1, and 0 marks a slot with no channel yet; channel
        /// numbers must lie in 1..6 to fit the array.
        /// </summary>
        protected byte[] m_handles = new byte[6];
        public abstract PcanDevice DeviceType { get; }
        public uint Channels { get; internal set; } = 0;

        public override bool CanIdentify { get { return false; } }
        public override bool IsCanDevice { get { return true; } }

        /// <summary>
        /// Returns null for virtual or unknown device kinds, when the subclass factory fails, or
        /// when any information step fails, so callers only receive fully populated devices.
        /// </summary>
        internal static CanDevice? CreateDevice(AvailableHardware channel)
        {
            CanDevice? device = null;

            switch (channel.Device)
            {
                case PcanDevice.Usb:
                case PcanDevice.DCI:
                    device = UsbDevice.CreateUsbDevice(channel);
                    break;
                case PcanDevice.Pci:
                    device = PciDevice.CreatePciDevice(channel);
                    break;
                case PcanDevice.Lan:
                    device = LanDevice.CreateLanDevice(channel);
                    break;
                default:
                    // Ignore Virtual devices, PcanDevice.NONE
                    return null;
            }

            if (device == null)
                return null;

            // general CAN device information
            if (!FillInformation(ref device, channel))
                return null;

            // USB specific information for USB and DCI devices
            if (device is UsbDevice usbDevice && !usbDevice.FillPcanUsbSpecificInformation(channel))
                return null;

            // Called last, after name, handle, type and firmware version are set.
            FirmwareChecker.Instance.SetNewFirmwareInformation(device);

            return device;
        }

        /// <summary>
        /// Fails the whole device when the firmware version structure cannot be read. The revision
        /// is included only if the CanApi2 FirmwareRevision query succeeds. Example: major 2, minor
        /// 3, revision 1 gives 2.3.1 in that case, otherwise 2.3.
        /// </summary>
        private static bool FillInformation(ref CanDevice device, AvailableHardware channel)
        {
            device.Name = channel.Name;
            device.m_handles[channel.Channel - 1] = channel.Handle;
            
            // check if PcanApi.GetDriverVersion can be used for this device
            device.CanBeFlashed = true;

            // check if PcanApi.GetVersion can be used for this device
            object versionObject;
            VersionData versionData;
            if (PcanApi.GetParameter(channel.Device, channel.Handle, ObjectClass.Hardware, StructParameter.FirmwareVersion, out versionObject) == StatusErrors.Ok && versionObject is VersionData)
            {
                versionData = (VersionData)versionObject;
            }
            else {
                return false;
            }

            // get the firmware version
            UInt32 boardSpec;
            if (Peak.Can.PcanApi.PcanApi.GetHwParam(channel.Device, channel.Handle, CanApi2Parameter.FirmwareRevision, out boardSpec) == StatusErrors.Ok)
            {
                device.FirmwareVersion = new Version((int)versionData.Major, (int)versionData.Minor, (int)versionData.Revision);
            }
            else
            {
                device.FirmwareVersion = new Version((int)versionData.Major, (int)versionData.Minor);
            }

            return true;
        }

        /// <summary>
        /// Set the device ID of the device
        /// </summary>
        /// <param name="newId">The new device Id (0-255)</param>
        /// <returns>True on success, false if an error occured</returns>
        public override bool SetDeviceID(uint newId)
        {
            // Refuses devices without an ID and a change to the current value; the write goes
            // through the first channel's handle.
            if (!HasDeviceID || newId == DeviceID)
                return false;
            else
                return PcanApi.SetParameter(DeviceType, m_handles[0], ObjectClass.Hardware, UInt32Parameter.HardwareDeviceNumber, newId) == StatusErrors.Ok;
        }

        public override void Identify()
        {
            // CAN devices do not support identification
        }

        public override bool HasHandle(UInt32 handle)
        {
            // All six slots are scanned, so the handle of any attached channel matches.
            for (int i = 0; i < 6; i++)
            {
                if (m_handles[i] == handle)
                    return true;
            }
            return false;
        }

        internal bool GetStringParameter(StringParameter parameter, out string value)
        {
            return PcanApi.GetParameter(DeviceType, m_handles[0], ObjectClass.Hardware, parameter, out value) == StatusErrors.Ok;
        }

        internal bool GetUintParameter(UInt32Parameter parameter, out uint value)
        {
            return PcanApi.GetParameter(DeviceType, m_handles[0], ObjectClass.Hardware, parameter, out value) == StatusErrors.Ok;
        }

        public override bool Equals(object? obj)
        {
            CanDevice? device = obj as CanDevice;
            if (device == null) { 
                return false;
            }
            else {
                // Only the first handle is compared, so devices with the same first channel are
                // equal whatever further channels were added; DeviceID counts only when both sides
                // report having one.
                return  DeviceType == device.DeviceType &&
                        DeviceTypeIdentification == device.DeviceTypeIdentification &&
                        m_handles[0] == device.m_handles[0] &&
                        StateOfFirmware == device.StateOfFirmware &&
                        HasDeviceID == device.HasDeviceID &&
                        ((HasDeviceID == false) ||
                        (HasDeviceID == true && DeviceID == device.DeviceID)) ?
                    true :
                    false;
            }
        }
        
        public override int GetHashCode()
        {
            // Equals compares the first handle only
            return HashCode.Combine(DeviceID, HasDeviceID, IsCanDevice, DeviceTypeIdentification, StateOfFirmware, m_handles[0], DeviceType);
        }

        /// <summary>
        /// Checks if a device appears to be the same device but with additional channels
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        internal virtual bool ChannelCouldBeMatching(AvailableHardware channel)
        {
            // Example: a two-channel device created from channel 1 with Channels 2 matches channel
            // 2 of the same name and subtype while slot 1 is still 0. Channel 3 fails the Channels
            // bound.
            return  DeviceType == channel.Device &&
                    m_handles[channel.Channel - 1] == 0 &&
                    Name == channel.Name &&
                    DeviceTypeIdentification == channel.SubType &&
                    !(Channels < channel.Channel);
        }

        /// <summary>
        /// Adds a handle to a CAN device if it appears to be the same device but with additional channels
        /// </summary>
        /// <param name="channel"></param>
        internal virtual void AddHandle(AvailableHardware channel)
        {
            m_handles[channel.Channel - 1] = channel.Handle;
        }

        public static bool operator <(CanDevice device1, CanDevice device2)
        {
            // Sorts by the DeviceType enum value, then by the first handle.
            if (device1.DeviceType != device2.DeviceType)
                return device1.DeviceType < device2.DeviceType;
            else
                return device1.m_handles[0] < device2.m_handles[0];
        }

        public static bool operator >(CanDevice device1, CanDevice device2)
        {
            // Implemented as swapped less-than, so two devices with equal type and first handle
            // are neither greater nor less.
            return device2 < device1;
        }
    }
}
