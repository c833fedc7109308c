namespace SettingsBackend
{
    /// <summary>
    /// What is wrong with where an API dll is installed
    /// </summary>
    public enum ApiError
    {
        NoError,
        ArchitectureUnknown,
        ApiOnWrongArchitecture,
        ApiSupposedForSystem32,
        ApiSupposedForSysWOW64,
        ApiInWrongDirectory
    }
}
