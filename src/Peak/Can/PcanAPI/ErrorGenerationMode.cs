namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Mode of the bus error generation
    /// </summary>
    public enum ErrorGenerationMode : ushort
    {
        Off
    }
}
