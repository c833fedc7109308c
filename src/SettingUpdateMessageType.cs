namespace SettingsBackend;

/// <summary>
/// Update message types that tag the changes of the settings managers
/// </summary>
public enum SettingUpdateMessageType
{
    ApiDevices,
    SingleHardware,
    Driver,
    LinGeneral
}
