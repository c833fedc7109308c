namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Kind of PCAN device (driver) a call is made to
    /// </summary>
    /// <remarks>The native records marshal it as 4 bytes</remarks>
    public enum PcanDevice : uint
    {
        NONE,
        PcCard,
        Pci,
        Usb,
        Lan,
        Virtual,
        DCI,
        Unknown
    }
}
