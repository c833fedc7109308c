/*
 * Finds which PCAN-family kernel drivers are installed on Windows. For each type it requires the
 * service registry key, the .sys file in the system Drivers folder and, except in one USB case, an
 * oem*.inf whose original name matches. The constructor runs a full scan. Refresh clears and
 * rescans, diffs the result against the previous list and sends only the changes. The public
 * queries work over the found drivers, and the static helpers convert between DriverType, service
 * names and PcanDevice.
 */
using Peak.Can.PcanApi;
using System.Text;

using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace SettingsBackend;

public class DriverSettings : SettingsManager
{
    /// <summary>
    /// Evaluated on every access, so it follows the driver list as Refresh changes it.
    /// </summary>
    public bool CanSetActiveDevice => CheckIfCanSetActiveDevice();

    private List<Driver> m_drivers;
    /// <summary>
    /// LIN is not listed, so a LIN driver is created with canBeActiveDevice false.
    /// </summary>
    private readonly DriverType[] m_possibleActiveDevices;

    public DriverSettings() : base((uint)SettingUpdateMessageType.Driver)
    {
        m_drivers = new List<Driver>();
        m_possibleActiveDevices = new DriverType[] { DriverType.Virtual, DriverType.PCI, DriverType.USB, DriverType.PCCard, DriverType.LAN, DriverType.DCI };
        FindAllDrivers();
    }

    private void FindAllDrivers()
    {
        // Visits every DriverType value numerically from Virtual to DCI inclusive, so it depends
        // on the enum's numeric order.
        for (DriverType type = DriverType.Virtual; type <= DriverType.DCI; type++)
        {
            CheckDriverType(type);
        }
    }

    private bool CheckDriverType(DriverType type)
    {
        var driverRegistrySubKey = String.Format(@"System\CurrentControlSet\Services\{0}", DriverTypeToName(type));

        using (RegistryKey? key = Registry.LocalMachine.OpenSubKey(driverRegistrySubKey))
        {
            // No service key means the driver is not registered; nothing is added.
            if (key == null)
                return false;
        }

        GetDriverAndInfFileName(type, out string driverFileName, out string infFileName);

        string driverFilePath;
        // A 32-bit process on 64-bit Windows is redirected away from the real System32, so the
        // Sysnative alias is used to reach the actual Drivers folder.
        if (!Environment.Is64BitProcess && Environment.Is64BitOperatingSystem)
            driverFilePath = Environment.GetEnvironmentVariable("SystemRoot") + @"\Sysnative\Drivers\" + driverFileName;
        else
            driverFilePath = Environment.SystemDirectory + @"\Drivers\" + driverFileName;

        if (File.Exists(driverFilePath))
        {
            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(driverFilePath);

            bool canBeActiveDevice = false;
            foreach (DriverType t in m_possibleActiveDevices)
            {
                if (type == t)
                {
                    canBeActiveDevice = true;
                    break;
                }
            }

            Driver? newDriver = null;

            // For USB the inf check runs only when CheckIfUsbNeedsInfFile returns true; otherwise
            // the driver is accepted on the .sys file alone.
            if (type != DriverType.USB || CheckIfUsbNeedsInfFile())
            {
                if (DriverIsInstalled(infFileName))
                    newDriver = new Driver(type, driverFileName, fileVersion.FileVersion ?? "", driverFilePath, canBeActiveDevice);
            }
            else
            {
                newDriver = new Driver(type, driverFileName, fileVersion.FileVersion ?? "", driverFilePath, canBeActiveDevice);
            }

            if(newDriver != null)
            {
                // Relies on Driver equality to avoid duplicates in the list.
                if (!m_drivers.Contains(newDriver))
                    m_drivers.Add(newDriver);

                return true;
            }
            else
                return false;
        }

        // Reached when the service key exists but the .sys file does not; it returns true although
        // nothing was added.
        return true;
    }

    private void GetDriverAndInfFileName(DriverType type, out string driverFileName, out string infFileName)
    {
        switch (type)
        {
            case DriverType.Virtual:
                driverFileName = "Pcan_virtual.sys";
                infFileName = "pcan_virtual.inf";
                break;
            case DriverType.PCI:
                driverFileName = "Pcan_pci.sys";
                infFileName = "pcan_pci.inf";
                break;
            case DriverType.USB:
                driverFileName = "Pcan_usb.sys";
                infFileName = "pcan_usb.inf";
                break;
            case DriverType.PCCard:
                driverFileName = "Pcan_pcc.sys";
                infFileName = "pcan_pccard.inf";
                break;
            case DriverType.LAN:
                driverFileName = "Pcan_lan.sys";
                infFileName = "pcan_lan.inf";
                break;
            case DriverType.LIN:
                driverFileName = "Plin_usb.sys";
                infFileName = "plin_usb.inf";
                break;
            case DriverType.DCI:
                driverFileName = "DCI_CAN.sys";
                infFileName = "dci_can.inf";
                break;
            default:
                driverFileName = "";
                infFileName = "";
                break;
        }
    }

