namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Type of a CAN object exchanged with the PCAN-API
    /// </summary>
    public enum ObjectType
    {
        DataFrame,
        DataFrameFD,
        RemoteTransmitRequest,
        HardwareStatus,
        ErrorFrame,
        ErrorCounterDecrement,
        BusLoad,
        EventPnP,
        EventErrorFD,
        EventParameterChanged,
        InterframeSpacePause
    }
}
