namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Hardware parameters read with PcanApi.GetHwParam
    /// </summary>
    public enum CanApi2Parameter : uint
    {
        FirmwareRevision = 1
    }
}
