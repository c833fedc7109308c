/*
 * Finds installed PEAK API libraries and reports which ones appeared or vanished since the last
 * scan. Refresh gathers candidates from Api.FindApi lookups for a fixed list of DLL names, from
 * the PassThru registry entries and from a recursive walk of the driver install folder. It then
 * diffs them against the m_apis list kept between calls and calls SendDevicesChanged only when
 * something changed. The file-name table built in the constructor is used only by the folder walk,
 * to turn a DLL name into a display name. A separate, statically cached lookup asks Windows for
 * the native machine architecture.
 */
using Peak.Can.PcanApi;

using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;

namespace SettingsBackend
{
    public class ApiSettings : SettingsManager
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool IsWow64Process2(IntPtr process, out ushort processMachine, out ushort nativeMachine);

        /// <summary>
        /// Cache for SystemArchitecure; it stays null until IsWow64Process2 succeeds and reports
        /// one of the three machine codes handled below.
        /// </summary>
        private static Architecture? m_systemArchitecure = null;
        public static Architecture? SystemArchitecure
        {
            get
            {
                // Only a null cache triggers the call, so a failed call or an unmatched code is
                // retried on every read rather than cached.
                if (m_systemArchitecure == null)
                {
                    // The process machine output is discarded and only the native machine is used,
                    // so a 32-bit process on 64-bit Windows still sees the host architecture.
                    if (IsWow64Process2(Process.GetCurrentProcess().Handle, out _, out ushort nativeMachine))
                    {
                        switch (nativeMachine)
                        {
                            case 0x14c: m_systemArchitecure = Architecture.X86; break;
                            case 0x8664: m_systemArchitecure = Architecture.X64; break;
                            case 0xaa64: m_systemArchitecure = Architecture.Arm64; break;
                        }
                    }
                }

                return m_systemArchitecure;
            }
        }

        /// <summary>
        /// Set during Refresh from the PEAKRP32.dll lookup alone; it is false until the first
        /// Refresh runs.
        /// </summary>
        public bool HasRP1210Api { get; private set; } = false;

        /// <summary>
        /// APIs known from the previous Refresh, which the next scan is diffed against.
        /// </summary>
        private List<Api> m_apis;
        /// <summary>
        /// Maps an exact DLL file name to a display name for the folder walk; the default comparer
        /// is case-sensitive, so a file named pcanbasic.dll would not match PCANBasic.dll.
        /// </summary>
        private Dictionary<string, string> m_apiNames;

        public ApiSettings() : base((uint)SettingUpdateMessageType.ApiDevices)
        {
            m_apis = new List<Api>();
            m_apiNames = new Dictionary<string, string>()
            {
                {"CanApi2.dll", "PCAN-API Version 2" },
                {"CanApi4.dll", "PCAN-API Version 4" },
                {"PCANBasic.dll", "PCAN-Basic API" },
                {"PLinApi.dll", "PLIN-API" },
                {"PCCP.dll", "PCAN-CCP API" },
                {"PXCP.dll", "PCAN-XCP API" },
                {"PCANRP32.dll", "PCAN-RP1210A API" },
                {"PCANRP64.dll", "PCAN-RP1210A API" },
                {"PEAKRP32.dll", "PCAN-RP1210C API" },
                {"PCAN-OBDII.dll", "PCAN-OBD-2 API" },
                {"PCAN-ISO-TP.dll", "PCAN-ISO-TP API" },
                {"PCAN-UDS.dll", "PCAN-UDS API" },
                {"PCANPT32.dll", "PCAN-PassThru API" }
            };
        }

        public Api[] GetRP1210CApis()
        {
            // Returns empty without scanning m_apis when the last FindApi lookup found no
            // PEAKRP32.dll, even if the folder walk added one.
            if (!HasRP1210Api)
                return new Api[0];

            List<Api> apis = new List<Api>();
            foreach (Api api in m_apis)
            {
                if (api.FileName == "PEAKRP32.dll")
                    apis.Add(api);
            }

            return apis.ToArray();
        }

        public override void Search() { Refresh(); }

