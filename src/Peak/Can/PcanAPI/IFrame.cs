namespace Peak.Can.PcanApi
{
    /// <summary>
    /// A frame on the CAN bus
    /// </summary>
    public interface IFrame
    {
    }
}
