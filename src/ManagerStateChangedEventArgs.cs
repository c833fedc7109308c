/*
 * Carries the PLIN manager's loaded flag and version string to ManagerStateChanged handlers; both
 * are fixed by the constructor.
 */
namespace SettingsBackend;

public class ManagerStateChangedEventArgs : EventArgs
{
    public bool ManagerLoaded { get; private set; }

    public string ManagerVersion { get; private set; }

    public ManagerStateChangedEventArgs(bool managerLoaded, string managerVersion)
    {
        ManagerLoaded = managerLoaded;
        ManagerVersion = managerVersion;
    }
}
