/*
 * Tests of the RP1210C settings, which keep a device list and debug-log options in PEAKRP32.ini in
 * the working folder. WriteDevices builds that file by hand. CanDevices produces CAN devices from
 * a machine file, so that AddRP1210CDevice can turn them into ini sections. The tests cover
 * parsing of new-style and old-style parameter lines, writing either style depending on the API
 * version found, removal, and matching listed devices back to the CAN devices they came from.
 */
using System.IO;
using SettingsBackend;
using Xunit;

namespace SettingsBackend.Tests
{
    /// <summary>
    /// PEAKRP32.ini lies in the Windows folder, which is the working folder under Mono
    /// </summary>
    public class RP1210CTests : Machine
    {
        private const string Ini = "PEAKRP32.ini";

        /// <summary>
        /// Writes a [VendorInformation] section whose Devices key lists 1 to n, then one
        /// [DeviceInformationN] section per argument with DeviceID=N. Each argument's '|'-separated
        /// parts become further lines of its section. Example: two arguments give Devices=1,2 and
        /// sections 1 and 2.
        /// </summary>
        private static void WriteDevices(params string[] devices)
        {
            var lines = new List<string> { "[VendorInformation]", "Devices=" + string.Join(",", Enumerable.Range(1, devices.Length)) };
            for (int i = 0; i < devices.Length; i++)
            {
                lines.Add($"[DeviceInformation{i + 1}]");
                lines.Add($"DeviceID={i + 1}");
                lines.AddRange(devices[i].Split('|'));
            }
            File.WriteAllLines(Ini, lines);
        }

        /// <summary>
        /// USB hardware with device ids 7 and 8, a PCI card and two LAN devices without one
        /// </summary>
        private CanDevice[] CanDevices()
        {
            const string usb = "device=usb; channel=1; channels=1; name=PCAN-USB FD; subtype=0x12; firmware=3.2.1; fd=1; hwtype=0x12; partno=IPEH-004022";
            SetMachine("can handle=1; deviceid=7; " + usb, "can handle=2; deviceid=8; " + usb,
                "can device=pci; handle=1; channel=1; channels=2; name=PCAN-PCI; subtype=0x0A; firmware=1.5.2; bus=4; slot=1; productid=0x0102; hwtype=0x0A; partno=IPEH-003027",
                "can device=lan; handle=4; channel=1; name=PCAN-Ethernet Gateway; subtype=0x40; firmware=2.5; ip=127.0.0.8; hwtype=0x30; partno=IPEH-004010",
                "can device=lan; handle=5; channel=1; name=PCAN-Ethernet Gateway; subtype=0x40; firmware=2.5; ip=127.0.0.9; hwtype=0x30; partno=IPEH-004010");
            return Search(new CanHardwareSettings()).Added.Cast<CanDevice>().ToArray();
        }

