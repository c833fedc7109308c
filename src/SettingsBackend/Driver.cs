/*
 * Represents one installed driver, for a CAN device kind or LIN, with its version, loaded state
 * and version info text. The constructor sets the version, probes whether the driver is loaded,
 * and reads its info text. It then decides from the version whether the driver accepts registry
 * writes. UpdateDriverLoadedState can be called again later and refreshes the info text when the
 * state changes. WriteActiveDeviceToRegistry sets the CanApi2 Device value by sending a marshalled
 * request structure through PcanApi.InternIoctl rather than through the registry API.
 */
using System.Runtime.InteropServices;
using Peak.Can.PcanApi;

namespace SettingsBackend
{
    public partial class Driver : PeakSoftware
    {
        public bool IsLoaded { get; private set; }
        public bool IsLin { get; private set; }
        public bool InfoAvailable { get; private set; } = false;
        public string Info { get; private set; }
        /// <summary>
        /// Decided once in the constructor from the driver version; LIN drivers never get registry
        /// writes.
        /// </summary>
        public bool CanWriteRegistry { get; private set; }

        public bool CanBeActiveDevice { get; private set; }

        DriverType m_driverType;
        private string m_registryPath;

        public string Identifier { get { return DriverSettings.DriverTypeToName(m_driverType); } }

        public Driver(DriverType type, string fileName, string fileVersion, string fullName, bool canBeActiveDevice) : base(fileName, fileVersion)
        {
            m_driverType = type;
            IsLin = type == DriverType.LIN;
            FileName = fileName;
            // Trim removes 'd' from both ends, e.g. "4.3.2d" becomes "4.3.2".
            SoftwareVersion = fileVersion.Trim('d'); // remove development indicator
            m_registryPath = "System\\CurrentControlSet\\Services\\" + DriverSettings.DriverTypeToName(type);
            CanBeActiveDevice = canBeActiveDevice;

            // IsLoaded starts false, so for a loaded driver this call already refreshes the info
            // once and UpdateInfo reads it again; a driver that is not loaded gets its info only
            // from the explicit call.
            UpdateDriverLoadedState();
            UpdateInfo();

            if (type != DriverType.LIN)
                CanWriteRegistry = CheckRegistryAccess();
            else
                CanWriteRegistry = false;

            FileIcon = System.Drawing.Icon.ExtractAssociatedIcon(fullName);
        }

        /// <summary>
        /// Requires a dotted version of at least three numeric parts that is at least 3.10.1:
        /// "3.10.1" and "4.0.0" pass, "3.10.0", "3.9.20" and "3.10" fail.
        /// </summary>
        private bool CheckRegistryAccess()
        {
            // assuming that the driver version is already set here

            if (SoftwareVersion == "")
                return false;

            var versionParts = SoftwareVersion.Split('.');
            int major, minor, release;
            if (versionParts.Length < 3 || !Int32.TryParse(versionParts[0], out major) || !Int32.TryParse(versionParts[1], out minor) || !Int32.TryParse(versionParts[2], out release)) {
                return false;
            }

            if (major > 3)
                return true;
            else if (major == 3 && minor > 10)
                return true;
            else if (major == 3 && minor == 10 && release >= 1)
                return true;
            else
                return false;
        }


        internal bool HasDriverType(DriverType type)
        {
            return m_driverType == type;
        }

        /// <summary>
        /// Returns true only when the loaded state changed since the last check, and then also
        /// reloads the info text, so callers can tell whether anything needs refreshing.
        /// </summary>
        internal bool UpdateDriverLoadedState()
        {
            var wasLoaded = IsLoaded;

            if (m_driverType == DriverType.LIN)
                IsLoaded = UpdateLinDriverState();
            else
                IsLoaded = UpdateCanDriverState();

            if (wasLoaded != IsLoaded)
            {
                UpdateInfo();
                return true;
            }

            return false;
        }

        /// <summary>
        /// A driver counts as loaded when its PCAN device can be opened; the device is closed again
        /// right away so the probe leaves nothing open.
        /// </summary>
        private bool UpdateCanDriverState()
        {
            var device = DriverSettings.DriverTypeToPcanDevice(m_driverType);
            if (PcanApi.OpenPcanDevice(device) == StatusErrors.Ok)
            {
                PcanApi.ClosePcanDevice(device);
                return true;
            }
            else
                return false;
        }

