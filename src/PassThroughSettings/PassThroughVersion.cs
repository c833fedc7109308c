namespace SettingsBackend
{
    /// <summary>
    /// Versions of the pass-through (J2534) API
    /// </summary>
    public enum PassThroughVersion
    {
        v0404,
        v0500
    }
}
