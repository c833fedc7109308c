/*
 * LAN kind of CanDevice. CreateLanDevice builds it from one enumerated channel and requires a
 * readable IP address and a device ID query that either succeeds or reports the parameter as
 * unsupported. Each further matching channel raises Channels by one, and equality rests on IP
 * address, device ID and channel count.
 */
using Peak.Can.PcanApi;

namespace SettingsBackend
{
    public class LanDevice : CanDevice
    {
        private bool m_hasDeviceId;
        public override PcanDevice DeviceType { get { return PcanDevice.Lan; } }
        public string IpAdress { get; private set; } = "";
        public override bool HasDeviceID { get { return m_hasDeviceId; } }

        public override uint MaxDeviceID { get { return LargeMaxDeviceId; } }

        public static LanDevice? CreateLanDevice(AvailableHardware channel)
        {
            LanDevice device = new LanDevice();
            // Starts at one channel and grows through AddHandle; Name is not set here but by
            // CanDevice.FillInformation afterwards.
            device.Channels = 1;
            device.m_handles[channel.Channel - 1] = channel.Handle;

            // get the IP adress
            string ipAdress;
            if (PcanApi.GetParameter(channel.Device, channel.Handle, ObjectClass.Hardware, StringParameter.IpAddress, out ipAdress) != StatusErrors.Ok) {
                return null; // this LAN adapter appears not configured
            }
            else {
                device.IpAdress = ipAdress;
            }

            // get the device Id
            UInt32 deviceID;
            // Ok sets the ID, IllegalParameterType marks the device as having none, and any other
            // status discards the device.
            var deviceIdState = PcanApi.GetParameter(PcanDevice.Lan, channel.Handle, ObjectClass.Hardware, UInt32Parameter.HardwareDeviceNumber, out deviceID);
            if (deviceIdState == StatusErrors.Ok)
            {
                device.m_hasDeviceId = true;
                device.DeviceID = deviceID;
            }
            else if (deviceIdState == StatusErrors.IllegalParameterType)
            {
                device.m_hasDeviceId = false;
            }
            else { 
                return null;
            }
            
            device.DeviceTypeIdentification = channel.SubType;

            return device;
        }

        /// <summary>
        /// Checks if a device appears to be the same device but with additional channels
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        internal override bool ChannelCouldBeMatching(AvailableHardware channel)
        {
            // Same as the base check without the Channels bound, because Channels here grows
            // through AddHandle instead of being known when the device is created.
            return  DeviceType == channel.Device &&
                    m_handles[channel.Channel - 1] == 0 &&
                    Name == channel.Name &&
                    DeviceTypeIdentification == channel.SubType;
        }

        /// <summary>
        /// Adds a handle to a CAN device if it appears to be the same device but with additional channels
        /// </summary>
        /// <param name="channel"></param>
        internal override void AddHandle(AvailableHardware channel)
        {
            base.AddHandle(channel);
            Channels++;
        }

        public override bool Equals(object? obj)
        {
            LanDevice? lanDevice = obj as LanDevice;
            if (lanDevice == null) { 
                return false;
            }
            else {
                // Handles and name are not compared.
                return  IpAdress == lanDevice.IpAdress &&
                        DeviceID == lanDevice.DeviceID &&
                        Channels == lanDevice.Channels;
            }
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(DeviceID, Channels, IpAdress);
        }
    }
}
