namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Class of the object a parameter belongs to
    /// </summary>
    /// <remarks>The native records marshal it as 4 bytes</remarks>
    public enum ObjectClass : uint
    {
        Driver,
        Hardware,
        Client
    }
}
