/*
 * Tracks PassThrough driver settings for each supported version and keeps a list of attached CAN
 * channels. Per-version settings live in writable registry keys under the current user.
 * SetActiveVersion accepts only a version found by the last RefreshAvailability, and UpdateValues
 * then loads that version's channel, debug level and log path into the properties. The Change
 * methods write a new value to one or more versions and mirror it locally when the active version
 * is among them. Availability is judged from local-machine registry keys, while Refresh keeps a
 * dictionary of attached channels in step with the driver and reports differences through
 * SendDevicesChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Peak.Can.Basic;
using System.Timers;
using Timer = System.Timers.Timer;

namespace SettingsBackend
{
    public class PassThroughSettings : SettingsManager
    {
        /// <summary>
        /// Backing field for Hardware; it may hold a device on the none-bus channel, which the
        /// getter hides as null.
        /// </summary>
        private PassThroughDevice m_hardware;
        /// <summary>
        /// Attached channels seen by Refresh; the bool is a per-pass mark, true once the channel is
        /// found again and false when it is due for removal.
        /// </summary>
        private Dictionary<PassThroughDevice, bool> m_devices;
        /// <summary>
        /// Versions found by the last RefreshAvailability; it is empty until that runs, so
        /// SetActiveVersion returns false before then.
        /// </summary>
        private List<PassThroughVersion> m_availableVersions;
        private TimerWithData m_availabilityChecker;

        public delegate void AvailabilityChangedEventHandler(object sender, PassThroughAvailabilityChangedEventArgs e);
        public event AvailabilityChangedEventHandler AvailabilityChanged;

        public PassThroughVersion ActiveVersion { get; private set; }
        public PassThrough_DebugLevel DebugLevel { get; private set; }
        public string DebugPath { get; private set; } = "";
        public bool HardwareAvailable { get; private set; }

        public PassThroughDevice Hardware {
            get
            {
                // A missing device and one on the none-bus channel both read as null, so callers
                // only ever see a real channel.
                if (m_hardware == null || m_hardware.PcanBasicChannel == PCANBasic.PCAN_NONEBUS)
                    return null;
                else
                    return m_hardware;
            }
            private set => m_hardware = value;
        }

        public PassThroughSettings() : base(5)
        {
            try
            {
                // The call's result is ignored; only whether the native library loads matters,
                // since a missing library throws DllNotFoundException.
                PCANBasic.GetValue(PCANBasic.PCAN_NONEBUS, TPCANParameter.PCAN_ATTACHED_CHANNELS_COUNT, out uint _, 4);
                HardwareAvailable = true;
            }
            catch (DllNotFoundException)
            {
                HardwareAvailable = false;
            }

            if (!HardwareAvailable)
            {
                // Stops the base class timer when the native library could not be loaded.
                m_timer.Stop();
            }

            m_devices = new Dictionary<PassThroughDevice, bool>();
            m_availableVersions = new List<PassThroughVersion>();

            m_availabilityChecker = new TimerWithData(15000, this);
            // The handler reaches this manager through the timer's Manager property and calls
            // RefreshAvailability(false), so an event fires only on a real change.
            m_availabilityChecker.Elapsed += (sender, e) =>
            {
                TimerWithData timer = sender as TimerWithData;
                if (timer != null)
                {
                    PassThroughSettings settings = timer.Manager as PassThroughSettings;
                    if (settings != null)
                        settings.RefreshAvailability(false);
                }
            };
        }

        public bool SetActiveVersion(PassThroughVersion version)
        {
            // Only versions from the last availability scan can become active; any other version
            // leaves ActiveVersion unchanged and returns false.
            if (m_availableVersions.Contains(version))
            {
                this.ActiveVersion = version;
                UpdateValues();
                return true;
            }

            return false;
        }

        private void UpdateValues()
        {
            // Null when the version's key is absent or the version has no key mapping; the else
            // branch then resets all three properties.
            RegistryKey handle = GetRegKey(ActiveVersion);

            if (handle != null)
            {
                object value = handle.GetValue("PCANHandle");

                // A value of another registry type is skipped and the property keeps its previous
                // value; the stored DWord comes back as an int and is cast to uint, so -1 becomes
                // 4294967295.
                if (value is int channel)
                {
                    this.Hardware = new PassThroughDevice((uint)channel);
                }

                value = handle.GetValue("Debug");

                if (value is int debugLevel)
                {
                    this.DebugLevel = (PassThrough_DebugLevel)debugLevel;
                }

                value = handle.GetValue("LogPath");

                if (value is string path)
                {
                    this.DebugPath = path;
                }

                handle.Close();
            }
            else
            {
                DebugLevel = PassThrough_DebugLevel.NoDebug;
                DebugPath = "";
                Hardware = null;
            }
        }

        /// <summary>
        /// Writes the level to the Debug value of each given version, defaulting to the active one.
        /// It returns false at the first key that cannot be opened; versions earlier in the array
        /// keep the new value, and the property is not updated.
        /// </summary>
        public bool ChangeDebugLevel(PassThrough_DebugLevel newLevel, PassThroughVersion[] versions = null)
        {
            if (versions == null)
            {
                versions = new PassThroughVersion[] { ActiveVersion };
            }

            foreach (PassThroughVersion version in versions)
            {
                RegistryKey handle = GetRegKey(version);
                if (handle == null)
                    return false;

                handle.SetValue("Debug", (int)newLevel);
                handle.Close();
            }

            // The cached property changes only when the active version was among those written.
            if (versions.Contains(ActiveVersion))
                this.DebugLevel = newLevel;

            return true;
        }

        /// <summary>
        /// Follows the same pattern as ChangeDebugLevel, for the LogPath string value.
        /// </summary>
        public bool ChangeDebugFilePath(String newPath, PassThroughVersion[] versions = null)
        {
            if (versions == null)
            {
                versions = new PassThroughVersion[] { ActiveVersion };
            }

            foreach (PassThroughVersion version in versions)
            {
                RegistryKey handle = GetRegKey(version);
                if (handle == null)
                    return false;

                handle.SetValue("LogPath", newPath);
                handle.Close();
            }

            if (versions.Contains(ActiveVersion))
                this.DebugPath = newPath;

            return true;
        }

        /// <summary>
        /// Follows the same pattern, storing the channel as a DWord under PCANHandle so that
        /// UpdateValues reads it back as an int.
        /// </summary>
        public bool ChangeHardware(PassThroughDevice device, PassThroughVersion[] versions = null)
        {
            if (versions == null)
            {
                versions = new PassThroughVersion[] { ActiveVersion };
            }

            foreach (PassThroughVersion version in versions)
            {
                RegistryKey handle = GetRegKey(version);
                if (handle == null)
                    return false;

                handle.SetValue("PCANHandle", device.PcanBasicChannel, RegistryValueKind.DWord);
                handle.Close();
            }

            if (versions.Contains(ActiveVersion))
                this.Hardware = device;

            return true;
        }

        /// <summary>
        /// Opens the version's key for writing, or returns null if the key is absent or the version
        /// has no case here; callers must Close the key.
        /// </summary>
        private RegistryKey GetRegKey(PassThroughVersion version)
        {
            switch (version)
            {
                case PassThroughVersion.v0404:
                    return Registry.CurrentUser.OpenSubKey(@"Software\PEAK-System\PCANPT32\04.04", true);

                case PassThroughVersion.v0500:
                    return Registry.CurrentUser.OpenSubKey(@"Software\PEAK-System\PCANPT32\05.00", true);
            }

            return null;
        }

        /// <summary>
        /// Rescans for installed versions and raises AvailabilityChanged with the new list when the
        /// set differs; resendInfo raises the event even when nothing changed.
        /// </summary>
        public void RefreshAvailability(bool resendInfo)
        {
            List<PassThroughVersion> availableVersions = new List<PassThroughVersion>();
            foreach (PassThroughVersion version in Enum.GetValues(typeof(PassThroughVersion)))
            {
                if (VersionIsAvailable(version))
                {
                    availableVersions.Add(version);
                }
            }

            bool availabilityChanged = false;
            // Different counts always mean a change. With equal counts, the set changed only if an
            // old version is missing from the new list: for old {v0404} and new {v0500}, v0404 is
            // absent, so the list is replaced and the event fires.
            if (this.m_availableVersions.Count != availableVersions.Count)
            {
                this.m_availableVersions.Clear();
                this.m_availableVersions.AddRange(availableVersions);
                AvailabilityChanged?.Invoke(this, new PassThroughAvailabilityChangedEventArgs(availableVersions.ToArray()));
                availabilityChanged = true;
            }
            else
            {
                foreach (PassThroughVersion version in m_availableVersions)
                {
                    if (!availableVersions.Contains(version))
                    {
                        this.m_availableVersions.Clear();
                        this.m_availableVersions.AddRange(availableVersions);
                        AvailabilityChanged?.Invoke(this, new PassThroughAvailabilityChangedEventArgs(availableVersions.ToArray()));
                        availabilityChanged = true;
                        break;
                    }
                }
            }

            // At most one event per call: the resend is skipped when the change branch already
            // raised it.
            if (!availabilityChanged && resendInfo)
                AvailabilityChanged?.Invoke(this, new PassThroughAvailabilityChangedEventArgs(availableVersions.ToArray()));
        }

        /// <summary>
        /// A version counts as installed when its support key under the local machine opens
        /// read-only; the key is closed at once.
        /// </summary>
        private bool VersionIsAvailable(PassThroughVersion version)
        {
            string regPath;
            switch (version)
            {
                case PassThroughVersion.v0404:
                    regPath = @"SOFTWARE\PassThruSupport.04.04\PEAK - PCAN";
                    break;

                case PassThroughVersion.v0500:
                    regPath = @"SOFTWARE\PassThruSupport.05.00\PEAK - PCAN";
                    break;

                default: return false;
            }

            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(regPath);
            if (regKey != null)
            {
                regKey.Close();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unknown versions give an empty string.
        /// </summary>
        public static string GetVersionName(PassThroughVersion version)
        {
            switch (version)
            {
                case PassThroughVersion.v0404:
                    return "04.04";
                case PassThroughVersion.v0500:
                    return "05.00";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Mark and sweep: clear every mark, mark each channel the driver reports, then remove the
        /// unmarked ones. For known {A, B} and reported {B, C}, C is added, B stays and A is
        /// removed, and one SendDevicesChanged call carries both lists.
        /// </summary>
        protected override void Refresh()
        {
            List<PassThroughDevice> addedDevices = new List<PassThroughDevice>();
            List<PassThroughDevice> removedDevices = new List<PassThroughDevice>();

            // Iterates a copy of the keys so the dictionary can be written inside the loop.
            foreach (PassThroughDevice d in m_devices.Keys.ToArray())
                m_devices[d] = false;

            uint count;
            // If either query fails, nothing is marked and every known channel is reported as
            // removed.
            if (PCANBasic.GetValue(PCANBasic.PCAN_NONEBUS, TPCANParameter.PCAN_ATTACHED_CHANNELS_COUNT, out count, 4) == TPCANStatus.PCAN_ERROR_OK)
            {
                if (count > 0)
                {
                    TPCANChannelInformation[] infos = new TPCANChannelInformation[count];
                    if (PCANBasic.GetValue(PCANBasic.PCAN_NONEBUS, TPCANParameter.PCAN_ATTACHED_CHANNELS, infos) == TPCANStatus.PCAN_ERROR_OK)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            PassThroughDevice d = new PassThroughDevice(infos[i].channel_handle);
                            // Whether a channel is already known depends on how PassThroughDevice
                            // keys compare equal in the dictionary.
                            if (!m_devices.ContainsKey(d))
                            {
                                m_devices.Add(d, true);
                                addedDevices.Add(d);
                            }
                            else
                            {
                                m_devices[d] = true;
                            }
                        }
                    }
                }
            }

            foreach (PassThroughDevice d in m_devices.Keys.ToArray())
            {
                if (m_devices[d] == false)
                {
                    m_devices.Remove(d);
                    removedDevices.Add(d);
                }
            }

            // No event is sent when the attached set is unchanged.
            if (addedDevices.Count > 0 || removedDevices.Count > 0)
                SendDevicesChanged(addedDevices.ToArray(), removedDevices.ToArray());
        }
    }
}
