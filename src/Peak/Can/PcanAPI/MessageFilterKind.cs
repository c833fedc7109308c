namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Kind of CAN-IDs a message filter applies to
    /// </summary>
    public enum MessageFilterKind : byte
    {
    }
}
