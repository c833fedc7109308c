/*
 * Manages RP1210C debug settings and the devices registered in its ini file. Debug values are read
 * from an information reader on construction and on SetActive, and each debug property setter
 * pushes its value to a debug writer at once. Adding or removing a device goes through a shared
 * device manager and then reruns Refresh, which rebuilds the device dictionary from the ini device
 * list and reports changes. FoundMatchingApi chooses the parameter format for new devices; until
 * it runs, the new-style format is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Peak.Can.PcanApi;
using Timer = System.Timers.Timer;

namespace SettingsBackend
{
    public class RP1210CSettings : SettingsManager
    {
        private Dictionary<RP1210CDevice, bool> m_devices;

        private RP1210_InformationReader m_informationReader;
        private RP1210_DebugWriter m_debugWriter;
        /// <summary>
        /// True when the matched API's software version is below 3.0.0; selects the old parameter
        /// string format.
        /// </summary>
        private bool m_oldStyle;

        private RP1210CDebugLevel m_debugLevel;
        public RP1210CDebugLevel DebugLevel
        {
            get { return m_debugLevel; }
            // The setter also writes through the debug writer, and the writer's success result is
            // dropped here.
            set { m_debugLevel = value; m_debugWriter.SetDebugLevel((int)value); }
        }

        private string m_debugFilePath;
        public string DebugFilePath
        {
            get { return m_debugFilePath; }
            set { m_debugFilePath = value; m_debugWriter.SetDebugPath(value); }
        }
        private uint m_debugFileSize;
        public uint DebugFileSize
        {
            get { return m_debugFileSize; }
            set { m_debugFileSize = value;  m_debugWriter.SetDebugFileSize(value); }
        }
        private bool m_debugAppendMode;
        public bool DebugAppendMode
        {
            get { return m_debugAppendMode; }
            set { m_debugAppendMode = value; m_debugWriter.SetDebugAppendMode(value); }
        }

        public string IniFileOperationError { get; set; }
        public string DefaultDebugFileName => "RP1210C_DebugLog.txt";

        /// <summary>
        /// The writer must exist before UpdateDebugSettings runs, because every debug property
        /// setter calls it.
        /// </summary>
        public RP1210CSettings() : base(10)
        {
            m_devices = new Dictionary<RP1210CDevice, bool>();

            m_informationReader = new RP1210_InformationReader("PEAKRP32");
            m_debugWriter = new RP1210_DebugWriter("PEAKRP32");

            UpdateDebugSettings();
        }

        private void UpdateDebugSettings()
        {
            DebugLevel = (RP1210CDebugLevel)m_informationReader.DebugLevel;
            DebugFileSize = (uint)m_informationReader.DebugFileSize;
            // An empty debug file entry falls back to a fixed default path.
            if (m_informationReader.DebugFile != "")
            {
                DebugFilePath = m_informationReader.DebugFile;
            }
            else
            {
                DebugFilePath = @"C:\RP1210C_DebugLog.txt";
            }
            // Append mode is on only when the stored mode equals the Append setting; any other
            // number means off.
            DebugAppendMode = m_informationReader.DebugMode == (int)RP1210CAppendModeSetting.Append;
        }

        public void FoundMatchingApi(Api rpApi)
        {
            // Version parsing throws for malformed strings. For example, "2.5.1" is below 3.0.0
            // and selects the old style, while "3.0.0" does not.
            Version softwareVersion = new Version(rpApi.SoftwareVersion);
            m_oldStyle = softwareVersion < new Version("3.0.0");
        }

        public bool AddRP1210CDevice(CanDevice device, bool useDeviceId)
        {
            if (!AddRPDeviceToIni(device, useDeviceId))
            {
                return false;
            }

            // Rescans the ini so the new device enters the dictionary and a devices-changed event
            // is sent.
            Refresh();
            return true;
        }

        public bool RemoveRP1210CDevice(RP1210CDevice device)
        {
            // Only devices known from the last Refresh can be removed.
            if (!m_devices.ContainsKey(device))
            {
                return false;
            }

            if (!RemoveRPDeviceFromIni(device))
            {
                return false;
            }

            Refresh();
            return true;
        }

        private bool AddRPDeviceToIni(CanDevice device, bool useDeviceId)
        {
            string param;
            if (m_oldStyle)
            {
                param = RP1210CDevice.BuildOldStyleParameterString(device);
            }
            else
            {
                param = RP1210CDevice.BuildNewStyleParameterString(device, useDeviceId);
            }

            // An empty parameter string means the device could not be described; it returns false
            // without touching IniFileOperationError.
            if (param == "")
            {
                return false;
            }

            if (!RP1210CDeviceManager.Instance.RegisterDevice(param))
            {
                // Keeps the manager's last error for the caller; success clears it to an empty
                // string.
                this.IniFileOperationError = RP1210CDeviceManager.Instance.LastError;
                return false;
            }
            else
            {
                this.IniFileOperationError = "";
            }

            return true;
        }

        private bool RemoveRPDeviceFromIni(RP1210CDevice device)
        {
            // The device ID is narrowed to a byte for the manager call.
            if (!RP1210CDeviceManager.Instance.UnregisterDevice((byte)device.ID))
            {
                this.IniFileOperationError = RP1210CDeviceManager.Instance.LastError;
                return false;
            }
            else
            {
                this.IniFileOperationError = "";
            }

            return true;
        }

        /// <summary>
        /// Resends all four debug settings to the writer in order and stops at the first one that
        /// fails; with NoDebug nothing is written and the result is false.
        /// </summary>
        public bool ChangeDebugLog()
        {
            if (this.DebugLevel == RP1210CDebugLevel.NoDebug)
            {
                return false;
            }

            if (m_debugWriter.SetDebugLevel((int)this.DebugLevel)
                && m_debugWriter.SetDebugFileSize(this.DebugFileSize)
                && m_debugWriter.SetDebugPath(this.DebugFilePath)
                && m_debugWriter.SetDebugAppendMode(this.DebugAppendMode))
            { 
                return true;
            }

            return false;
        }

        public bool IsRP1210CApi(Api api)
        {
            // An exact, case-sensitive match on the API's file name.
            return api.FileName.Equals("PEAKRP32.dll");
        }

        public bool CanBeRP1210CDevice(CanDevice device)
        {
            // PC Card devices are never offered for RP1210C.
            return (device.DeviceType == PcanDevice.Pci || device.DeviceType == PcanDevice.Usb || device.DeviceType == PcanDevice.Lan);
        }

        public override void SetActive()
        {
            base.SetActive();
            // Reloads the debug settings from the reader after the base activation.
            UpdateDebugSettings();
        }

        protected override void Refresh()
        {
            List<RP1210CDevice> addedDevices = new List<RP1210CDevice>();
            List<RP1210CDevice> removedDevices = new List<RP1210CDevice>();

            // Only this snapshot is swept below, so devices added in the same pass are never
            // considered for removal.
            RP1210CDevice[] knownDevices = m_devices.Keys.ToArray();
            foreach (RP1210CDevice d in knownDevices)
                m_devices[d] = false;

            foreach (RP1210CDevice device in GetDevicesFromIni())
            {
                if (m_devices.ContainsKey(device))
                {
                    m_devices[device] = true;
                }
                else
                {
                    m_devices.Add(device, true);
                    addedDevices.Add(device);
                }
            }

            foreach (RP1210CDevice d in knownDevices)
            {
                if (m_devices[d] == false)
                {
                    removedDevices.Add(d);
                    m_devices.Remove(d);
                }
            }

            if (addedDevices.Count > 0 || removedDevices.Count > 0)
                SendDevicesChanged(addedDevices.ToArray(), removedDevices.ToArray());
        }

        private RP1210CDevice[] GetDevicesFromIni()
        {
            // An empty Devices entry yields an empty array without reading the device list.
            if (m_informationReader.GetValue(RP1210_InformationReader.VendorInformation.Devices) != "")
            {
                List<RP1210CDevice> devices = new List<RP1210CDevice>();
                foreach (RP1210_DeviceInfo deviceInfo in m_informationReader.DevicesList)
                {
                    devices.Add(new RP1210CDevice(deviceInfo));
                }

                return devices.ToArray();
            }

            return new RP1210CDevice[0];
        }
    }
}
