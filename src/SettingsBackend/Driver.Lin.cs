/*
 * Reports whether the Windows service named for m_driverType is running. It opens the service
 * control manager with connect access, opens that service with status-query access, and compares
 * the service's current state with the running state.
 */
namespace SettingsBackend
{
    public partial class Driver
    {
        private const uint ScManagerConnect = 0x0001;
        private const uint ServiceQueryStatus = 0x0004;
        private const uint ServiceRunning = 0x0004;

        /// <summary>
        /// Checks whether the service of the LIN driver runs
        /// </summary>
        private bool UpdateLinDriverState()
        {
            IntPtr manager = OpenSCManagerA(IntPtr.Zero, IntPtr.Zero, ScManagerConnect);
            if (manager == IntPtr.Zero)
                return false;

            bool isRunning = false;
            IntPtr service = OpenServiceA(manager, DriverSettings.DriverTypeToName(m_driverType), ServiceQueryStatus);
            if (service != IntPtr.Zero)
            {
                // A failed status query counts as not running. The service handle is closed before
                // the manager handle it was opened from.
                isRunning = QueryServiceStatus(service, out ServiceStatus status) && status.currentState == ServiceRunning;
                CloseServiceHandle(service);
            }
            CloseServiceHandle(manager);

            return isRunning;
        }
    }
}
