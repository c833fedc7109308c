/*
 * Creates all seven settings managers and hooks one console printer to each manager's
 * DevicesChanged before calling Search, so every item the first search adds or removes is printed
 * with a "+" or "-". Pass-through availability is reported through its own event, and then the
 * active CAN device and the RP1210C debug log settings are printed. SetActive is never called, so
 * no refresh timer starts and the program makes a single pass.
 */
using SettingsBackend;

// Plays the settings UI: creates each manager, prints what each reports, and searches once.

void Print(object sender, DevicesChangedEventArgs e)
{
    // Added and removed items are merged into one sequence of (sign, item) pairs, so all additions
    // print before any removal.
    foreach (var (change, item) in e.AddedDevices.Select(item => ("+", item)).Concat(e.RemovedDevices.Select(item => ("-", item))))
    {
        // The first matching case wins, so a more specific type must come before any type it
        // derives from.
        string text = item switch
        {
            Api api => $"API {api.Name}: {api.FileName} {api.SoftwareVersion}, {api.Architecture}, {api.Error}",
            LanDevice lan => $"CAN LAN {lan.Name}: {lan.IpAdress}, {lan.Channels} channel(s), firmware {lan.FirmwareVersion}",
            CanDevice can => $"CAN {can.DeviceType} {can.Name}: device id {(can.HasDeviceID ? can.DeviceID.ToString() : "none")}, {can.Channels} channel(s), firmware {can.FirmwareVersion} ({can.StateOfFirmware})",
            Driver driver => $"Driver {driver.Identifier}: {driver.FileName} {driver.SoftwareVersion}, loaded {driver.IsLoaded}, {driver.Info}",
            LinDevice lin => $"LIN {lin.Name}: device id {lin.DeviceID}, device {lin.Device}, channel {lin.ChannelNumber}, type {lin.DeviceTypeIdentification}, firmware {lin.FirmwareVersion}",
            PassThroughDevice passThrough => $"Pass-through device {passThrough.Name}",
            PcanBasicClient client => $"PCAN-Basic client {client.Identifier}: {client.Device} channel {client.Channel}",
            RP1210CDevice rp1210 => $"RP1210C device {rp1210.ID} {rp1210.Name}: {rp1210.Channels} channel(s), valid {rp1210.IsValid}",
            _ => item.ToString() ?? ""
        };
        Console.WriteLine($"{change} {text}");
    }
}

var canHardware = new CanHardwareSettings();
var passThrough = new PassThroughSettings();
var rp1210 = new RP1210CSettings();
var managers = new SettingsManager[] { new ApiSettings(), canHardware, new DriverSettings(), new LinHardwareSettings(), passThrough, new PcanBasicSettings(), rp1210 };

// The handler is attached before RefreshAvailability below, or that call's report would go
// unheard.
passThrough.AvailabilityChanged += (sender, e) => Console.WriteLine("Pass-through versions: " + (e.AvailableVersions.Length == 0 ? "none" : string.Join(", ", e.AvailableVersions.Select(PassThroughSettings.GetVersionName))));
foreach (SettingsManager manager in managers)
{
    // The handler is attached before Search so that the changes the first search finds are
    // printed.
    manager.DevicesChanged += Print;
    manager.Search();
}
passThrough.RefreshAvailability(true);

// The active device and the debug settings are read only after every manager has searched once.
Console.WriteLine("Active device: " + canHardware.ActiveDevice);
Console.WriteLine($"RP1210C debug log: level {rp1210.DebugLevel}, {rp1210.DebugFilePath}, {rp1210.DebugFileSize} KB, append {rp1210.DebugAppendMode}");
