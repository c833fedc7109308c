namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Direction in which a CAN error occurred
    /// </summary>
    public enum ErrorDirection : byte
    {
        Xmt
    }
}
