using System;
using System.Globalization;
using System.Text;

namespace SettingsBackend
{
    /// <summary>
    /// Representation and wrapper of a RP1210 driver device object
    /// </summary>
    public class RP1210CDevice
    {
        /// <summary>
        /// Set either from the "device" key or from the first positional field. It drives the
        /// IsUsbDevice, IsPciDevice and IsLanDevice flags.
        /// </summary>
        private DriverType m_driverType;
        private RP1210_DeviceInfo m_deviceInfo;

        /// <summary>
        /// Gets a value indicating whether this instance is valid or invalid
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// Gets the device id of this instance
        /// </summary>
        public int ID => m_deviceInfo.Index;

        /// <summary>
        /// Gets the device name of this instance
        /// </summary>
        public string Name => m_deviceInfo.DeviceName;

        /// <summary>
        /// Gets the number of CAN controllers of this instance
        /// </summary>
        public int Channels => m_deviceInfo.MultiCANChannels;

        /// <summary>
        /// Gets the optional IPEH number string of this instance
        /// </summary>
        public string IpehNumber { get; private set; } = "";

        /// <summary>
        /// Gets the optional hardware type of this instance
        /// </summary>
        public int HardwareType { get; private set; } = -1;

        /// <summary>
        /// Gets a value indicating if this instance has an optional device id
        /// </summary>
        public bool HasDeviceID { get; private set; }

        /// <summary>
        /// Gets value of the optional device id of this instance (if HasDeviceID)
        /// </summary>
        public UInt32 DeviceID { get; private set; }

        /// <summary>
        /// Gets the optional PCI-bus number of this instance
        /// </summary>
        public int PciBus { get; private set; } = -1;

        /// <summary>
        /// Gets the optional PCI-slot number of this instance
        /// </summary>
        public int PciSlot { get; private set; } = -1;

        /// <summary>
        /// Gets the optional IP-address of this instance (LAN driver type only)
        /// </summary>
        public string IpAddress { get; private set; } = "";

        /// <summary>
        /// Gets a value indicating whether this instance is a USB-connection based device identifying as hardware for a CAN connection
        /// </summary>
        public bool IsUsbDevice => m_driverType == DriverType.USB;

        /// <summary>
        /// Gets a value indicating whether this instance is a PCI-connection based device identifying as hardware for a CAN connection
        /// </summary>
        public bool IsPciDevice => m_driverType == DriverType.PCI;

        /// <summary>
        /// Gets a value indicating whether this instance is a LAN-connection based device identifying as hardware for a CAN connection
        /// </summary>
        public bool IsLanDevice => m_driverType == DriverType.LAN;

        /// <summary>
        /// Gets whether this instance has sufficient parameters to try and identify it using physical differences in the hardware
        /// </summary>
        public bool CanIdentifyDevice { get; private set; }

        /// <summary>
        /// Initializes a new instance of the RP1210CDevice class
        /// </summary>
        /// <param name="info">Data to construct this instance</param>
        public RP1210CDevice(RP1210_DeviceInfo info)
        {
            m_deviceInfo = info;
            // ProcessDeviceParams below can still clear this when old-style fields are missing.
            IsValid = (Name != "") && (Channels != -1);
            // Every leading and trailing brace is stripped, so "{device=pcan_usb,deviceid=0x1}"
            // becomes "device=pcan_usb,deviceid=0x1".
            ProcessDeviceParams(info.DeviceParams.Trim(new[] { '{', '}' }));
            // Identification needs a hardware type plus one key per driver type: a device id for
            // USB, a device id or both PCI bus and slot for PCI, and an IP address for LAN. Other
            // driver types never qualify.
            CanIdentifyDevice = (HardwareType != -1);

            if (IsUsbDevice)
            {
                CanIdentifyDevice &= HasDeviceID;
            }
            else if (IsPciDevice)
            {
                CanIdentifyDevice &= (HasDeviceID || ((PciBus != -1) && (PciSlot != -1)));
            }
            else if (IsLanDevice)
            {
                CanIdentifyDevice &= (IpAddress != "");
            }
            else
            {
                CanIdentifyDevice = false;
            }
        }

