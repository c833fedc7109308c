/*
 * Tests of driver discovery. The constructor creates a registry service key with Start = 1 and
 * Dispose deletes it. Each test writes a driver file under Drivers in the working folder and a
 * driver line in the machine file. The settings then report the driver's file name, version and
 * loaded state, and whether the active device can be set.
 */
using Microsoft.Win32;
using SettingsBackend;
using Xunit;

namespace SettingsBackend.Tests
{
    /// <summary>
    /// The USB driver set up as on Windows: its service key with Start = 1 and its file in the system folder's Drivers
    /// </summary>
    public class DriverTests : Machine
    {
        private const string ServiceKey = @"System\CurrentControlSet\Services\pcan_usb";

        public DriverTests()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServiceKey))
            {
                key.SetValue("Start", 1, RegistryValueKind.DWord);
            }
        }

        [Fact]
        public void FindsTheLoadedUsbDriver()
        {
            Pe.Write(@"\Drivers\Pcan_usb.sys", Pe.X64, "4.3.2.0");
            SetMachine("driver device=usb; version=PCAN-USB driver 4.3.2");

            var settings = new DriverSettings();
            object[] reported = new object[0];
            // SendAllDrivers reports through DevicesChanged, and the handler keeps the last batch
            // of added devices.
            settings.DevicesChanged += (sender, e) => reported = e.AddedDevices;
            settings.SendAllDrivers();

            var driver = Assert.IsType<Driver>(Assert.Single(reported));
            Assert.Equal(("Pcan_usb.sys", "4.3.2.0", "pcan_usb", true, "PCAN-USB driver 4.3.2"), (driver.FileName, driver.SoftwareVersion, driver.Identifier, driver.IsLoaded, driver.Info));
            Assert.True(settings.CheckDriverState("pcan_usb"));
            Assert.False(settings.CheckDriverState("pcan_pci"));
        }

        [Fact]
        public void SetsTheActiveDeviceFromDriverVersion3_10_1()
        {
            // With file version 3.10.0d, CanSetActiveDevice is false and SetActiveDevice fails.
            // With 3.10.1d both succeed, and a fresh CanHardwareSettings reads the new active
            // device back from the machine.
            SetMachine("driver device=usb; version=PCAN-USB driver", "active name=PCAN_USB");
            Pe.Write(@"\Drivers\Pcan_usb.sys", Pe.X64, "3.10.0d");
            var old = new DriverSettings();

            Assert.False(old.CanSetActiveDevice);
            Assert.False(old.SetActiveDevice("PCAN_PCI"));

            Pe.Write(@"\Drivers\Pcan_usb.sys", Pe.X64, "3.10.1d");
            var settings = new DriverSettings();

            Assert.True(settings.CanSetActiveDevice);
            Assert.True(settings.SetActiveDevice("PCAN_PCI"));
            Assert.Equal("PCAN_PCI", new CanHardwareSettings().ActiveDevice);
        }

        public override void Dispose()
        {
            // Passing false means no exception is thrown if the key is already gone.
            Registry.LocalMachine.DeleteSubKeyTree(ServiceKey, false);
            base.Dispose();
        }
    }
}
