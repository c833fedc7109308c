using Timer = System.Timers.Timer;

namespace SettingsBackend;

/// <summary>
/// Timer that carries the settings manager it works for; it starts when created
/// </summary>
public class TimerWithData : Timer
{
    public SettingsManager Manager { get; private set; }

    public TimerWithData(double interval, SettingsManager manager) : base(interval)
    {
        Manager = manager;
        Start();
    }
}
