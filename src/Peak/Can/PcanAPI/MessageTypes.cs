namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Type of a CAN message
    /// </summary>
    public enum MessageTypes : ushort
    {
        Standard
    }
}
