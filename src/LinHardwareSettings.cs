/*
 * Tracks whether the PLIN manager is loaded and which LIN devices are present, both through the
 * LinApiManager singleton. UpdateManagerState polls the loaded flag and, only when it flips,
 * rereads the version from the service registry entry and raises ManagerStateChanged. Refresh runs
 * that check, then does a mark-and-sweep over m_devices. Every known device is marked false, each
 * one the hardware scan reports is marked true or added, and those still false are removed, with
 * additions and removals sent through SendDevicesChanged.
 */
using Microsoft.Win32;
using System.Diagnostics;

namespace SettingsBackend
{
    public class LinHardwareSettings : SettingsManager
    {
        public delegate void ManagerStateChangedEventHandler(object sender, ManagerStateChangedEventArgs e);

        public event ManagerStateChangedEventHandler? ManagerStateChanged;

        public bool Available => LinApiManager.Instance.Available;

        public bool ManagerLoaded { get; private set; }

        public string ManagerVersion { get; private set; } = "";

        /// <summary>
        /// The value is a seen-in-this-scan mark used inside Refresh; entries are normally true
        /// between refreshes but are left false if the hardware query fails.
        /// </summary>
        private Dictionary<LinDevice, bool> m_devices;


        public LinHardwareSettings() : base((uint)SettingUpdateMessageType.LinGeneral)
        {
            m_devices = new Dictionary<LinDevice, bool>();
            // ManagerLoaded starts false, so the version is read here only if the manager is
            // already loaded; otherwise ManagerVersion stays empty until the state flips. No
            // handler can be attached yet, so no one sees an event from this call.
            UpdateManagerState();
        }

        private void UpdateManagerState()
        {
            bool prevState = ManagerLoaded;
            ManagerLoaded = LinApiManager.Instance.CheckManagerState();

            if (ManagerLoaded != prevState)
            {
                UpdateManagerVersion();
                ManagerStateChanged?.Invoke(this, new ManagerStateChangedEventArgs(ManagerLoaded, ManagerVersion));
            }
        }

        private void UpdateManagerVersion()
        {
            string driverRegistrySubKey = @"System\CurrentControlSet\Services\PLIN Manager";
            using (RegistryKey? key = Registry.LocalMachine.OpenSubKey(driverRegistrySubKey))
            {
                if (key != null)
                {
                    string? filePath = (string?)key.GetValue("ImagePath");
                    if (filePath != null)
                    {
                        // The service ImagePath may be quoted, and the quotes have to be removed
                        // before the file is opened.
                        filePath = filePath.Trim('"');
                        var versionInfo = FileVersionInfo.GetVersionInfo(filePath);

                        if (versionInfo != null && versionInfo.FileVersion != null)
                        {
                            ManagerVersion = versionInfo.FileVersion;
                            return;
                        }
                      
                    }
                }
            }
            // Fallback when the key, the ImagePath value or the file version is missing.
            ManagerVersion = "?";
        }

        protected override void Refresh()
        {
            UpdateManagerState();
            LinDevice[] oldDevices = m_devices.Keys.ToArray();
            foreach (LinDevice device in oldDevices)
            {
                m_devices[device] = false;
            }

            List<UInt16> hardware = new List<ushort>();
            // On failure this returns after all devices are marked false but before the sweep, so
            // nothing is removed or reported, and the next successful Refresh marks them again.
            if (!LinApiManager.Instance.GetAvailableHardware(hardware))
                return;

            List<LinDevice> newDevices = new List<LinDevice>();
            List<LinDevice> removedDevices = new List<LinDevice>();
            foreach (UInt16 handle in hardware)
            {
                LinDevice? device = LinDevice.CreateDevice(handle);
                // A known device whose handle yields null here is never re-marked, so the sweep
                // removes it.
                if (device == null)
                    continue;

                if (!m_devices.ContainsKey(device))
                {
                    m_devices.Add(device, true);
                    newDevices.Add(device);
                }
                else
                {
                    m_devices[device] = true;
                }
            }
            // Example: known {A, B}, scan returns A and C; A is marked true again, C is added as
            // new, B stays false and is removed, so the event carries new [C] and removed [B].
            foreach (LinDevice device in oldDevices)
            {
                if (m_devices[device] == false)
                {
                    removedDevices.Add(device);
                    m_devices.Remove(device);
                }
            }

            if (newDevices.Count > 0 || removedDevices.Count > 0)
                SendDevicesChanged(newDevices.ToArray(), removedDevices.ToArray());
        }
    }
}
