/*
 * Tests of CAN hardware discovery. Each test writes the simulated machine file with SetMachine and
 * runs a search through a CanHardwareSettings with the base Search helper. It then checks which
 * device objects were reported added or removed. Channel lines of one hardware are grouped into a
 * single device, so the assertions count devices rather than lines. A second search on the same
 * settings object reports only what changed since the first, which is how removals and ID changes
 * are checked.
 */
using SettingsBackend;
using Xunit;

namespace SettingsBackend.Tests
{
    public class CanHardwareTests : Machine
    {
        /// <summary>
        /// Shared description of a two-channel USB hardware. Tests prefix it with per-channel
        /// handle, channel and deviceid fields so that several lines describe the same hardware.
        /// </summary>
        private const string ProFd = "device=usb; name=PCAN-USB Pro FD; subtype=0x11; channels=2; firmware=3.2.1; fd=1; hwtype=0x12; partno=IPEH-004061";

        [Fact]
        public void SearchListsEachHardwareOnceWithItsChannels()
        {
            // Two channel lines of one hardware with device ID 7, a single-channel USB device, a
            // LAN device and an active line.
            SetMachine(
                "can handle=1; channel=1; deviceid=7; " + ProFd,
                "can handle=2; channel=2; deviceid=7; " + ProFd,
                "can device=usb; handle=3; channel=1; channels=1; name=PCAN-USB; subtype=0x201; deviceid=255; firmware=8.4.0; fd=0; hwtype=0x01; partno=IPEH-002021",
                "can device=lan; handle=4; channel=1; name=PCAN-Ethernet Gateway; subtype=0x40; firmware=2.5; ip=127.0.0.8; partno=IPEH-004010",
                "active name=PCAN_USB");

            // ActiveDevice is taken from the active line of the machine file.
            var settings = new CanHardwareSettings();
            var (added, removed) = Search(settings);

            Assert.Equal("PCAN_USB", settings.ActiveDevice);
            Assert.Empty(removed);
            // Three devices from four CAN lines: the two channel lines that share ID 7 and
            // firmware 3.2.1 become one device, and HasHandle(2) below confirms it holds both
            // handles.
            Assert.Equal(3, added.Length);
            var pro = Assert.IsType<UsbDevice>(added[0]);
            Assert.Equal(("PCAN-USB Pro FD", 7u, 2u, new Version(3, 2, 1), false), (pro.Name, pro.DeviceID, pro.Channels, pro.FirmwareVersion, pro.IsPcanUsb));
            Assert.True(pro.HasHandle(2));
            var usb = Assert.IsType<UsbDevice>(added[1]);
            Assert.Equal((true, 255u, FirmwareState.UpToDate), (usb.IsPcanUsb, usb.MaxDeviceID, usb.StateOfFirmware));
            var lan = Assert.IsType<LanDevice>(added[2]);
            Assert.Equal(("127.0.0.8", false, new Version(2, 5)), (lan.IpAdress, lan.HasDeviceID, lan.FirmwareVersion));
            // This set equality with the result of a fresh settings object holds only if the
            // devices' Equals and GetHashCode treat newly built objects with the same data as
            // equal.
            Assert.True(new HashSet<object>(added).SetEquals(Search(new CanHardwareSettings()).Added));

            // Only the single-channel line contains "PCAN-USB;". In the two-channel lines that
            // name is followed by a space, and the active line uses an underscore. So exactly that
            // device disappears, and the same settings object reports that very object as removed.
            SetMachine(File.ReadAllLines(m_machineFile).Where(line => !line.Contains("PCAN-USB;")).ToArray());
            (added, removed) = Search(settings);
            Assert.Empty(added);
            Assert.Same(usb, Assert.Single(removed));
        }

        [Fact]
        public void ChannelsJoinTheirHardwareOnlyWithTheSameIdAndFirmware()
        {
            // Channels 1 and 2 differ in device ID (7 vs 8). Channels 3 and 4 share ID 9 but
            // differ in firmware (3.2.1 vs 3.2.0). The two PCI lines agree in every field.
            SetMachine(
                "can handle=1; channel=1; deviceid=7; " + ProFd,
                "can handle=2; channel=2; deviceid=8; " + ProFd,
                "can handle=3; channel=1; deviceid=9; " + ProFd,
                "can handle=4; channel=2; deviceid=9; " + ProFd.Replace("3.2.1", "3.2.0"),
                "can device=pci; handle=1; channel=1; channels=2; name=PCAN-PCI Express; subtype=0x0A; deviceid=3; firmware=1.5.2; bus=4; slot=0; productid=0x0102; hwtype=0x0A; partno=IPEH-003027",
                "can device=pci; handle=2; channel=2; channels=2; name=PCAN-PCI Express; subtype=0x0A; deviceid=3; firmware=1.5.2; bus=4; slot=0; productid=0x0102; hwtype=0x0A; partno=IPEH-003027");

            var devices = Search(new CanHardwareSettings()).Added.Cast<CanDevice>().ToArray();

            // Three devices are expected. Handle 2 is not in the first device and handle 4 is not
            // in the second. Only the PCI pair ends up as one device holding both handles.
            Assert.Equal(3, devices.Length);
            Assert.False(devices[0].HasHandle(2));
            Assert.False(devices[1].HasHandle(4));
            var pci = Assert.IsType<PciDevice>(devices[2]);
            // From the PCI line, bus goes to Bus, slot to Device and productid to
            // DeviceTypeIdentification.
            Assert.Equal((4u, 0u, 0x0102u, 3u, true), (pci.Bus, pci.Device, pci.DeviceTypeIdentification, pci.DeviceID, pci.HasHandle(2)));
        }

