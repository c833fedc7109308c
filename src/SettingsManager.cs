using Timer = System.Timers.Timer;

namespace SettingsBackend;

/// <summary>
/// Base of every settings manager: searches its part of the system and reports what appeared or vanished
/// </summary>
public abstract class SettingsManager
{
    public delegate void DevicesChangedEventHandler(object sender, DevicesChangedEventArgs e);

    /// <summary>
    /// Raised with what a search found added or removed since the last one
    /// </summary>
    public event DevicesChangedEventHandler? DevicesChanged;

    /// <summary>
    /// Periodic refresh, started by SetActive
    /// </summary>
    protected Timer m_timer;

    private readonly uint m_updateMessageType;

    /// <summary>
    /// Initializes a new settings manager
    /// </summary>
    /// <param name="updateMessageType">Update message type that tags every change the manager sends</param>
    protected SettingsManager(uint updateMessageType)
    {
        m_updateMessageType = updateMessageType;
        m_timer = new Timer(1000);
        m_timer.Elapsed += (sender, e) => Refresh();
    }

    protected abstract void Refresh();

    /// <summary>
    /// Hands the changes found to the caller
    /// </summary>
    /// <param name="added">What appeared</param>
    /// <param name="removed">What vanished</param>
    protected void SendDevicesChanged(object[] added, object[] removed)
    {
        DevicesChanged?.Invoke(this, new DevicesChangedEventArgs(m_updateMessageType, added, removed));
    }

    /// <summary>
    /// Searches now
    /// </summary>
    public virtual void Search()
    {
        Refresh();
    }

    /// <summary>
    /// Searches now and then once a second
    /// </summary>
    public virtual void SetActive()
    {
        Refresh();
        m_timer.Start();
    }
}