    #region pcan_usb workaround
    /// <summary>
    /// Returns false when the pcan_usb service key is missing or its Start value is 1 (the Windows
    /// system-start setting). Returns true for any other Start value, including a missing one.
    /// </summary>
    private bool CheckIfUsbNeedsInfFile()
    {
        var drivername = DriverTypeToName(DriverType.USB);
        var driverRegistrySubKey = @"System\CurrentControlSet\Services\" + drivername;
        using (RegistryKey? key = Registry.LocalMachine.OpenSubKey(driverRegistrySubKey))
        {
            if (key != null)
            {
                int? start = (int?)key.GetValue("Start");

                if (start != null && start == 1)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Native helper that writes the name for an oem*.inf into the supplied buffer and reports
    /// success.
    /// </summary>
    [DllImport("OemToInfFile.dll")]
    static extern bool OemToInfFileFunc([MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] StringBuilder oemFileName, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] StringBuilder infFileName, UInt32 infFileLength);

    private bool DriverIsInstalled(string infFileName)
    {
        // Parent of the System folder plus \inf\, the Windows inf directory.
        String infPath = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.System))?.ToString() + @"\inf\";

        foreach (string oemFile in Directory.EnumerateFiles(infPath, "oem*.inf", SearchOption.TopDirectoryOnly))
        {
            // The slice keeps the leading backslash, so "C:\Windows\inf\oem12.inf" is passed as
            // "\oem12.inf". The result is compared to infFileName with case-sensitive equality.
            if (OemToInfFile(oemFile[oemFile.LastIndexOf('\\')..]) == infFileName)
            {
                return true;
            }
        }

        return false;
    }

    private string OemToInfFile(string oemFile)
    {
        // Capacity and the length passed to the native call are both 260. On failure "" is
        // returned, which never equals a non-empty inf name.
        var infFile = new StringBuilder(260);// MAX_PATH
        if (OemToInfFileFunc(new StringBuilder(oemFile), infFile, 260))
            return infFile.ToString();

        return "";
    }
    #endregion

    private bool CheckIfCanSetActiveDevice()
    {
        return m_drivers.Any((driver) => driver.CanWriteRegistry);
    }

    public void SendAllDrivers()
    {
        if (m_drivers.Count > 0)
            SendDevicesChanged(m_drivers.ToArray(), new object[0]);
    }

    /// <summary>
    /// Writes through the first driver that reports CanWriteRegistry and returns that driver's
    /// result; no other driver is tried.
    /// </summary>
    public bool SetActiveDevice(string newDevice)
    {
        if (!CanSetActiveDevice)
            return false;

        foreach (Driver driver in m_drivers)
        {
            if (driver.CanWriteRegistry)
                return driver.WriteActiveDeviceToRegistry(newDevice);
        }

        return false;
    }

    /// <summary>
    /// Returns IsLoaded of the first driver with the given type. An unrecognised name maps to
    /// DriverType.None and yields false unless a driver claims that type.
    /// </summary>
    public bool CheckDriverState(string driverType)
    {
        DriverType type = DriverNameToType(driverType);

        foreach (Driver driver in m_drivers)
        {
            if (driver.HasDriverType(type))
            {
                return driver.IsLoaded;
            }
        }
        return false;
    }

    protected override void Refresh()
    {
        List<Driver> newDevices = new List<Driver>();
        List<Driver> removedDevices = new List<Driver>();


        // Snapshot before clearing, so the rescan result can be diffed by Driver equality in both
        // directions.
        var oldDevices = m_drivers.ToArray();
        m_drivers.Clear();

        FindAllDrivers();
        foreach (var oldDevice in oldDevices)
        {
            if (!m_drivers.Contains(oldDevice))
            {
                removedDevices.Add(oldDevice);
            }
        }

        foreach (var newDevice in m_drivers)
        {
            if (!oldDevices.Contains(newDevice))
            {
                newDevices.Add(newDevice);
            }
        }

        if (newDevices.Count > 0 || removedDevices.Count > 0)
            SendDevicesChanged(newDevices.ToArray(), removedDevices.ToArray());
    }

    #region name conversion
    /// <summary>
    /// LIN and any other unlisted type map to PcanDevice.Unknown.
    /// </summary>
    internal static PcanDevice DriverTypeToPcanDevice(DriverType driverType)
    {
        switch (driverType)
        {
            case DriverType.Virtual:
                return PcanDevice.Virtual;
            case DriverType.PCI:
                return PcanDevice.Pci;
            case DriverType.USB:
                return PcanDevice.Usb;
            case DriverType.PCCard:
                return PcanDevice.PcCard;
            case DriverType.LAN:
                return PcanDevice.Lan;
            case DriverType.DCI:
                return PcanDevice.DCI;
            default:
                return PcanDevice.Unknown;
        }
    }

    /// <summary>
    /// Inverse of DriverTypeToName. Matching is case-sensitive, and unknown names give
    /// DriverType.None.
    /// </summary>
    internal static DriverType DriverNameToType(string name)
    {
        switch (name)
        {
            case "pcan_virtual":
                return DriverType.Virtual;
            case "pcan_pci":
                return DriverType.PCI;
            case "pcan_usb":
                return DriverType.USB;
            case "pcan_pccard":
                return DriverType.PCCard;
            case "pcan_lan":
                return DriverType.LAN;
            case "plin_usb":
                return DriverType.LIN;
            case "dci_can":
                return DriverType.DCI;
            default:
                return DriverType.None;
        }
    }

    internal static string DriverTypeToName(DriverType type)
    {
        switch (type)
        {
            case DriverType.Virtual:
                return "pcan_virtual";
            case DriverType.PCI:
                return "pcan_pci";
            case DriverType.USB:
                return "pcan_usb";
            case DriverType.PCCard:
                return "pcan_pccard";
            case DriverType.LAN:
                return "pcan_lan";
            case DriverType.LIN:
                return "plin_usb";
            case DriverType.DCI:
                return "dci_can";
            default:
                return "";
        }
    }
    #endregion

}
