namespace Peak.Can.PcanApi
{
    /// <summary>
    /// A CAN frame that carries data
    /// </summary>
    public interface IDataFrame : IFrame
    {
    }
}
