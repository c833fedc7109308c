/*
 * Event data holding the available pass-through versions; the constructor stores the array
 * reference, not a copy.
 */
namespace SettingsBackend;

public class PassThroughAvailabilityChangedEventArgs : EventArgs
{
    public PassThroughVersion[] AvailableVersions { get; private set; }

    public PassThroughAvailabilityChangedEventArgs(PassThroughVersion[] availableVersions)
    {
        AvailableVersions = availableVersions;
    }
}
