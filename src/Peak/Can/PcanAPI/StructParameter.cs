/*
 * Lists the PCAN-API parameters whose values are structures and gives each the numeric code of its
 * parameter, so casting a member to ushort yields that code. Every member but
 * OnDelayXmtQueueEmptyEvent takes its value from a PcanApi.Parameter constant.
 */
namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Parameters of structured value, each with the code of its PCAN_PARAM_ entry
    /// </summary>
    public enum StructParameter : ushort
    {
        /// <summary>
        /// Because the members are set from PcanApi.Parameter constants, each constant must fit in
        /// a ushort or the build fails, and changing a constant there changes the member's value
        /// here.
        /// </summary>
        OnReceiveEvent = PcanApi.Parameter.PCAN_PARAM_ONRCV_EVENT_HANDLE,
        /// <summary>
        /// Has no PCAN_PARAM_ entry: a code that no entry uses
        /// </summary>
        OnDelayXmtQueueEmptyEvent = 25,
        BusErrorGeneration = PcanApi.Parameter.PCAN_PARAM_BUSERRORGENERATION,
        DriverVersion = PcanApi.Parameter.PCAN_PARAM_VERSION,
        FirmwareVersion = PcanApi.Parameter.PCAN_PARAM_FIRMWARE_VERSION,
        BootloaderVersion = PcanApi.Parameter.PCAN_PARAM_BOOTLOADER_VERSION,
        CPLDVersion = PcanApi.Parameter.PCAN_PARAM_CPLD_VERSION,
        HardwareVersion = PcanApi.Parameter.PCAN_PARAM_HARDWARE_VERSION,
        BitrateNominal = PcanApi.Parameter.PCAN_PARAM_BITRATE_NOM,
        BitrateFD = PcanApi.Parameter.PCAN_PARAM_BITRATE_FD,
        AcceptanceFilter = PcanApi.Parameter.PCAN_PARAM_ACCEPTANCE_FILTER,
        BusTraffic = PcanApi.Parameter.PCAN_PARAM_TRAFFIC,
        IrqTiming = PcanApi.Parameter.PCAN_PARAM_IRQ_TIMING,
        IoDigitalConfiguration = PcanApi.Parameter.PCAN_PARAM_IO_DIGITAL_CONFIG,
        IoDigitalValue = PcanApi.Parameter.PCAN_PARAM_IO_DIGITAL_VALUE,
        IoDigitalSet = PcanApi.Parameter.PCAN_PARAM_IO_DIGITAL_SET,
        IoDigitalClear = PcanApi.Parameter.PCAN_PARAM_IO_DIGITAL_CLEAR,
        IoAnalogValue = PcanApi.Parameter.PCAN_PARAM_IO_ANALOG_VALUE
    }
}
