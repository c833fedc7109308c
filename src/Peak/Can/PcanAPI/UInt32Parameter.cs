namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Parameters of 32-bit value, each with the code of its PCAN_PARAM_ entry
    /// </summary>
    public enum UInt32Parameter : ushort
    {
        HardwareDriverNumber = PcanApi.Parameter.PCAN_PARAM_HWDRIVERNR,
        HardwareBus = PcanApi.Parameter.PCAN_PARAM_HWBUS,
        HardwareDevice = PcanApi.Parameter.PCAN_PARAM_HWDEVICE,
        HardwareDeviceNumber = PcanApi.Parameter.PCAN_PARAM_HW_DEVICENR,
        /// <summary>
        /// This member maps to PCAN_PARAM_IS_FD whatever its name says, so the value read is what
        /// that entry returns.
        /// </summary>
        HardwareBitrateDataMax = PcanApi.Parameter.PCAN_PARAM_IS_FD,
        HardwareControllerCount = PcanApi.Parameter.PCAN_PARAM_HWCONTROLLER_COUNT,
        ProcessId = PcanApi.Parameter.PCAN_PARAM_PROCESS_ID,
        PcanBasicChannel = PcanApi.Parameter.PCAN_PARAM_PCANBASIC_TAG
    }
}
