namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Kind of a plug and play event
    /// </summary>
    public enum PlugType : uint
    {
        PlugIn
    }
}
