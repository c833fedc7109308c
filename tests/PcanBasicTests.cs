/*
 * Tests that PcanBasicSettings lists the client lines of the machine file, and that ResetAll
 * removes them and ends the process of a client that has a pid.
 */
using System.Diagnostics;
using SettingsBackend;
using Xunit;

namespace SettingsBackend.Tests
{
    public class PcanBasicTests : Machine
    {
        [Fact]
        public void ResetAllRemovesTheClientsAndEndsTheirProcesses()
        {
            // A real sleep process gives the first client a live pid. The second line has no pid,
            // so its HasProcess is false.
            Process process = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false });
            SetMachine($"client device=usb; handle=3; channel=1; pid={process.Id}", "client device=lan; handle=5; channel=2");
            var settings = new PcanBasicSettings();

            var clients = Search(settings).Added.Cast<PcanBasicClient>().ToArray();

            Assert.Equal(new[] { ("USB", 1u, "PCAN_USBBUS1 (0x51)", true), ("LAN", 2u, "PCAN_LANBUS2 (0x802)", false) },
                clients.Select(client => (client.Device, client.Channel, client.Identifier, client.HasProcess)).ToArray());

            settings.ResetAll();

            Assert.True(process.WaitForExit(5000));
            // Resetting a client after ResetAll is expected not to throw.
            clients[0].Reset();
            Assert.DoesNotContain("client", MachineText);
            // The next search reports both clients removed, in their listed order.
            Assert.Equal(clients, Search(settings).Removed);
        }
    }
}