        protected override void Refresh()
        {
            List<Api> allApis = new List<Api>();

            allApis.AddRange(Api.FindApi("PEAKRP32.dll", "PCAN-RP1210C API"));
            // Checked right after the first lookup, so it reflects only this FindApi result and
            // not the later PassThru or folder results.
            HasRP1210Api = allApis.Count > 0;

            allApis.AddRange(Api.FindApi("CanApi2.dll", "PCAN-API Version 2"));
            allApis.AddRange(Api.FindApi("CanApi4.dll", "PCAN-API Version 4"));
            allApis.AddRange(Api.FindApi("PCANBasic.dll", "PCAN-Basic API"));
            allApis.AddRange(Api.FindApi("PLinApi.dll", "PLIN-API"));
            allApis.AddRange(Api.FindApi("PCCP.dll", "PCAN-CCP API"));
            allApis.AddRange(Api.FindApi("PXCP.dll", "PCAN-XCP API"));
            allApis.AddRange(Api.FindApi("PCANRP32.dll", "PCAN-RP1210A API"));
            allApis.AddRange(Api.FindApi("PCANRP64.dll", "PCAN-RP1210A API"));
            allApis.AddRange(Api.FindApi("PEAKRP32.dll", "PCAN-RP1210C API"));
            allApis.AddRange(Api.FindApi("PCAN-OBDII.dll", "PCAN-OBD-2 API"));
            allApis.AddRange(Api.FindApi("PCAN-ISO-TP.dll", "PCAN-ISO-TP API"));
            allApis.AddRange(Api.FindApi("PCAN-UDS.dll", "PCAN-UDS API"));
            allApis.AddRange(Api.FindApi("PCANPT32.dll", "PCAN-PassThru API"));
            allApis.AddRange(FindPassThruApis());

            allApis.AddRange(FindApisInDriverInstallPath());

            // The snapshot is taken before additions, so the removal loop can change m_apis while
            // iterating and only tests entries from the previous scan.
            Api[] oldApis = m_apis.ToArray();

            List<Api> newDevices = new List<Api>();
            List<Api> removedDevices = new List<Api>();
            // Example: previous {A, B}, this scan {A, C}; C is appended and reported as new, then
            // B fails the Contains check and is removed, so the event carries new [C] and removed
            // [B].
            foreach (Api api in allApis)
            {
                if (!m_apis.Contains(api))
                {
                    m_apis.Add(api);
                    newDevices.Add(api);
                }
            }
            foreach (Api api in oldApis)
            {
                if (!allApis.Contains(api))
                {
                    m_apis.Remove(api);
                    removedDevices.Add(api);
                }
            }

            if (newDevices.Count > 0 || removedDevices.Count > 0)
                SendDevicesChanged(newDevices.ToArray(), removedDevices.ToArray());
        }

        private Api[] FindPassThruApis()
        {
            var apis = new List<Api>();

            // Each registered PassThru version stores the full DLL path in FunctionLibrary, and
            // the entry counts only if that file exists.
            using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\PassThruSupport.04.04\\PEAK - PCAN"))
            {
                if (key != null)
                {
                    string? location = (string?)key.GetValue("FunctionLibrary");
                    if (location != null)
                    {
                        var file = new FileInfo(location);
                        // The folder is stored with a trailing backslash, the same form FindApis
                        // produces.
                        if (file.Exists && file.DirectoryName != null)
                            apis.Add(new Api("PCAN-PassThru API", file.Name, file.DirectoryName + "\\"));
                    }
                }
            }

            // The same lookup runs for the 05.00 registration; both keys may yield an entry,
            // giving up to two results.
            using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\PassThruSupport.05.00\\PEAK - PCAN"))
            {
                if (key != null)
                {
                    string? location = (string?)key.GetValue("FunctionLibrary");
                    if (location != null)
                    {
                        var file = new FileInfo(location);
                        if (file.Exists && file.DirectoryName != null)
                            apis.Add(new Api("PCAN-PassThru API", file.Name, file.DirectoryName + "\\"));
                    }
                }
            }

            return apis.ToArray();
        }

        private Api[] FindApisInDriverInstallPath()
        {
            // SpecialFolder.ProgramFiles depends on process bitness: a 32-bit process on 64-bit
            // Windows gets the x86 Program Files folder.
            String path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            path += "\\PEAK-System\\PEAK-Drivers 4\\APIs";
            return FindApis(path);
        }

        /// <summary>
        /// Walks depth-first, so results from subfolders come before files in path itself; a
        /// missing path yields an empty array at any level.
        /// </summary>
        private Api[] FindApis(string path)
        {
            if (!Directory.Exists(path))
                return new Api[0];

            var apis = new List<Api>();

            foreach (var folder in Directory.GetDirectories(path))
            {
                apis.AddRange(FindApis(folder));
            }

            foreach (var file in Directory.GetFiles(path))
            {
                var fi = new FileInfo(file);

                // Only names in m_apiNames count; for example, PCANBasic.dll in ...\APIs\x64
                // becomes an Api named PCAN-Basic API with folder ...\APIs\x64\.
                if (m_apiNames.ContainsKey(fi.Name))
                {
                    apis.Add(new Api(m_apiNames[fi.Name], fi.Name, path + "\\"));
                }
            }

            return apis.ToArray();
        }
    }
}
