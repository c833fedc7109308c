/*
 * Tracks client connections registered with the PCAN API on PCI, USB, PC Card and LAN devices.
 * Each Refresh brings a dictionary of known clients in step with the API and reports additions and
 * removals through SendDevicesChanged, and ResetAll acts on the clients found by the last Refresh.
 */
using System.Collections.Generic;
using System.Linq;
using Peak.Can.PcanApi;
using Timer = System.Timers.Timer;

namespace SettingsBackend
{
    public class PcanBasicSettings : SettingsManager
    {
        /// <summary>
        /// The bool is a per-refresh mark: false before a scan, true once the client is found
        /// again.
        /// </summary>
        private Dictionary<PcanBasicClient, bool> m_clients;
        private PcanDevice[] m_possibleDevices;

        public PcanBasicSettings() : base(5)
        {
            m_clients = new Dictionary<PcanBasicClient, bool>();
            m_possibleDevices = new PcanDevice[] { PcanDevice.Pci, PcanDevice.Usb, PcanDevice.PcCard, PcanDevice.Lan };
        }

        public void ResetAll()
        {
            foreach (PcanBasicClient client in m_clients.Keys)
            {
                client.Reset();
            }
        }

        protected override void Refresh()
        {
            List<PcanBasicClient> addedClients = new List<PcanBasicClient>();
            List<PcanBasicClient> removedClients = new List<PcanBasicClient>();

            foreach (PcanBasicClient client in m_clients.Keys.ToArray())
            {
                m_clients[client] = false;
            }

            foreach (PcanDevice device in m_possibleDevices)
            {
                // Probes every client handle below MaxClientHandle on each device type; a handle
                // counts as a live client only when reading its channel parameter returns Ok.
                for (byte i = 0; i < PcanApi.MaxClientHandle; i++)
                {
                    uint channel;
                    var result = PcanApi.GetParameter(device, i, ObjectClass.Client, UInt32Parameter.PcanBasicChannel, out channel);
                    if (result == StatusErrors.Ok)
                    {
                        var client = new PcanBasicClient(i, device, channel);
                        if (!m_clients.ContainsKey(client))
                        {
                            m_clients.Add(client, true);
                            addedClients.Add(client);
                        }
                        else
                        {
                            m_clients[client] = true;
                        }
                    }
                }
            }

            // Clients left unmarked were not found in this scan and are removed, for example a
            // client at handle 3 that has gone since the last pass.
            foreach (PcanBasicClient client in m_clients.Keys.ToArray())
            {
                if (m_clients[client] == false)
                {
                    removedClients.Add(client);
                    m_clients.Remove(client);
                }
            }

            if (addedClients.Count > 0 || removedClients.Count > 0)
                SendDevicesChanged(addedClients.ToArray(), removedClients.ToArray());
        }
    }
}
