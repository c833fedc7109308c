/*
 * Wraps the PLIN-API calls that the settings need behind one instance, which is created on first
 * use. The constructor probes the library with an empty hardware query and records in Available
 * whether the dll loads. Each later call checks Available first, so without the dll the methods
 * return false instead of throwing. Reading needs no client; only SetHardwareParam registers one,
 * on first use, and keeps its handle. Each method returns the API's success as a bool and hands
 * out its value through an out or list parameter.
 */
using Peak.Lin;
using System.Runtime.InteropServices;
using System.Text;

namespace SettingsBackend
{
    /// <summary>
    /// Access to PEAK's PLIN-API (PLinApi.dll)
    /// </summary>
    public class LinApiManager
    {
        private static LinApiManager? m_instance;

        /// <summary>
        /// Gets the one instance
        /// </summary>
        public static LinApiManager Instance => m_instance ??= new LinApiManager();

        /// <summary>
        /// Zero means that no client has been registered yet.
        /// </summary>
        private byte m_client = 0;

        /// <summary>
        /// Gets a value indicating whether PLinApi.dll can be loaded
        /// </summary>
        public bool Available { get; private set; }

        private LinApiManager()
        {
            try
            {
                // A zero-length buffer is enough here: the call only has to make the runtime load
                // the dll.
                PLinApi.GetAvailableHardware(new ushort[0], 0, out _);
                Available = true;
            }
            catch (DllNotFoundException)
            {
                Available = false;
            }
        }

        /// <summary>
        /// Checks whether the PLIN manager answers
        /// </summary>
        public bool CheckManagerState()
        {
            return Available && PLinApi.GetAvailableHardware(new ushort[0], 0, out _) == TLINError.errOK;
        }

        /// <summary>
        /// Adds the handles of the available LIN hardware to a list
        /// </summary>
        public bool GetAvailableHardware(List<ushort> hardware)
        {
            ushort[] handles = new ushort[255];
            // The size is given in bytes: 255 handles of 2 bytes give 510.
            if (!Available || PLinApi.GetAvailableHardware(handles, (ushort)(handles.Length * sizeof(ushort)), out int count) != TLINError.errOK)
                return false;

            // Only the first count entries are filled, and they are appended to the caller's list
            // without clearing it.
            hardware.AddRange(handles.Take(count));
            return true;
        }

        public bool GetHardwareName(ushort handle, out string name)
        {
            var buffer = new StringBuilder(PLinApi.MaxNameLength);
            bool result = Available && PLinApi.GetHardwareParam(handle, TLINHardwareParam.hwpName, buffer, (ushort)buffer.Capacity) == TLINError.errOK;
            // When Available is false no call is made, and name is "".
            name = buffer.ToString();
            return result;
        }

        public bool GetHardwareParam(ushort handle, TLINHardwareParam parameter, out int value)
        {
            // The out value must be assigned before the && can skip the call.
            value = 0;
            return Available && PLinApi.GetHardwareParam(handle, parameter, out value, sizeof(int)) == TLINError.errOK;
        }

        public bool GetFirmwareVersion(ushort handle, out Version version)
        {
            // Initialised so that the version is 0.0.0 when the call is skipped.
            TLINVersion firmware = new TLINVersion();
            bool result = Available && PLinApi.GetHardwareParam(handle, TLINHardwareParam.hwpFirmwareVersion, out firmware, (ushort)Marshal.SizeOf(firmware)) == TLINError.errOK;
            // The revision goes into the Build part of Version, so firmware 2, 1, 5 reads as
            // 2.1.5.
            version = new Version(firmware.Major, firmware.Minor, firmware.Revision);
            return result;
        }

        public bool IdentifyHardware(ushort handle)
        {
            return Available && PLinApi.IdentifyHardware(handle) == TLINError.errOK;
        }

        /// <summary>
        /// Changes a hardware parameter through a client of this manager, registered when first needed
        /// </summary>
        public bool SetHardwareParam(ushort handle, TLINHardwareParam parameter, int value)
        {
            if (!Available)
                return false;

            // A client is registered only while m_client is 0, and later calls reuse it.
            if (m_client == 0 && PLinApi.RegisterClient("SettingsBackend", IntPtr.Zero, out m_client) != TLINError.errOK)
                return false;

            // The value is passed by reference with its size of 4 bytes.
            return PLinApi.SetHardwareParam(m_client, handle, parameter, ref value, sizeof(int)) == TLINError.errOK;
        }

        /// <summary>
        /// Reads the version information of the LIN driver
        /// </summary>
        public bool GetLinVersionInfo(out string info)
        {
            var buffer = new StringBuilder(255);
            bool result = Available && PLinApi.GetVersionInfo(buffer, (ushort)buffer.Capacity) == TLINError.errOK;
            info = buffer.ToString();
            return result;
        }
    }
}