        [Fact]
        public void SearchListsTheDevicesOfTheIni()
        {
            // Seven entries: three with new-style key=value parameters, three with old-style comma
            // lists, and one without DeviceName. The old-style LAN entry also lacks
            // MultiCANChannels.
            WriteDevices(
                "DeviceName=PCAN-USB|DeviceParams=device=pcan_usb,deviceid=0x7,hardwaretype=0x012,partnumber=IPEH-004022|MultiCANChannels=1",
                "DeviceName=PCAN-PCI|DeviceParams={device=pcan_pci,hardwaretype=0x00A,pcibus=4,pcidevice=1,partnumber=IPEH-003027}|MultiCANChannels=2",
                "DeviceName=PCAN-LAN|DeviceParams=device=pcan_lan,hardwaretype=0x030,ipaddress=127.0.0.8,partnumber=IPEH-004010|MultiCANChannels=1",
                "DeviceName=PCAN-USB|DeviceParams=pcan_usb,18,7|MultiCANChannels=1",
                "DeviceName=PCAN-PCI|DeviceParams=pcan_pci,0Ah,4,1,2|MultiCANChannels=2",
                "DeviceName=PCAN-LAN|DeviceParams=pcan_lan,127.0.0.8,IPEH-004010",
                "DeviceParams=pcan_usb,18|MultiCANChannels=1");

            var devices = Search(new RP1210CSettings()).Added.Cast<RP1210CDevice>().ToArray();

            // Old-style "18" and "0Ah" read as the same hardware types as new-style 0x012 and
            // 0x00A. Entries 6 and 7 are invalid and cannot be identified, and -1 marks the values
            // that were not read.
            Assert.Equal(new[]
            {
                (1, "PCAN-USB", 1, true, "USB", 0x12, true, 7u, -1, -1, "", "IPEH-004022", true),
                (2, "PCAN-PCI", 2, true, "PCI", 0x0A, false, 0u, 4, 1, "", "IPEH-003027", true),
                (3, "PCAN-LAN", 1, true, "LAN", 0x30, false, 0u, -1, -1, "127.0.0.8", "IPEH-004010", true),
                (4, "PCAN-USB", 1, true, "USB", 18, true, 7u, -1, -1, "", "", true),
                (5, "PCAN-PCI", 2, true, "PCI", 0x0A, false, 0u, 4, 1, "", "", true),
                (6, "PCAN-LAN", -1, false, "LAN", -1, false, 0u, -1, -1, "127.0.0.8", "IPEH-004010", false),
                (7, "", 1, false, "USB", -1, false, 0u, -1, -1, "", "", false)
            }, devices.Select(d => (d.ID, d.Name, d.Channels, d.IsValid, d.IsUsbDevice ? "USB" : d.IsPciDevice ? "PCI" : d.IsLanDevice ? "LAN" : "",
                d.HardwareType, d.HasDeviceID, d.DeviceID, d.PciBus, d.PciSlot, d.IpAddress, d.IpehNumber, d.CanIdentifyDevice)).ToArray());
        }

        [Fact]
        public void DebugLogSettingsAreReadAndWritten()
        {
            File.WriteAllLines(Ini, new[] { "[VendorInformation]", "DebugLevel=2", "DebugFile=", "DebugFileSize=512", "DebugMode=1" });
            var settings = new RP1210CSettings();
            // An empty DebugFile is read as a fixed default path, and DebugMode=1 reads as append
            // mode.
            Assert.Equal(((RP1210CDebugLevel)2, @"C:\RP1210C_DebugLog.txt", 512u, true), (settings.DebugLevel, settings.DebugFilePath, settings.DebugFileSize, settings.DebugAppendMode));

            settings.DebugLevel = (RP1210CDebugLevel)3;
            settings.DebugFilePath = "rp.log";
            settings.DebugFileSize = 64;
            settings.DebugAppendMode = false;
            // ChangeDebugLog writes all four properties to the ini, as a fresh settings object
            // reads them back.
            Assert.True(settings.ChangeDebugLog());
            var reread = new RP1210CSettings();
            Assert.Equal(((RP1210CDebugLevel)3, "rp.log", 64u, false), (reread.DebugLevel, reread.DebugFilePath, reread.DebugFileSize, reread.DebugAppendMode));

            settings.DebugLevel = RP1210CDebugLevel.NoDebug;
            // Once the level is NoDebug, ChangeDebugLog returns false.
            Assert.False(settings.ChangeDebugLog());
        }

        [Fact]
        public void AddWritesNewStyleParameters()
        {
            CanDevice[] can = CanDevices();
            var settings = new RP1210CSettings();

            // With no API found, new-style key=value parameters are written. Adding can[3] a
            // second time fails, so Devices stays 1,2,3.
            Assert.True(settings.AddRP1210CDevice(can[0], true));
            Assert.True(settings.AddRP1210CDevice(can[2], false));
            Assert.True(settings.AddRP1210CDevice(can[3], false));
            Assert.False(settings.AddRP1210CDevice(can[3], true));

            string ini = File.ReadAllText(Ini);
            Assert.Contains("Devices=1,2,3", ini);
            Assert.Contains("DeviceParams=device=pcan_usb,deviceid=0x7,hardwaretype=0x012,partnumber=IPEH-004022", ini);
            Assert.Contains("DeviceParams=device=pcan_pci,hardwaretype=0x00A,pcibus=4,pcidevice=1,partnumber=IPEH-003027", ini);
            Assert.Contains("DeviceParams=device=pcan_lan,hardwaretype=0x030,ipaddress=127.0.0.8,partnumber=IPEH-004010", ini);
            var listed = Search(new RP1210CSettings()).Added.Cast<RP1210CDevice>().ToArray();
            // The PCI card has two channels on the machine but is listed with one after being
            // added with false. In the old-style test, added with true, it lists two.
            Assert.Equal(new[] { (1, "PCAN-USB", 1), (2, "PCAN-PCI", 1), (3, "PCAN-LAN", 1) }, listed.Select(d => (d.ID, d.Name, d.Channels)).ToArray());

            File.Delete(Ini);
            // A folder with the ini's name makes the write fail, so AddRP1210CDevice returns false
            // and sets IniFileOperationError.
            Directory.CreateDirectory(Ini);
            Assert.False(settings.AddRP1210CDevice(can[0], true));
            Assert.Equal("PEAKRP32.ini can't be written", settings.IniFileOperationError);
        }