        private void UpdateInfo()
        {
            if (m_driverType == DriverType.LIN)
                UpdateLinInfo();
            else
                UpdateCanInfo();
        }

        private void UpdateLinInfo()
        {
            string info;
            // When the query fails, only InfoAvailable is cleared and any earlier Info text stays
            // in place.
            if (LinApiManager.Instance.GetLinVersionInfo(out info))
            {
                InfoAvailable = true;

                // strip the artist and website information since it is redundant
                if (info.IndexOf("PLIN_USB") != -1)
                {
                    info = info.Substring(info.IndexOf("PLIN_USB"));
                }
                else
                {
                    info = info.Substring(info.IndexOf("Copyright"));
                }

                Info = info;
            }
            else
            {
                InfoAvailable = false;
            }
        }

        private void UpdateCanInfo()
        {
            // read the driver version information
            string info;
            if (PcanApi.GetDriverVersionInfo(DriverSettings.DriverTypeToPcanDevice(m_driverType), out info) == StatusErrors.Ok)
            {
                InfoAvailable = true;
                Info = info;
            }
            else
            {
                InfoAvailable = false;
            }
        }

        /// <summary>
        /// Writes the same Device value under the native key and, on 64-bit Windows, under the
        /// Wow6432Node key. Each parent key is written first with an empty value name and value,
        /// and those writes are not checked. The result is true if either Device write succeeded.
        /// </summary>
        internal bool WriteActiveDeviceToRegistry(string newValue)
        {
            if (!CanWriteRegistry)
                return false;

            WriteToRegistry("\\Registry\\Machine\\SOFTWARE\\PEAK-System", "", "");
            bool wasSuccessful = WriteToRegistry("\\Registry\\Machine\\SOFTWARE\\PEAK-System\\CanApi2", "Device", newValue);
            if (Environment.Is64BitOperatingSystem)
            {
                WriteToRegistry("\\Registry\\Machine\\SOFTWARE\\Wow6432Node\\PEAK-System", "", "");
                wasSuccessful |= WriteToRegistry("\\Registry\\Machine\\SOFTWARE\\Wow6432Node\\PEAK-System\\CanApi2", "Device", newValue);
            }

            return wasSuccessful;
        }

        /// <summary>
        /// Names are passed with their character counts, the value as UTF-16 bytes with its byte
        /// count, e.g. "abc" gives valueLength 6. A value longer than 512 characters exceeds the
        /// 1024-byte buffer and Array.Copy throws.
        /// </summary>
        private bool WriteToRegistry(string path, string key, string newValue)
        {
            InternIoCtl_WriteRegistry param = new InternIoCtl_WriteRegistry();
            param.value = new byte[1024];

            param.keyName = path;
            param.keyNameLength = (UInt16)path.Length;
            param.valueName = key;
            param.valueNameLength = (UInt16)key.Length;
            byte[] newBufferValue = System.Text.Encoding.Unicode.GetBytes(newValue);
            System.Array.Copy(newBufferValue, param.value, newBufferValue.Length);
            param.valueLength = (UInt32)newBufferValue.Length;
            // we only write String values
            param.valueType = 1;

            UInt32 bytesReturned = 0;
            UInt16 paramSize = (UInt16)Marshal.SizeOf(param);

            // prepare buffers
            byte[] byteBuffer = new byte[paramSize];
            byte[] byteBufferReturn = new byte[paramSize];

            // copy struct to buffer and back to struct to apply alignment
            IntPtr p = Marshal.AllocHGlobal(paramSize);
            // Marshalling lays out the fixed-size strings and value array inline with the
            // platform's padding, giving the byte image sent in the request; the temporary native
            // block is freed right after copying.
            Marshal.StructureToPtr(param, p, false);
            Marshal.Copy(p, byteBuffer, 0, paramSize);
            Marshal.FreeHGlobal(p);

            // The output buffer has the same size as the input, and only the returned status code
            // is evaluated.
            StatusErrors result = PcanApi.InternIoctl(DriverSettings.DriverTypeToPcanDevice(m_driverType), 6u, 0, byteBuffer, paramSize, byteBufferReturn, paramSize, ref bytesReturned);
            return result == StatusErrors.Ok;
        }

