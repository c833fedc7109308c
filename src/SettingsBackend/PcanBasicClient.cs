using Peak.Can.PcanApi;
using System;
using System.Diagnostics;

namespace SettingsBackend
{
    /// <summary>
    /// Wrapper for a opened "PCAN-Basic" client connection to a CAN device
    /// </summary>
    public class PcanBasicClient
    {
        /// <summary>
        /// Client handle, device and process id identify a client for Equals, GetHashCode and the
        /// ordering operators. Channel takes no part in them.
        /// </summary>
        private Byte m_clientHandle;
        private PcanDevice m_pcanDevice;
        private UInt64 m_processId;

        /// <summary>
        /// Gets the device type as string
        /// </summary>
        public string Device
        {
            get { return DeviceTypeToDeviceName(); }
        }

        /// <summary>
        /// Gets the cleintAPI channel name of this instance
        /// </summary>
        public string Identifier
        {
            get { return CreateIdentifier(); }
        }

        /// <summary>
        /// Gets the channel number (CAN-controller index) the client is connected to
        /// </summary>
        public UInt32 Channel { get; private set; }

        /// <summary>
        /// Gets a value indicating if this client has a responsible process attached to it
        /// </summary>
        public bool HasProcess { get { return (m_processId != 0); } }

        /// <summary>
        /// Initializes new instance of the PcanBasicClient class
        /// </summary>
        /// <param name="clientHandle">Handle of this client</param>
        /// <param name="pcanDevice">Device type this instance connects to</param>
        /// <param name="channel">Channel (CAN-controller index) on the device of this instance</param>
        public PcanBasicClient(Byte clientHandle, PcanDevice pcanDevice, UInt32 channel)
        {
            m_clientHandle = clientHandle;
            m_pcanDevice = pcanDevice;
            Channel = channel;
            // The process id is read only here, so a later change of the owning process is not
            // seen.
            UpdateProcessID();
        }

        private void UpdateProcessID()
        {
            UInt32 processId;

            // Any failed read is stored as 0, which HasProcess takes to mean no process is
            // attached.
            if (PcanApi.GetParameter(m_pcanDevice, m_clientHandle, ObjectClass.Client, UInt32Parameter.ProcessId, out processId) == StatusErrors.Ok)
            {
                m_processId = processId;
            }
            else
            {
                m_processId = 0;
            }
        }

        /// <summary>
        /// Removes this client and terminates attached process
        /// </summary>
        public void Reset()
        {
            // The client is removed before its process is killed.
            PcanApi.RemoveClient(m_pcanDevice, m_clientHandle);

            if (HasProcess)
            {
                try
                {
                    // The UInt32 process id is cast to int without a check, so ids above
                    // int.MaxValue wrap.
                    Process process = Process.GetProcessById((int)m_processId);
                    process.Kill();
                }
                catch (Exception e) when (e is ArgumentException || e is InvalidOperationException)
                {
                    // the process has already exited
                }
            }
        }

        private string DeviceTypeToDeviceName()
        {
            // Unknown device types give an empty name instead of throwing.
            return m_pcanDevice switch
            {
                PcanDevice.Pci => "PCI",
                PcanDevice.Usb => "USB",
                PcanDevice.PcCard => "PC-Card",
                PcanDevice.Lan => "LAN",
                _ => "",
            };
        }

        private string CreateIdentifier()
        {
            string identification;

            switch (m_pcanDevice)
            {
                case PcanDevice.Pci:
                    identification = "PCAN_PCIBUS";
                    break;
                case PcanDevice.Usb:
                    identification = "PCAN_USBBUS";
                    break;
                case PcanDevice.PcCard:
                    identification = "PCAN_PCBUS";
                    break;
                case PcanDevice.Lan:
                    identification = "PCAN_LANBUS";
                    break;
                default:
                    // Unknown device types return an empty string with neither the channel nor the
                    // id suffix.
                    return "";
            }

            identification += Channel.ToString();
            // For example, USB channel 1 gives "PCAN_USBBUS1 (0x51)". X2 only sets a minimum
            // width, so 0x509 prints as "509".
            identification = identification + " (0x" + CalculateIdentifier().ToString("X2") + ")";
            return identification;
        }

        /// <summary>
        /// Calculates the clientAPI id for this client from its device type and channel.
        /// This method will not check if the device is connected!
        /// </summary>
        /// <returns>The calculated clientAPI id for this client</returns>
        private UInt32 CalculateIdentifier()
        {
            UInt32 id;
            switch (m_pcanDevice)
            {
                case PcanDevice.Pci:
                    id = 0x40;
                    break;
                case PcanDevice.Usb:
                    id = 0x50;
                    break;
                case PcanDevice.PcCard:
                    id = 0x60;
                    break;
                case PcanDevice.Lan:
                    id = 0x80;
                    break;
                default:
                    // Zero stands for an unknown device type.
                    return 0;
            }

            // Channels up to 8 are added straight onto the base. Higher channels and every LAN
            // channel use the base shifted left by 4 bits: USB channel 9 gives 0x500 + 9 = 0x509,
            // and LAN channel 1 gives 0x801.
            if (Channel > 8 || m_pcanDevice == PcanDevice.Lan)
            {
                id <<= 4;
            }
            return (id + Channel);
        }

        /// <summary>
        /// Compares if this instance and another given object are equal
        /// </summary>
        /// <param name="obj">The object to compare with this instance</param>
        /// <returns>True, if it represents the same client as this object</returns>
        public override bool Equals(object obj)
        {
            // Channel is not compared, so clients that differ only in channel are equal.
            return ((obj is PcanBasicClient BasicClient) && (m_clientHandle == BasicClient.m_clientHandle) &&
                (m_pcanDevice == BasicClient.m_pcanDevice) && (m_processId == BasicClient.m_processId));
        }

        /// <summary>
        /// Gets this object hash
        /// </summary>
        /// <returns>Hash code for the current object</returns>
        public override int GetHashCode()
        {
            return HashCode.Combine(m_clientHandle, m_pcanDevice, m_processId);
        }

        /// <summary>
        /// Determines if a first instance is greater than a second one
        /// </summary>
        /// <param name="client1">First instance to compare</param>
        /// <param name="client2">Second instance to compare</param>
        /// <returns>True, if the first instance is greater than the second one</returns>
        public static bool operator >(PcanBasicClient client1, PcanBasicClient client2)
        {
            // The ordering is lexicographic over device type, then client handle, then process id,
            // the same fields Equals uses.
            if (client1.m_pcanDevice > client2.m_pcanDevice)
            {
                return true;
            }
            else
            {
                if (client1.m_pcanDevice == client2.m_pcanDevice)
                {
                    if (client1.m_clientHandle > client2.m_clientHandle)
                    {
                        return true;
                    }
                    else
                    {
                        if (client1.m_clientHandle == client2.m_clientHandle)
                        {
                            if (client1.m_processId > client2.m_processId)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if a first instance is lesser than a second one
        /// </summary>
        /// <param name="client1">First instance to compare</param>
        /// <param name="client2">Second instance to compare</param>
        /// <returns>True, if the first instance is lesser than the second one</returns>
        public static bool operator <(PcanBasicClient client1, PcanBasicClient client2)
        {
            // Less-than means neither equal nor greater, which keeps it consistent with Equals and
            // >. Neither operator accepts a null client1.
            return (!client1.Equals(client2) && !(client1 > client2));
        }
    }
}
