namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Source of a CAN error frame
    /// </summary>
    public enum ErrorSource : byte
    {
        CAN
    }
}
