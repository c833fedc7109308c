/*
 * Tests of the pass-through settings. The channel list is built from the CAN lines of the machine
 * file, one named channel per handle. The active version and its settings come from registry keys
 * that the test creates and Dispose deletes. Searches on the same settings object report removed
 * channels, and the Change methods write their values back to the version's settings key.
 */
using Microsoft.Win32;
using SettingsBackend;
using Xunit;

namespace SettingsBackend.Tests
{
    public class PassThroughTests : Machine
    {
        /// <summary>
        /// The key under LocalMachine makes version 04.04 available, and the per-user key holds
        /// that version's settings.
        /// </summary>
        private const string Support0404 = @"SOFTWARE\PassThruSupport.04.04\PEAK - PCAN";
        private const string Settings0404 = @"Software\PEAK-System\PCANPT32\04.04";

        [Fact]
        public void SearchListsTheAttachedPcanBasicChannels()
        {
            const string channel = "channel=1; name=PCAN-USB; subtype=0x201; deviceid=1; firmware=8.4.0; fd=0";
            // Four single-channel lines of three device kinds.
            SetMachine("can device=usb; handle=1; " + channel, "can device=usb; handle=2; " + channel, "can device=lan; handle=3; " + channel, "can device=pci; handle=4; " + channel);
            var settings = new PassThroughSettings();

            Assert.True(settings.HardwareAvailable);
            // Names follow the device kind: USB is numbered 1 and 2 for its two lines, while LAN
            // and PCI are each numbered 1.
            Assert.Equal(new[] { "PCAN_USBBUS1", "PCAN_USBBUS2", "PCAN_LANBUS1", "PCAN_PCIBUS1" },
                Search(settings).Added.Cast<PassThroughDevice>().Select(device => device.Name).ToArray());

            SetMachine("can device=usb; handle=1; " + channel, "can device=pci; handle=4; " + channel);
            // Keeping handles 1 and 4 removes the other two. An empty machine then removes the
            // remaining pair, in list order.
            Assert.Equal(new[] { "PCAN_USBBUS2", "PCAN_LANBUS1" }, Search(settings).Removed.Cast<PassThroughDevice>().Select(device => device.Name).ToArray());

            SetMachine();
            Assert.Equal(new[] { "PCAN_USBBUS1", "PCAN_PCIBUS1" }, Search(settings).Removed.Cast<PassThroughDevice>().Select(device => device.Name).ToArray());
        }

        [Fact]
        public void SettingsOfTheActiveVersionAreReadAndWritten()
        {
            Registry.LocalMachine.CreateSubKey(Support0404).Close();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Settings0404))
            {
                key.SetValue("PCANHandle", 0x51, RegistryValueKind.DWord);
                key.SetValue("Debug", 2, RegistryValueKind.DWord);
                key.SetValue("LogPath", "pt.log");
            }
            var settings = new PassThroughSettings();
            PassThroughVersion[]? available = null;
            settings.AvailabilityChanged += (sender, e) => available = e.AvailableVersions;

            // AvailabilityChanged reports only v0404, the version whose support key exists. That
            // is why v0500 cannot be made active while v0404 can.
            settings.RefreshAvailability(true);
            Assert.Equal(new[] { PassThroughVersion.v0404 }, available);
            Assert.False(settings.SetActiveVersion(PassThroughVersion.v0500));
            Assert.True(settings.SetActiveVersion(PassThroughVersion.v0404));
            // Values come from the version's key: PCANHandle 0x51 becomes the hardware's
            // PcanBasicChannel, Debug 2 the debug level and LogPath the path.
            Assert.Equal((0x51u, (PassThrough_DebugLevel)2, "pt.log"), (settings.Hardware?.PcanBasicChannel, settings.DebugLevel, settings.DebugPath));

            Assert.True(settings.ChangeHardware(new PassThroughDevice(0x801)));
            Assert.True(settings.ChangeDebugLevel(PassThrough_DebugLevel.NoDebug));
            Assert.True(settings.ChangeDebugFilePath("other.log"));
            // Restricting the change to v0500, which has no support key, returns false.
            Assert.False(settings.ChangeDebugLevel(PassThrough_DebugLevel.NoDebug, new[] { PassThroughVersion.v0500 }));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Settings0404))
            {
                // The key holds the DWord 0x801, 0 and the new path, so each successful Change
                // call has already written to the registry.
                Assert.Equal((0x801, 0, "other.log"), (key.GetValue("PCANHandle"), key.GetValue("Debug"), key.GetValue("LogPath")));
            }
        }

        public override void Dispose()
        {
            // Both keys are deleted without throwing when absent, because only one test creates
            // them.
            Registry.LocalMachine.DeleteSubKeyTree(Support0404, false);
            Registry.CurrentUser.DeleteSubKeyTree(Settings0404, false);
            base.Dispose();
        }
    }
}
