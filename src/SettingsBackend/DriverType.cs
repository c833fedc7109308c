namespace SettingsBackend
{
    /// <summary>
    /// Kinds of PEAK drivers; Virtual to DCI are the drivers that can be installed
    /// </summary>
    public enum DriverType
    {
        Virtual,
        PCI,
        USB,
        PCCard,
        LAN,
        LIN,
        DCI,
        NET,
        None
    }
}