        public override bool Equals(object? obj)
        {
            Driver? driver = obj as Driver;
            if (driver == null)
                return false;

            // Info text is not compared; besides the base comparison only the driver type and the
            // loaded and info-available flags count.
            return (base.Equals(obj) &&
                    m_driverType == driver.m_driverType &&
                    IsLoaded == driver.IsLoaded &&
                    InfoAvailable == driver.InfoAvailable);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(base.GetHashCode(), m_driverType, IsLoaded, InfoAvailable);
        }

        /// <summary>
        /// Returns for sorting: True if driver1 is alphabetically above driver2, else False.
        /// </summary>
        /// <returns>InfoAvailable == false || Driver1.Info &gt; Driver2.Info || IsLoaded</returns>
        public static bool operator >(Driver driver1, Driver driver2)
        {
            // information should be displayed first
            // loaded drivers before not loaded

            if (driver1.m_driverType != driver2.m_driverType)
                return driver1.m_driverType > driver2.m_driverType;

            // After the driver type enum value, a driver with info text ranks above one without,
            // then Info text is compared descending, and finally a loaded driver1 counts as
            // greater. Example: same type and neither has info, so the result is driver1.IsLoaded.
            if (driver1.InfoAvailable != driver2.InfoAvailable)
                return driver1.InfoAvailable;

            if (driver1.InfoAvailable)
            {
                if (driver1.Info != driver2.Info)
                    return String.Compare(driver1.Info, driver2.Info) > 0;
            }
            
            return driver1.IsLoaded;
        }

        /// <summary>
        /// Returns for sorting: True if driver1 is alphabetically below driver2, else False.
        /// </summary>
        /// <returns>InfoAvailable == true || Driver1.Info &lt; Driver2.Info || !IsLoaded</returns>
        public static bool operator <(Driver driver1, Driver driver2)
        {
            // Less is everything that is neither Equals nor greater.
            return (!driver1.Equals(driver2) && !(driver1 > driver2));
        }

        /// <summary>
        /// Unicode sequential layout turns keyName and valueName into inline UTF-16 arrays of 1024
        /// and 255 characters and value into an inline 1024-byte array, so Marshal.SizeOf gives one
        /// fixed size for every request.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct InternIoCtl_WriteRegistry
        {
            public StatusErrors result;
            public UInt16 keyNameLength;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string keyName;
            public UInt16 valueNameLength;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string valueName;
            public UInt32 valueType;
            public UInt32 valueLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
            public byte[] value;
        }

        #region DLL Imports

        // needed for service state checks
        [DllImport("Advapi32.dll", EntryPoint = "OpenSCManagerA")]
        static extern IntPtr OpenSCManagerA(IntPtr zeroPointer1, IntPtr zeroPointer2, Int64 desiredAccess);

        [DllImport("Advapi32.dll", EntryPoint = "OpenServiceA")]
        static extern IntPtr OpenServiceA(IntPtr scManager, [MarshalAs(UnmanagedType.LPStr)] string serviceName, Int64 desiredAccess);

        [DllImport("Advapi32.dll", EntryPoint = "QueryServiceStatus")]
        static extern bool QueryServiceStatus(IntPtr scManager, out ServiceStatus serviceStatus);

        [DllImport("Advapi32.dll", EntryPoint = "CloseServiceHandle")]
        static extern bool CloseServiceHandle(IntPtr serviceHandle);

        /// <summary>
        /// Seven 32-bit fields in the order of the Win32 SERVICE_STATUS structure, filled through
        /// QueryServiceStatus's out parameter.
        /// </summary>
        struct ServiceStatus
        {
            public uint serviceType;
            public uint currentState;
            public uint controlsAccepted;
            public uint win32ExitCode;
            public uint serviceSpecificExitCode;
            public uint checkPoint;
            public uint waitHint;
        }

        #endregion
    }
}
