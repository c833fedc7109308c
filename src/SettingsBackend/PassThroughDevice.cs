using System;

namespace SettingsBackend
{
    /// <summary>
    /// Wrapper class of a PCAN device that can be used as pass-through device
    /// </summary>
    public class PassThroughDevice
    {
        /// <summary>
        /// Gets the device's "PCAN-Basic" channel value
        /// </summary>
        public uint PcanBasicChannel { get; private set; }

        /// <summary>
        /// Gets the name of the device
        /// </summary>
        public string Name
        {
            get { return PcanBasicChannelToName(PcanBasicChannel); }
        }

        /// <summary>
        /// Initializes a new instance of the PassThroughDevice class
        /// </summary>
        /// <param name="pcanBasicChannel">"PCAN-Basic" channel that represents this device</param>
        public PassThroughDevice(UInt32 pcanBasicChannel)
        {
            // Any value is accepted here; an unknown channel just has an empty Name.
            PcanBasicChannel = pcanBasicChannel;
        }

        private string PcanBasicChannelToName(UInt32 pcanBasicChannel)
        {
            // Channels 1–8 and 9–16 use separate value ranges, so a name cannot be worked out from
            // the number. For example, PCAN_PCIBUS8 is 0x48 but PCAN_PCIBUS9 is 0x409. Any value
            // not listed maps to an empty string.
            return pcanBasicChannel switch
            {
                0x41 => "PCAN_PCIBUS1",
                0x42 => "PCAN_PCIBUS2",
                0x43 => "PCAN_PCIBUS3",
                0x44 => "PCAN_PCIBUS4",
                0x45 => "PCAN_PCIBUS5",
                0x46 => "PCAN_PCIBUS6",
                0x47 => "PCAN_PCIBUS7",
                0x48 => "PCAN_PCIBUS8",
                0x409 => "PCAN_PCIBUS9",
                0x40A => "PCAN_PCIBUS10",
                0x40B => "PCAN_PCIBUS11",
                0x40C => "PCAN_PCIBUS12",
                0x40D => "PCAN_PCIBUS13",
                0x40E => "PCAN_PCIBUS14",
                0x40F => "PCAN_PCIBUS15",
                0x410 => "PCAN_PCIBUS16",
                0x51 => "PCAN_USBBUS1",
                0x52 => "PCAN_USBBUS2",
                0x53 => "PCAN_USBBUS3",
                0x54 => "PCAN_USBBUS4",
                0x55 => "PCAN_USBBUS5",
                0x56 => "PCAN_USBBUS6",
                0x57 => "PCAN_USBBUS7",
                0x58 => "PCAN_USBBUS8",
                0x509 => "PCAN_USBBUS9",
                0x50A => "PCAN_USBBUS10",
                0x50B => "PCAN_USBBUS11",
                0x50C => "PCAN_USBBUS12",
                0x50D => "PCAN_USBBUS13",
                0x50E => "PCAN_USBBUS14",
                0x50F => "PCAN_USBBUS15",
                0x510 => "PCAN_USBBUS16",
                0x801 => "PCAN_LANBUS1",
                0x802 => "PCAN_LANBUS2",
                0x803 => "PCAN_LANBUS3",
                0x804 => "PCAN_LANBUS4",
                0x805 => "PCAN_LANBUS5",
                0x806 => "PCAN_LANBUS6",
                0x807 => "PCAN_LANBUS7",
                0x808 => "PCAN_LANBUS8",
                0x809 => "PCAN_LANBUS9",
                0x80A => "PCAN_LANBUS10",
                0x80B => "PCAN_LANBUS11",
                0x80C => "PCAN_LANBUS12",
                0x80D => "PCAN_LANBUS13",
                0x80E => "PCAN_LANBUS14",
                0x80F => "PCAN_LANBUS15",
                0x810 => "PCAN_LANBUS16",
                _ => "",
            };
        }

        /// <summary>
        /// Compares if this instance and another given object are equal
        /// </summary>
        /// <param name="obj">The object to compare with this instance</param>
        /// <returns>True, if the device parameters of both instances are equal</returns>
        public override bool Equals(object obj)
        {
            // Equality depends only on the channel, and Name is derived from it, so equal devices
            // always have the same name.
            return ((obj is PassThroughDevice DevObj) && (PcanBasicChannel == DevObj.PcanBasicChannel));
        }

        /// <summary>
        /// Gets the hash-code of this instance
        /// </summary>
        /// <returns>Hash code for the current object</returns>
        public override int GetHashCode()
        {
            // Uses the same single field as Equals, which keeps equal instances hashing alike.
            return HashCode.Combine(PcanBasicChannel);
        }

        /// <summary>
        /// Determines if the device parameters of a first instance is greater than second one
        /// </summary>
        /// <param name="device1">First instance to compare</param>
        /// <param name="device2">Second instance to compare</param>
        /// <returns>True, if the Channel of the first instance is greater than the one of the second instance</returns>
        public static bool operator >(PassThroughDevice device1, PassThroughDevice device2)
        {
            // Orders devices by raw channel value, not by name, so PCIBUS9 (0x409) sorts after
            // USBBUS1 (0x51). Either operand being null throws.
            return (device1.PcanBasicChannel > device2.PcanBasicChannel);
        }

        /// <summary>
        /// Determines if the device parameters of a first instance is lesser than second one
        /// </summary>
        /// <param name="device1">First instance to compare</param>
        /// <param name="device2">Second instance to compare</param>
        /// <returns>True, if the Channel of the first instance is lesser than the one of the second instance</returns>
        public static bool operator <(PassThroughDevice device1, PassThroughDevice device2)
        {
            // For two non-null devices this is the same as comparing channels, because Equals and
            // > both look only at PcanBasicChannel. A null operand throws NullReferenceException:
            // a null device2 fails Equals and then reaches >.
            return (!device1.Equals(device2) && !(device1 > device2));
        }
    }
}