        [Fact]
        public void LanDeviceIsCountedOncePerIpAddress()
        {
            const string gateway = "device=lan; channel=1; name=PCAN-Ethernet Gateway; subtype=0x40; firmware=2.5; partno=IPEH-004010; ";
            SetMachine("can handle=1; ip=127.0.0.8; " + gateway, "can handle=2; ip=127.0.0.8; " + gateway, "can handle=3; ip=127.0.0.9; " + gateway);

            var devices = Search(new CanHardwareSettings()).Added.Cast<LanDevice>().ToArray();

            Assert.Equal(new[] { ("127.0.0.8", 2u), ("127.0.0.9", 1u) }, devices.Select(lan => (lan.IpAdress, lan.Channels)));
        }

        [Fact]
        public void SetDeviceIdChangesTheIdOfTheHardware()
        {
            SetMachine(
                "can handle=1; channel=1; deviceid=7; " + ProFd,
                "can handle=2; channel=2; deviceid=7; " + ProFd,
                "can device=lan; handle=4; channel=1; name=PCAN-Ethernet Gateway; subtype=0x40; firmware=2.5; ip=127.0.0.8; partno=IPEH-004010");
            var settings = new CanHardwareSettings();
            var devices = Search(settings).Added.Cast<CanDevice>().ToArray();

            // Setting the ID the device already has fails, and so does setting an ID on the LAN
            // device, which has no device ID. Only a real change returns true.
            Assert.False(devices[0].SetDeviceID(7));
            Assert.False(devices[1].SetDeviceID(3));
            Assert.True(devices[0].SetDeviceID(9));

            // The change surfaces on the next search as a swap: the old object is removed, and a
            // new one with ID 9 is added that still holds both channels.
            var (added, removed) = Search(settings);
            Assert.Same(devices[0], Assert.Single(removed));
            var changed = Assert.IsType<UsbDevice>(Assert.Single(added));
            Assert.Equal((9u, 2u, true), (changed.DeviceID, changed.Channels, changed.HasHandle(2)));
            // Neither device compares greater than the other even though their IDs are 7 and 9, so
            // > does not order by device ID alone.
            Assert.False(devices[0] > changed || changed > devices[0]);
        }

        [Fact]
        public void DeviceIsOutdatedWhereNewerFirmwareOfItsTypeIsKnown()
        {
            // Two devices of the same name and subtype with firmware 2.4.0 and 2.3.9, plus one
            // device of another name.
            const string hardware = "device=usb; channel=1; channels=1; name=PCAN-USB X6; subtype=0x7006; fd=1; ";
            SetMachine("can handle=1; deviceid=1; firmware=2.4.0; " + hardware, "can handle=2; deviceid=2; firmware=2.3.9; " + hardware,
                "can device=usb; handle=3; channel=1; channels=1; name=PCAN-USB Hub; subtype=0x205; deviceid=3; firmware=4.8.0; fd=0");

            var devices = Search(new CanHardwareSettings()).Added.Cast<CanDevice>().ToArray();

            // The 2.3.9 device is Outdated because 2.4.0 of its kind is on the machine. The hub,
            // alone of its name, is UpToDate.
            Assert.Equal(new[] { FirmwareState.UpToDate, FirmwareState.Outdated, FirmwareState.UpToDate }, devices.Select(device => device.StateOfFirmware).ToArray());
            // CanBeFlashed is expected true for both devices of the first kind and false for the
            // hub.
            Assert.Equal(new[] { true, true, false }, devices.Select(device => device.CanBeFlashed).ToArray());
        }

        [Fact]
        public void SetActiveRefreshesEverySecond()
        {
            var settings = new ActiveSettings();
            var reported = new ManualResetEventSlim();
            settings.DevicesChanged += (sender, e) => reported.Set();
            settings.SetActive();

            // The machine changes only after SetActive has started the periodic refresh, and
            // DevicesChanged must then fire within five seconds.
            SetMachine("can handle=1; channel=1; deviceid=7; " + ProFd);

            bool wasReported = reported.Wait(5000);
            // The timer is stopped before the assertion, so it is halted even when the wait timed
            // out and the assertion throws.
            settings.Stop();
            Assert.True(wasReported);
        }

        /// <summary>
        /// Subclass that exists only to reach the base's m_timer, so the test can stop the periodic
        /// refresh.
        /// </summary>
        private class ActiveSettings : CanHardwareSettings
        {
            public void Stop()
            {
                m_timer.Stop();
            }
        }
    }
}
