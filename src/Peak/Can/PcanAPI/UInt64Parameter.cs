namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Parameters of 64-bit value, each with the code of its PCAN_PARAM_ entry
    /// </summary>
    public enum UInt64Parameter : ushort
    {
    }
}
