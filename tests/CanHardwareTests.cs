using SettingsBackend;
using Xunit;

namespace SettingsBackend.Tests
{
    public class CanHardwareTests : Machine
    {
        [Fact]
        public void SearchListsEachHardwareOnceWithItsChannels()
        {
            SetMachine(
                "can device=usb; handle=1; channel=1; channels=2; name=PCAN-USB Pro FD; subtype=0x11; deviceid=7; firmware=3.2.1; fd=1; hwtype=0x12; partno=IPEH-004061",
                "can device=usb; handle=2; channel=2; channels=2; name=PCAN-USB Pro FD; subtype=0x11; deviceid=7; firmware=3.2.1; fd=1; hwtype=0x12; partno=IPEH-004061",
                "can device=usb; handle=3; channel=1; channels=1; name=PCAN-USB; subtype=0x201; deviceid=255; firmware=8.4.0; fd=0; hwtype=0x01; partno=IPEH-002021",
                "can device=lan; handle=4; channel=1; name=PCAN-Ethernet Gateway; subtype=0x40; firmware=2.5; ip=127.0.0.8; partno=IPEH-004010",
                "active name=PCAN_USB");

            var settings = new CanHardwareSettings();
            var (added, removed) = Search(settings);

            Assert.Equal("PCAN_USB", settings.ActiveDevice);
            Assert.Empty(removed);
            Assert.Equal(3, added.Length);
            var pro = Assert.IsType<UsbDevice>(added[0]);
            Assert.Equal(("PCAN-USB Pro FD", 7u, 2u, new Version(3, 2, 1), false), (pro.Name, pro.DeviceID, pro.Channels, pro.FirmwareVersion, pro.IsPcanUsb));
            Assert.True(pro.HasHandle(2));
            var usb = Assert.IsType<UsbDevice>(added[1]);
            Assert.Equal((true, 255u), (usb.IsPcanUsb, usb.MaxDeviceID));
            var lan = Assert.IsType<LanDevice>(added[2]);
            Assert.Equal(("127.0.0.8", false, new Version(2, 5)), (lan.IpAdress, lan.HasDeviceID, lan.FirmwareVersion));

            SetMachine(File.ReadAllLines(m_machineFile).Where(line => !line.Contains("PCAN-USB;")).ToArray());
            (added, removed) = Search(settings);
            Assert.Empty(added);
            Assert.Same(usb, Assert.Single(removed));
        }
    }
}
