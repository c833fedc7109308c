namespace SettingsBackend
{
    /// <summary>
    /// Architecture an API dll is built for
    /// </summary>
    public enum ApiArchitecture
    {
        unknown,
        x86,
        x64,
        ARM64,
        ARM64EC,
        ARM64X
    }
}