        private void ProcessDeviceParams(string deviceParams)
        {
            // Any '=' selects key=value parsing. Otherwise the fields are positional, and the
            // first one names the driver.
            if (deviceParams.Contains("="))
            {
                ProcessParamsNewStyle(deviceParams.Split(','));
            }
            else
            {
                ProcessParamsOldStyle(deviceParams.Split(','));
            }
        }

        private void ProcessParamsNewStyle(string[] deviceParams)
        {
            foreach (string keyValue in deviceParams)
            {
                string[] param = keyValue.Split('=');
                // Entries without exactly one '=' are skipped. Keys are matched case-sensitively
                // and are not trimmed, so " deviceid" after a space is ignored.
                if (param.Length == 2)
                {
                    ProcessParamKeyAndValue(param[0], param[1]);
                }
            }
        }

        /// <summary>
        /// Gets a C-String containing a representation of all parameters that can be used to call "RP1210CSTART".
        /// On older driver-version this string/function will provide less and less of the wrapped device's information.
        /// </summary>
        /// <param name="device">Device for which to build the parameter string</param>
        /// <returns>String that can be used as device description</returns>
        internal static string BuildOldStyleParameterString(CanDevice device)
        {
            // Any failed parameter read gives an empty string. For PCI, type 0x1F, bus 2, device 5
            // and 1 controller give "pcan_pci,0x1F,2,5,1".
            switch (device.DeviceType)
            {
                case Peak.Can.PcanApi.PcanDevice.Pci:
                    if (!device.GetUintParameter(Peak.Can.PcanApi.UInt32Parameter.HardwareDriverNumber, out UInt32 hardwareType) ||
                        !device.GetUintParameter(Peak.Can.PcanApi.UInt32Parameter.HardwareDevice, out UInt32 hardwareIndex) ||
                        !device.GetUintParameter(Peak.Can.PcanApi.UInt32Parameter.HardwareBus, out UInt32 pciBus) ||
                        !device.GetUintParameter(Peak.Can.PcanApi.UInt32Parameter.HardwareControllerCount, out UInt32 channelCount))
                    {
                        return "";
                    }
                    return $"pcan_pci,0x{hardwareType:X},{pciBus},{hardwareIndex},{channelCount}";

                case Peak.Can.PcanApi.PcanDevice.Lan:
                    if (!device.GetStringParameter(Peak.Can.PcanApi.StringParameter.IpAddress, out String ipAddress) ||
                        !device.GetStringParameter(Peak.Can.PcanApi.StringParameter.PartNumber, out String ipehNumber))
                    {
                        return "";
                    }
                    return $"pcan_lan,{ipAddress},{ipehNumber}";

                case Peak.Can.PcanApi.PcanDevice.Usb:
                case Peak.Can.PcanApi.PcanDevice.PcCard:
                    if (!device.GetUintParameter(Peak.Can.PcanApi.UInt32Parameter.HardwareDriverNumber, out hardwareType) ||
                        !device.GetUintParameter(Peak.Can.PcanApi.UInt32Parameter.HardwareDeviceNumber, out UInt32 deviceIndex))
                    {
                        return "";
                    }
                    // Here the hardware type is written in decimal, unlike the 0x hex of the PCI
                    // form; type 5 with device number 1 gives "pcan_usb,5,1".
                    return $"{PcanDeviceToName(device.DeviceType)},{hardwareType},{deviceIndex}";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Gets a C-String containing a representation of all parameters that can be used to call "RP1210CSTART_NEW".
        /// This string/function will provide more information about the wrapped device and connection due to its multi-purpose nature.
        /// </summary>
        /// <param name="device">Device for which to build the parameter string</param>
        /// <param name="useDeviceId">Gets or sets used value indicating whether to include the device-id in the parameter string (if applicable)</param>
        /// <returns>C-String that can be used as device description (empty if the parameter <paramref name="useDeviceId"/> is set to true but the hardware does not support a device-id)</returns>
        internal static string BuildNewStyleParameterString(CanDevice device, bool useDeviceId)
        {
            StringBuilder parameters = new("device=" + PcanDeviceToName(device.DeviceType));

            // Requesting a device id that the hardware lacks gives an empty string, not a string
            // without the id.
            if (!device.HasDeviceID && useDeviceId)
            {
                return "";
            }
            if (device.HasDeviceID && useDeviceId)
            {
                parameters.Append(",deviceid=0x" + device.DeviceID.ToString("X"));
            }
            // The hardware type is optional. X3 pads it to at least three hex digits, so 5 is
            // written as 0x005.
            if (device.GetUintParameter(Peak.Can.PcanApi.UInt32Parameter.HardwareDriverNumber, out UInt32 hardwareType))
            {
                parameters.Append(",hardwaretype=0x" + hardwareType.ToString("X3"));
            }

            switch (device.DeviceType)
            {
                case Peak.Can.PcanApi.PcanDevice.Pci:
                    if (device.GetUintParameter(Peak.Can.PcanApi.UInt32Parameter.HardwareBus, out UInt32 pciBus))
                    {
                        parameters.Append(",pcibus=" + pciBus);
                    }
                    if (device.GetUintParameter(Peak.Can.PcanApi.UInt32Parameter.HardwareDevice, out UInt32 pciDevice))
                    {
                        parameters.Append(",pcidevice=" + pciDevice);
                    }
                    break;
                case Peak.Can.PcanApi.PcanDevice.Lan:
                    if (device.GetStringParameter(Peak.Can.PcanApi.StringParameter.IpAddress, out String ipAddress))
                    {
                        parameters.Append(",ipaddress=" + ipAddress);
                    }
                    break;

                case Peak.Can.PcanApi.PcanDevice.Usb:
                case Peak.Can.PcanApi.PcanDevice.PcCard:
                    break;

                default:
                    // Unknown device types are rejected even though the "device=" prefix is
                    // already built.
                    return "";
            }

            // The part number is the only required read, and its failure empties the whole result.
            // USB with device id 1, type 5 and part number P gives
            // "device=pcan_usb,deviceid=0x1,hardwaretype=0x005,partnumber=P".
            if (!device.GetStringParameter(Peak.Can.PcanApi.StringParameter.PartNumber, out String ipehNumber))
            {
                return "";
            }
            parameters.Append(",partnumber=" + ipehNumber);
            return parameters.ToString();
        }

        private static string PcanDeviceToName(Peak.Can.PcanApi.PcanDevice deviceType)
        {
            return deviceType switch
            {
                Peak.Can.PcanApi.PcanDevice.Pci => "pcan_pci",
                Peak.Can.PcanApi.PcanDevice.Usb => "pcan_usb",
                Peak.Can.PcanApi.PcanDevice.Lan => "pcan_lan",
                Peak.Can.PcanApi.PcanDevice.PcCard => "pcan_pccard",
                _ => "",
            };
        }

        private void ProcessParamKeyAndValue(string key, string value)
        {
            switch (key)
            {
                case "partnumber":
                    IpehNumber = value;
                    break;
                case "channelcount":
                    // While an own optional parameter channelcount might be interesting, all documentation recommends to use the one from RP1210_SupportedDevices.
                    // we will only take the other one in order to stay conform with the official documentation.
                    break;
                case "ipaddress":
                    IpAddress = value;
                    break;
                // With duplicate keys the last one wins, and a value that fails to parse resets
                // the field to -1.
                case "pcidevice":
                    if (GetNumber(value, out int pciSlot))
                    {
                        PciSlot = pciSlot;
                    }
                    else
                    {
                        PciSlot = -1;
                    }
                    break;
                case "hardwaretype":
                    if (GetNumber(value, out int hardwareType))
                    {
                        HardwareType = hardwareType;
                    }
                    else
                    {
                        HardwareType = -1;
                    }
                    break;
                case "pcibus":
                    if (GetNumber(value, out int pciBus))
                    {
                        PciBus = pciBus;
                    }
                    else
                    {
                        PciBus = -1;
                    }
                    break;
                // An unsigned parse comes first. A negative decimal such as "-1" falls back to the
                // signed parse and is stored as its bit pattern, 0xFFFFFFFF.
                case "deviceid":
                    if (GetNumber(value, out uint num))
                    {
                        DeviceID = num;
                        HasDeviceID = true;
                    }
                    else
                    {
                        if (Int32.TryParse(value, out int numSigned))
                        {
                            DeviceID = (UInt32)numSigned;
                            HasDeviceID = true;
                        }
                        else
                        {
                            HasDeviceID = false;
                        }
                    }
                    break;
                // Key order does not matter here, because the driver type is only read after all
                // parameters are processed.
                case "device":
                    m_driverType = DriverSettings.DriverNameToType(value);
                    break;
                default:
                    break;
            }
        }

        private void ProcessParamsOldStyle(string[] deviceParams)
        {
            // Split always returns at least one field, so deviceParams[0] exists even without a
            // comma. NET and unknown drivers leave every optional field at its default.
            switch (m_driverType = DriverSettings.DriverNameToType(deviceParams[0]))
            {
                case DriverType.USB:
                case DriverType.PCCard:
                    ProcessParamsOldStyleUsbPccard(deviceParams);
                    break;
                case DriverType.PCI:
                    ProcessParamsOldStylePci(deviceParams);
                    break;
                case DriverType.LAN:
                    ProcessParamsOldStyleLan(deviceParams);
                    break;
                case DriverType.NET:
                default:
                    break;
            }
        }

        private void ProcessParamsOldStyleUsbPccard(string[] deviceParams)
        {
            // The layout is name, hardware type, device id. Fewer than three fields marks the
            // device invalid.
            if (deviceParams.Length < 3)
            {
                HardwareType = -1;
                DeviceID = 0;
                HasDeviceID = false;
                IsValid = false;
            }
            else
            {
                if (GetNumber(deviceParams[1], out int num))
                {
                    HardwareType = num;
                }
                else
                {
                    HardwareType = -1;
                }
                if (GetNumber(deviceParams[2], out uint num2))
                {
                    DeviceID = num2;
                    HasDeviceID = true;
                }
                else
                {
                    HasDeviceID = false;
                }
            }
        }

        private void ProcessParamsOldStylePci(string[] deviceParams)
        {
            // The layout is name, hardware type, PCI bus, PCI slot. Fewer than four fields marks
            // the device invalid.
            if (deviceParams.Length < 4)
            {
                HardwareType = -1;
                PciBus = -1;
                PciSlot = -1;
                IsValid = false;
            }
            else
            {
                if (GetNumber(deviceParams[1], out int num))
                {
                    HardwareType = num;
                }
                else
                {
                    HardwareType = -1;
                }
                if (GetNumber(deviceParams[2], out num))
                {
                    PciBus = num;
                }
                else
                {
                    PciBus = -1;
                }
                if (GetNumber(deviceParams[3], out num))
                {
                    PciSlot = num;
                }
                else
                {
                    PciSlot = -1;
                }
            }
        }

        /// <summary>
        /// The layout is name, IP address, part number, taken as they stand without trimming.
        /// </summary>
        private void ProcessParamsOldStyleLan(string[] deviceParams)
        {
            if (deviceParams.Length < 3)
            {
                IpAddress = "";
                IpehNumber = "";
                IsValid = false;
            }
            else
            {
                IpAddress = deviceParams[1];
                IpehNumber = deviceParams[2];
            }
        }

        /// <summary>
        /// Accepts "1Fh", "0x1F" or decimal "31", all giving 31. Trim('h') removes h characters
        /// from both ends. An upper-case "0X" prefix is not recognised and fails the decimal parse.
        /// </summary>
        private bool GetNumber(string numberStr, out UInt32 number)
        {
            if (numberStr.EndsWith("h"))
            {
                return UInt32.TryParse(numberStr.Trim('h'), NumberStyles.HexNumber, null, out number);
            }
            else if (numberStr.StartsWith("0x"))
            {
                return UInt32.TryParse(numberStr.Substring(2, numberStr.Length - 2), NumberStyles.HexNumber, null, out number);
            }
            return UInt32.TryParse(numberStr, out number);
        }

        /// <summary>
        /// Hex forms parse as a bit pattern, so "0xFFFFFFFF" gives -1, the same value that marks an
        /// int field as not set.
        /// </summary>
        private bool GetNumber(string numberStr, out int number)
        {
            if (numberStr.EndsWith("h"))
            {
                return Int32.TryParse(numberStr.Trim('h'), NumberStyles.HexNumber, null, out number);
            }
            else if (numberStr.StartsWith("0x"))
            {
                return Int32.TryParse(numberStr.Substring(2, numberStr.Length - 2), NumberStyles.HexNumber, null, out number);
            }
            return Int32.TryParse(numberStr, out number);
        }

        /// <summary>
        /// Compares an instance with another instance of class RP1210CDevice
        /// </summary>
        /// <param name="device">Underying device to compare with the wrapped device</param>
        /// <returns>True, if OBJ is an instance of class RP1210CDevice AND identical
        ///  in its RP1210_DeviceInfo-dependant attributes (i.e. the PCAN-library CAN-device
        ///  that it represents identifies as the same underlying device). False, otherwise.</returns>
        public bool EqualsUnderlyingCanDevice(CanDevice device)
        {
            // The driver type must map to the device's PCAN type before anything else is compared.
            if (DriverSettings.DriverTypeToPcanDevice(m_driverType) != device.DeviceType)
            {
                return false;
            }

            if (!device.GetUintParameter(Peak.Can.PcanApi.UInt32Parameter.HardwareDriverNumber, out UInt32 typeNumber))
            {
                return false;
            }

            // The comparison widens both sides to long, so a HardwareType of -1 never matches.
            // After a match, a device id alone decides if this entry has one. Without an id, PCI
            // falls back to bus and slot, LAN to the IP address, and other types never match.
            if (typeNumber == HardwareType)
            {
                if (HasDeviceID)
                {
                    if (!(device.HasDeviceID && (DeviceID == device.DeviceID)))
                    {
                        return false;
                    }
                }
                else
                {
                    if (device is PciDevice pciDev)
                    {
                        if (!pciDev.GetUintParameter(Peak.Can.PcanApi.UInt32Parameter.HardwareDevice, out UInt32 dev) ||
                            (pciDev.Bus != PciBus) || (dev != PciSlot))
                        {
                            return false;
                        }
                    }
                    else if (device is LanDevice lanDev)
                    {
                        if (lanDev.IpAdress != IpAddress)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">Object to compare with this instance, or null.</param>
        /// <returns><c>true</c> if <paramref name="obj"/> is an instance of class RP1210CDevice and equals the value of this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // IpehNumber, PciBus, PciSlot and IpAddress are not compared. DeviceID only counts
            // when HasDeviceID is set.
            return ((obj is RP1210CDevice obj2) && (m_driverType == obj2.m_driverType) && (IsValid == obj2.IsValid) &&
                (ID == obj2.ID) && (Name == obj2.Name) && (Channels == obj2.Channels) &&
                (HardwareType == obj2.HardwareType) && (HasDeviceID == obj2.HasDeviceID) &&
                (!HasDeviceID || (DeviceID == obj2.DeviceID)));
        }

        /// <summary>
        /// Returns the hash code for this instance of class RP1210CDevice.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // DeviceID joins the hash only when HasDeviceID is set, matching Equals, so equal
            // instances hash alike.
            if (HasDeviceID)
            {
                return HashCode.Combine(m_driverType, IsValid, ID, Name, Channels, HardwareType, HasDeviceID, DeviceID);
            }
            else
            {
                return HashCode.Combine(m_driverType, IsValid, ID, Name, Channels, HardwareType, HasDeviceID);
            }
        }
    }
}
