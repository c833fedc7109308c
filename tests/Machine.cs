using System.IO;
using SettingsBackend;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SettingsBackend.Tests
{
    /// <summary>
    /// Base of the tests: a working folder of their own that plays the Windows folders, and a
    /// simulated machine file for the PEAK stand-in
    /// </summary>
    public abstract class Machine : IDisposable
    {
        /// <summary>
        /// Taken before the constructor changes it, so Dispose can put it back.
        /// </summary>
        private readonly string m_previousFolder = Environment.CurrentDirectory;
        protected readonly string m_folder = Path.Combine(Path.GetTempPath(), "settingsbackend-" + Guid.NewGuid().ToString("N"));
        protected readonly string m_machineFile;

        protected Machine()
        {
            Directory.CreateDirectory(m_folder);
            // The working folder and this environment variable are process-wide, which is why the
            // assembly turns off parallel tests.
            Environment.CurrentDirectory = m_folder;
            m_machineFile = Path.Combine(m_folder, "machine.txt");
            Environment.SetEnvironmentVariable("PEAK_STUB_MACHINE", m_machineFile);
            // An empty machine file means no hardware until a test calls SetMachine.
            File.WriteAllText(m_machineFile, "");
        }

        protected void SetMachine(params string[] lines)
        {
            File.WriteAllLines(m_machineFile, lines);
        }

        protected string MachineText => File.ReadAllText(m_machineFile);

        /// <summary>
        /// Searches with a manager and returns what it reported added and removed
        /// </summary>
        protected static (object[] Added, object[] Removed) Search(SettingsManager manager)
        {
            var added = new List<object>();
            var removed = new List<object>();
            SettingsManager.DevicesChangedEventHandler handler = (sender, e) =>
            {
                added.AddRange(e.AddedDevices);
                removed.AddRange(e.RemovedDevices);
            };
            manager.DevicesChanged += handler;
            manager.Search();
            // Removed again so later searches on the same manager don't fill these lists.
            manager.DevicesChanged -= handler;
            return (added.ToArray(), removed.ToArray());
        }

        public virtual void Dispose()
        {
            // Restored first, since Windows won't delete a folder that is a process's working
            // folder.
            Environment.CurrentDirectory = m_previousFolder;
            Directory.Delete(m_folder, true);
        }
    }
}
