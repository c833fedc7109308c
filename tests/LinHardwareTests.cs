/*
 * Tests of LIN hardware discovery from lin lines of the machine file. Searches through
 * LinHardwareSettings find devices only while a linmanager line is present. Later searches on the
 * same object report the difference, both for a dropped line and for a changed LIN ID.
 */
using SettingsBackend;
using Xunit;

namespace SettingsBackend.Tests
{
    public class LinHardwareTests : Machine
    {
        /// <summary>
        /// The manager line. Without it, the settings report ManagerLoaded false and searches add
        /// nothing.
        /// </summary>
        private const string Manager = "linmanager version=PLIN driver PLIN_USB 2.3.1";
        private const string Plin = "lin handle=1; name=PCAN-USB Pro; id=17; device=1; channel=2; type=3; firmware=2.1.0";

        [Fact]
        public void SearchListsTheLinHardwareWhileTheManagerRuns()
        {
            SetMachine(Plin);
            var settings = new LinHardwareSettings();
            // Available is true even without the manager line, yet the search finds no device.
            Assert.Equal((true, false), (settings.Available, settings.ManagerLoaded));
            Assert.Empty(Search(settings).Added);

            SetMachine(Manager, Plin, "lin handle=2; name=PLIN-USB; id=5; device=2; channel=1; type=1; firmware=1.4.7");
            ManagerStateChangedEventArgs? state = null;
            settings.ManagerStateChanged += (sender, e) => state = e;
            var devices = Search(settings).Added.Cast<LinDevice>().ToArray();
            Assert.Equal(new[] { ("PCAN-USB Pro", 17u, 1, 2, 3u, new Version(2, 1, 0)), ("PLIN-USB", 5u, 2, 1, 1u, new Version(1, 4, 7)) },
                devices.Select(device => (device.Name, device.DeviceID, device.Device, device.ChannelNumber, device.DeviceTypeIdentification, device.FirmwareVersion)).ToArray());
            // ManagerStateChanged fires during the search that first sees the manager, with
            // ManagerLoaded true and the version reported as "?".
            Assert.Equal((true, "?"), (state?.ManagerLoaded, state?.ManagerVersion));

            SetMachine(Manager, Plin);
            // Dropping the second device's line makes the next search report that same object as
            // removed.
            Assert.Same(devices[1], Assert.Single(Search(settings).Removed));
        }

        [Fact]
        public void IdentifyReachesTheHardware()
        {
            SetMachine(Manager, Plin);
            var device = (LinDevice)Search(new LinHardwareSettings()).Added.Single();

            device.Identify();

            // Identify shows up in the machine file as identified=1. Identifying an unknown handle
            // 9 returns false.
            Assert.Contains("identified=1", MachineText);
            Assert.False(LinApiManager.Instance.IdentifyHardware(9));
        }

        [Fact]
        public void SetDeviceIdChangesTheLinId()
        {
            SetMachine(Manager, Plin);
            var settings = new LinHardwareSettings();
            var device = (LinDevice)Search(settings).Added.Single();

            // After a successful SetDeviceID, the next search swaps the object for one with ID 42.
            // As with CAN devices, > places neither one above the other.
            Assert.True(device.SetDeviceID(42));

            var (added, removed) = Search(settings);
            Assert.Same(device, Assert.Single(removed));
            var changed = (LinDevice)Assert.Single(added);
            Assert.Equal(42u, changed.DeviceID);
            Assert.False(device > changed || changed > device);
        }
    }
}
