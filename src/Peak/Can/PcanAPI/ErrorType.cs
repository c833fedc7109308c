namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Type of a CAN error frame
    /// </summary>
    public enum ErrorType : byte
    {
        Undefined
    }
}
