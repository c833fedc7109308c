namespace SettingsBackend
{
    /// <summary>
    /// DebugMode of an RP1210C API
    /// </summary>
    public enum RP1210CAppendModeSetting
    {
        /// <summary>
        /// Append is the only named mode, and its value is 1.
        /// </summary>
        Append = 1
    }
}
