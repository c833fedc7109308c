/*
 * Describes LIN hardware reached through LinApiManager. CreateDevice reads name, ID, device and
 * channel numbers, hardware type and firmware version for one hardware handle, returns null on the
 * first failed query, and registers the result with FirmwareChecker. Each LinDevice holds exactly
 * one handle, which Identify, SetDeviceID, equality, HasHandle and sorting all use.
 */
using Peak.Lin;
using Peak.Can.PcanApi;

namespace SettingsBackend
{
    public class LinDevice : PeakDevice
    {
        public int Device { get; private set; }
        public int ChannelNumber { get; private set; }
        /// <summary>
        /// The single LIN hardware handle; 0 until CreateDevice sets it.
        /// </summary>
        private UInt16 m_handle = 0;
        public override bool HasDeviceID { get { return true; } }

        public override uint MaxDeviceID { get { return LargeMaxDeviceId; } }

        public override bool IsCanDevice { get { return false; } }
        public override bool CanIdentify { get { return true; } }

        public static LinDevice? CreateDevice(UInt16 handle)
        {
            LinDevice device = new LinDevice();
            device.m_handle = handle;

            // general information

            string name;
            if (!LinApiManager.Instance.GetHardwareName(handle, out name))
                return null;

            device.Name = name;

            int value;
            if (!LinApiManager.Instance.GetHardwareParam(handle, TLINHardwareParam.hwpIdNumber, out value))
                return null;

            // The hwpIdNumber value is the device ID that SetDeviceID writes back; a negative int
            // would wrap in the unsigned cast.
            device.DeviceID = (UInt32)value;

            if (!LinApiManager.Instance.GetHardwareParam(handle, TLINHardwareParam.hwpDeviceNumber, out value))
                return null;

            device.Device = value;

            if (!LinApiManager.Instance.GetHardwareParam(handle, TLINHardwareParam.hwpChannelNumber, out value))
                return null;

            device.ChannelNumber = value;

            if (!LinApiManager.Instance.GetHardwareParam(handle, TLINHardwareParam.hwpType, out value))
                return null;

            device.DeviceTypeIdentification = (UInt32)value;

            Version firmware;
            if (!LinApiManager.Instance.GetFirmwareVersion(handle, out firmware))
                return null;

            device.FirmwareVersion = firmware;

            // Runs only after every query succeeded, so each registered device has a firmware
            // version set.
            FirmwareChecker.Instance.SetNewFirmwareInformation(device);

            return device;
        }

        public override void Identify()
        {
            LinApiManager.Instance.IdentifyHardware(m_handle);
        }

        /// <summary>
        /// Set the device ID of the device
        /// </summary>
        /// <param name="newId">The new device Id (0-255)</param>
        /// <returns>True on success, false if an error occured</returns>
        public override bool SetDeviceID(UInt32 newId)
        {
            // Writes hwpIdNumber through the stored handle; IDs above int.MaxValue become negative
            // in the cast.
            return LinApiManager.Instance.SetHardwareParam(m_handle, TLINHardwareParam.hwpIdNumber, (int)newId);
        }

        public override bool Equals(object? obj)
        {
            LinDevice? device = obj as LinDevice;
            if (device == null) {
                return false;
            }
            else {
                // DeviceID takes part in equality, so a device whose ID was changed no longer
                // equals an earlier snapshot of it.
                return  DeviceTypeIdentification == device.DeviceTypeIdentification &&
                        m_handle == device.m_handle &&
                        DeviceID == device.DeviceID;
            }
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(DeviceTypeIdentification, m_handle, DeviceID);
        }

        public override bool HasHandle(UInt32 handle)
        {
            return m_handle == handle;
        }

        public static bool operator <(LinDevice device1, LinDevice device2)
        {
            // Sorting uses the handle only.
            return device1.m_handle < device2.m_handle;
        }

        public static bool operator >(LinDevice device1, LinDevice device2)
        {
            return device2 < device1;
        }
    }
}
