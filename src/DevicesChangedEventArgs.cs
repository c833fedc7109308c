/*
 * Holds the result of one search: the manager's update message type and the arrays of items that
 * appeared and vanished, all set once.
 */
namespace SettingsBackend;

public class DevicesChangedEventArgs : EventArgs
{
    public uint MessageType { get; private set; }

    public object[] AddedDevices { get; private set; }

    public object[] RemovedDevices { get; private set; }

    public DevicesChangedEventArgs(uint messageType, object[] addedDevices, object[] removedDevices)
    {
        MessageType = messageType;
        AddedDevices = addedDevices;
        RemovedDevices = removedDevices;
    }
}
