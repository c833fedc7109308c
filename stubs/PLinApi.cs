// Stand-in for PEAK's .NET header of PLIN-API (PLinApi.cs), which can't be had here:
// only the members that LinDevice and LinApiManager call, importing "PLinApi.dll".
using System.Runtime.InteropServices;
using System.Text;

namespace Peak.Lin
{
    /// <summary>
    /// Result codes of PLIN-API
    /// </summary>
    public enum TLINError : int
    {
        /// <summary>
        /// Only errOK is named in this stub, unlike PLIN-API, which names its other result codes
        /// too; other codes still arrive as unnamed values.
        /// </summary>
        errOK = 0
    }

    /// <summary>
    /// Hardware parameters
    /// </summary>
    public enum TLINHardwareParam : ushort
    {
        hwpName = 1,
        hwpDeviceNumber = 2,
        hwpChannelNumber = 3,
        hwpType = 4,
        hwpFirmwareVersion = 5,
        hwpIdNumber = 6
    }

    /// <summary>
    /// A version number
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TLINVersion
    {
        public short Major;
        public short Minor;
        public short Revision;
        public short Build;
    }

    /// <summary>
    /// PLIN-API calls
    /// </summary>
    public static class PLinApi
    {
        public const int MaxNameLength = 48;

        [DllImport("PLinApi.dll", EntryPoint = "LIN_RegisterClient")]
        public static extern TLINError RegisterClient(string name, IntPtr windowHandle, out byte client);

        [DllImport("PLinApi.dll", EntryPoint = "LIN_GetAvailableHardware")]
        public static extern TLINError GetAvailableHardware([Out] ushort[] handles, ushort bufferSize, out int count);

        [DllImport("PLinApi.dll", EntryPoint = "LIN_GetHardwareParam")]
        public static extern TLINError GetHardwareParam(ushort hardware, TLINHardwareParam parameter, out int value, ushort bufferSize);

        [DllImport("PLinApi.dll", EntryPoint = "LIN_GetHardwareParam")]
        public static extern TLINError GetHardwareParam(ushort hardware, TLINHardwareParam parameter, StringBuilder value, ushort bufferSize);

        [DllImport("PLinApi.dll", EntryPoint = "LIN_GetHardwareParam")]
        public static extern TLINError GetHardwareParam(ushort hardware, TLINHardwareParam parameter, out TLINVersion value, ushort bufferSize);

        [DllImport("PLinApi.dll", EntryPoint = "LIN_SetHardwareParam")]
        public static extern TLINError SetHardwareParam(byte client, ushort hardware, TLINHardwareParam parameter, ref int value, ushort bufferSize);

        [DllImport("PLinApi.dll", EntryPoint = "LIN_IdentifyHardware")]
        public static extern TLINError IdentifyHardware(ushort hardware);

        [DllImport("PLinApi.dll", EntryPoint = "LIN_GetVersionInfo")]
        public static extern TLINError GetVersionInfo(StringBuilder text, ushort bufferSize);
    }
}
