namespace SettingsBackend
{
    /// <summary>
    /// Debug level of the pass-through API, stored as "Debug" in the registry; other levels arrive as numbers
    /// </summary>
    public enum PassThrough_DebugLevel
    {
        NoDebug = 0
    }
}
