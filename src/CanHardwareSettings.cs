/*
 * Tracks which CAN hardware is attached by asking the PCAN API for four device kinds and reporting
 * what appeared or disappeared since the last poll. The constructor reads the active device name
 * once. Refresh builds a fresh list in which each channel-1 entry becomes a device and each later
 * channel is attached as a handle to a matching device. It then diffs that list against the stored
 * one using CanDevice equality, and calls SendDevicesChanged only when something differs.
 */
using Peak.Can.PcanApi;
namespace SettingsBackend;

public class CanHardwareSettings : SettingsManager
{
    public const uint DefaultDeviceId = 0xFFFFFFFF;

    public string ActiveDevice { get; private set; }

    /// <summary>
    /// Device kinds polled by Refresh, in this order; Virtual and PcCard are not queried.
    /// </summary>
    private readonly PcanDevice[] m_pcanDevices;
    /// <summary>
    /// Stored result of the previous Refresh, used as the baseline for the next diff.
    /// </summary>
    private List<CanDevice> m_devices;

    public CanHardwareSettings() : base((uint)SettingUpdateMessageType.SingleHardware)
    {
        m_pcanDevices = new PcanDevice[] {  PcanDevice.Usb, PcanDevice.DCI, PcanDevice.Pci,
                                        PcanDevice.Lan };
        m_devices = new List<CanDevice>();

        // A failed name query leaves ActiveDevice as an empty string rather than null.
        if (PcanApi.GetDeviceName(out string name) == StatusErrors.Ok)
        {
            ActiveDevice = name;
        }
        else
        {
            ActiveDevice = "";
        }
    }

    protected override void Refresh()
    {
        List<CanDevice> newDevices = new List<CanDevice>();
        List<CanDevice> removedDevices = new List<CanDevice>();
        List<CanDevice> foundDevices = new List<CanDevice>();

        foreach (PcanDevice pcanDevice in m_pcanDevices)
        {
            // If the query for a kind fails, none of its devices reach foundDevices, so previously
            // stored devices of that kind are reported as removed.
            if (PcanApi.GetAvailableHardware(pcanDevice, out AvailableHardware[] currentDevices) == StatusErrors.Ok)
            {
                for (int i = 0; i < currentDevices.Length; i++)
                {
                    var newDevice = CanDevice.CreateDevice(currentDevices[i]);
                    if (newDevice == null)
                        continue;

                    // Channel 1 marks the start of a physical device; a repeated channel-1 LAN
                    // entry with the same IpAdress adds a channel to each stored LAN device with
                    // that address instead of adding a new device.
                    if (currentDevices[i].Channel == 1)
                    {
                        if (!foundDevices.Contains(newDevice))
                        {
                            foundDevices.Add(newDevice);
                        }
                        else if (newDevice.DeviceType == PcanDevice.Lan)
                        {
                            var newLan = (LanDevice)newDevice;
                            foreach (var device in foundDevices)
                            {
                                if (device.DeviceType != PcanDevice.Lan)
                                    continue;

                                var lan = (LanDevice)device;
                                if (newLan.IpAdress == lan.IpAdress)
                                    lan.Channels++;
                            }
                        }
                        continue;
                    }

                    // A later channel can only join a device already in foundDevices, and only
                    // when both devices have a DeviceID and the IDs and firmware versions match. A
                    // channel listed before its channel-1 entry, or from a device without an ID,
                    // is dropped.
                    var matchingDevice = foundDevices.FirstOrDefault(device =>
                    {
                        if (!device.ChannelCouldBeMatching(currentDevices[i]))
                            return false;

                        if (device.FirmwareVersion != newDevice.FirmwareVersion)
                            return false;

                        if (device.HasDeviceID != newDevice.HasDeviceID)
                            return false;

                        if (!device.HasDeviceID || device.DeviceID != newDevice.DeviceID)
                            return false;

                        return true;
                    });

                    matchingDevice?.AddHandle(currentDevices[i]);
                }
            }
        }

        // Snapshot taken because the removal loop below removes items from m_devices.
        CanDevice[] old = m_devices.ToArray();

        // A device already stored keeps its existing object; only unseen devices are added and
        // reported.
        foreach (CanDevice device in foundDevices)
        {
            if (!m_devices.Contains(device))
            {
                m_devices.Add(device);
                newDevices.Add(device);
            }
        }

        foreach (CanDevice device in old)
        {
            if (!foundDevices.Contains(device))
            {
                removedDevices.Add(device);
                m_devices.Remove(device);
            }
        }

        if (newDevices.Count > 0 || removedDevices.Count > 0)
            SendDevicesChanged(newDevices.ToArray(), removedDevices.ToArray());
    }
}
