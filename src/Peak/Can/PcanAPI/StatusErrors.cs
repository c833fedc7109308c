namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Result codes of the PCAN-API
    /// </summary>
    public enum StatusErrors : uint
    {
        Ok = 0,
        IllegalParameterType = 0x40000,
        Unknown = 0x10000000
    }
}
