// Stand-in for PEAK's .NET header of PCAN-Basic (PCANBasic.cs), which can't be had here:
// only the members that SettingsBackend calls, importing "PCANBasic.dll".
using System.Runtime.InteropServices;

namespace Peak.Can.Basic
{
    /// <summary>
    /// Result codes of PCAN-Basic
    /// </summary>
    public enum TPCANStatus : uint
    {
        PCAN_ERROR_OK = 0
    }

    /// <summary>
    /// Parameters read with PCANBasic.GetValue
    /// </summary>
    public enum TPCANParameter : byte
    {
        PCAN_ATTACHED_CHANNELS_COUNT = 1,
        PCAN_ATTACHED_CHANNELS = 2
    }

    /// <summary>
    /// Information about an attached PCAN-Basic channel
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TPCANChannelInformation
    {
        public ushort channel_handle;
    }

    /// <summary>
    /// PCAN-Basic calls
    /// </summary>
    public static class PCANBasic
    {
        public const ushort PCAN_NONEBUS = 0;

        [DllImport("PCANBasic.dll", EntryPoint = "CAN_GetValue")]
        public static extern TPCANStatus GetValue(ushort channel, TPCANParameter parameter, out uint buffer, uint bufferLength);

        [DllImport("PCANBasic.dll", EntryPoint = "CAN_GetValue")]
        private static extern TPCANStatus GetValue(ushort channel, TPCANParameter parameter, [Out] TPCANChannelInformation[] buffer, uint bufferLength);

        public static TPCANStatus GetValue(ushort channel, TPCANParameter parameter, TPCANChannelInformation[] buffer)
        {
            return GetValue(channel, parameter, buffer, (uint)(buffer.Length * Marshal.SizeOf(typeof(TPCANChannelInformation))));
        }
    }
}
