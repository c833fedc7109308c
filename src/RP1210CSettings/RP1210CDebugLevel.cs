namespace SettingsBackend
{
    /// <summary>
    /// Debug level of an RP1210C API; other levels arrive as numbers
    /// </summary>
    public enum RP1210CDebugLevel
    {
        /// <summary>
        /// This value is negative, so it cannot clash with any numeric level of zero or above.
        /// </summary>
        NoDebug = -1
    }
}
