namespace SettingsBackend
{
    /// <summary>
    /// State of a device's firmware compared with the newest known for its type
    /// </summary>
    public enum FirmwareState
    {
        UpToDate,
        Outdated
    }
}