        [Fact]
        public void AddWritesOldStyleParametersForApisBefore3()
        {
            CanDevice[] can = CanDevices();
            Pe.Write("PEAKRP32.dll", Pe.X86, "2.9.0.0");
            var settings = new RP1210CSettings();
            settings.FoundMatchingApi(new Api("PCAN-RP1210C API", "PEAKRP32.dll", ""));

            Assert.True(settings.AddRP1210CDevice(can[0], true));
            Assert.True(settings.AddRP1210CDevice(can[2], true));
            Assert.True(settings.AddRP1210CDevice(can[3], true));

            string ini = File.ReadAllText(Ini);
            Assert.Contains("DeviceParams=pcan_usb,18,7", ini);
            // In the old style, the USB type is written as decimal 18 and the PCI type as 0xA. For
            // PCI, the bus, slot and channel count follow, taken from bus=4, slot=1 and
            // channels=2.
            Assert.Contains("DeviceParams=pcan_pci,0xA,4,1,2", ini);
            Assert.Contains("DeviceParams=pcan_lan,127.0.0.8,IPEH-004010", ini);
            var listed = Search(new RP1210CSettings()).Added.Cast<RP1210CDevice>().ToArray();
            Assert.Equal(new[] { 1, 2, 1 }, listed.Select(d => d.Channels).ToArray());
        }

        [Fact]
        public void RemoveTakesTheDeviceOutOfTheIni()
        {
            WriteDevices("DeviceName=PCAN-USB|DeviceParams=pcan_usb,18,7|MultiCANChannels=1", "DeviceName=PCAN-USB|DeviceParams=pcan_usb,18,8|MultiCANChannels=1");
            var settings = new RP1210CSettings();
            var devices = Search(settings).Added.Cast<RP1210CDevice>().ToArray();
            var changes = new List<object>();
            settings.DevicesChanged += (sender, e) => changes.AddRange(e.RemovedDevices);

            // Removing the same device twice fails the second time, and DevicesChanged reports the
            // removal only once.
            Assert.True(settings.RemoveRP1210CDevice(devices[0]));
            Assert.False(settings.RemoveRP1210CDevice(devices[0]));

            Assert.Same(devices[0], Assert.Single(changes));
            Assert.DoesNotContain("[DeviceInformation1]", File.ReadAllText(Ini));
            // The remaining section keeps ID 2, so IDs are not renumbered after a removal.
            Assert.Equal(2, Assert.Single(Search(new RP1210CSettings()).Added.Cast<RP1210CDevice>()).ID);
        }

        [Fact]
        public void ListedDeviceEqualsTheCanDeviceItWasMadeFrom()
        {
            CanDevice[] can = CanDevices();
            var settings = new RP1210CSettings();
            settings.AddRP1210CDevice(can[0], true);
            settings.AddRP1210CDevice(can[2], false);
            settings.AddRP1210CDevice(can[3], false);

            var listed = Search(new RP1210CSettings()).Added.Cast<RP1210CDevice>().ToArray();

            Assert.Equal(new[] { true, false, false }, new[] { can[0], can[1], can[2] }.Select(listed[0].EqualsUnderlyingCanDevice).ToArray());
            Assert.Equal(new[] { false, true }, new[] { can[0], can[2] }.Select(listed[1].EqualsUnderlyingCanDevice).ToArray());
            Assert.Equal(new[] { false, true, false }, new[] { can[2], can[3], can[4] }.Select(listed[2].EqualsUnderlyingCanDevice).ToArray());
        }
    }
}
