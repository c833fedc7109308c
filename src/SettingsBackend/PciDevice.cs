using Peak.Can.PcanApi;
using System;
using System.Runtime.InteropServices;

namespace SettingsBackend
{
    /// <summary>
    /// Wrapper class of a physical PCI CAN hardware (i.e. PCAN-PCI)
    /// </summary>
    public class PciDevice : CanDevice
    {
        // ExpressCard 34 Pro cab contain firmware for up to 2 devices: a PCIe to USB bus converter and an ExpressCard 34 PCAN-USB PRO
        private const UInt32 ExpressCard34_Identification = 0x0A;
        /// <summary>
        /// These two version registers hold the low byte and the high byte of the product id.
        /// </summary>
        private const UInt32 VersionRegister1_0 = 0x40;
        private const UInt32 VersionRegister1_1 = 0x41;
        private const UInt32 InternIoCtl_Function_ReadPciReg = 4;

        /// <summary>
        /// Gets the device type
        /// </summary>
        public override PcanDevice DeviceType => PcanDevice.Pci;

        /// <summary>
        /// Gets a value indicating if this device has a device-id
        /// </summary>
        public override bool HasDeviceID { get { return m_hasDeviceId; } }
        private bool m_hasDeviceId;

        /// <summary>
        /// Gets the maximum index of the CAN-cores/attached devices for this instance
        /// </summary>
        public override uint MaxDeviceID
        {
            // The ExpressCard 34 identification allows device ids up to 255. Every other
            // identification uses LargeMaxDeviceId.
            get { return (DeviceTypeIdentification != ExpressCard34_Identification ? LargeMaxDeviceId : 255); }
        }

        /// <summary>
        /// Gets wrapped hardware device PCI bus
        /// </summary>
        public UInt32 Bus { get; private set; }

        /// <summary>
        /// Gets the wrapped hardware device PCI device
        /// </summary>
        public UInt32 Device { get; private set; }

        /// <summary>
        /// Builds a device from one of its channels and returns null if bus, device number or
        /// controller count cannot be read. Channel is taken as 1-based, so 0 indexes outside
        /// m_handles.
        /// </summary>
        internal static PciDevice CreatePciDevice(AvailableHardware channel)
        {
            PciDevice pciHw = new();

            // Sets handle for this channel
            pciHw.m_handles[channel.Channel - 1] = channel.Handle;

            // Reads and assigns default parameters
            pciHw.DeviceTypeIdentification = channel.SubType;
            if (PcanApi.GetParameter(channel.Device, channel.Handle, ObjectClass.Hardware, UInt32Parameter.HardwareBus, out UInt32 value) != StatusErrors.Ok)
            {
                return null;
            }
            pciHw.Bus = value;
            if (PcanApi.GetParameter(channel.Device, channel.Handle, ObjectClass.Hardware, UInt32Parameter.HardwareDevice, out value) != StatusErrors.Ok)
            {
                return null;
            }
            pciHw.Device = value;
            if (PcanApi.GetParameter(channel.Device, channel.Handle, ObjectClass.Hardware, UInt32Parameter.HardwareControllerCount, out value) != StatusErrors.Ok)
            {
                return null;
            }
            pciHw.Channels = value;

            // IllegalParameterType means the hardware has no device id, which is accepted. Any
            // other error rejects the whole device.
            StatusErrors error = PcanApi.GetParameter(PcanDevice.Pci, channel.Handle, ObjectClass.Hardware, UInt32Parameter.HardwareDeviceNumber, out value);
            switch (error)
            {
                case StatusErrors.Ok:
                    pciHw.m_hasDeviceId = true;
                    pciHw.DeviceID = value;
                    break;
                case StatusErrors.IllegalParameterType:
                    pciHw.m_hasDeviceId = false;
                    break;
                default:
                    return null;
            }
            // This replaces the sub type set above, so ChannelCouldBeMatching compares product ids
            // from the same register source.
            pciHw.DeviceTypeIdentification = ReadProductIdFromRegister(channel.Handle);
            return pciHw;
        }

        /// <summary>
        /// The product id is register 0x40 plus register 0x41 shifted left 8 bits: 0x34 and 0x12
        /// give 0x1234. If either read fails, LargeMaxDeviceId is returned in place of an id.
        /// </summary>
        private static UInt32 ReadProductIdFromRegister(Byte handle)
        {
            StatusErrors result;

            result = ReadRegister(handle, VersionRegister1_0, out UInt32 value1);
            if (result != StatusErrors.Ok)
            {
                return LargeMaxDeviceId;
            }

            UInt32 identification = value1;

            result = ReadRegister(handle, VersionRegister1_1, out UInt32 value2);
            if (result != StatusErrors.Ok)
            {
                return LargeMaxDeviceId;
            }

            identification += (value2 << 8);
            return identification;
        }

        internal override bool ChannelCouldBeMatching(AvailableHardware channel)
        {
            // The registers are read through the candidate's own handle, so a candidate only
            // matches if it answers the register ioctl.
            UInt32 hwType = ReadProductIdFromRegister(channel.Handle);

            // The handle slot for this channel must still be empty, so a channel is never claimed
            // twice. Channels must also cover the channel number.
            return (
                (DeviceType == channel.Device) &&
                (m_handles[channel.Channel - 1] == 0) &&
                (Name == channel.Name) &&
                (DeviceTypeIdentification == hwType) &&
                (Channels >= channel.Channel)
                );
        }

        private static StatusErrors ReadRegister(Byte handle, UInt32 address, out UInt32 value)
        {
            UInt32 size;
            UInt32 bytesReturned = 0;
            StatusErrors result;
            InternIoCtl_PCI_ReadWriteReg IoCtlFrom;
            InternIoCtl_PCI_ReadWriteReg IoCtlTo;
            Byte[] IoCtlFrom_Bytes;
            Byte[] IoCtlTo_Bytes;
            IoCtlFrom = new();
            IoCtlTo = new();
            // Five sequential UInt32 fields make 20 bytes, matching both 20-byte buffers. The same
            // size is passed for input and output.
            size = (UInt32)Marshal.SizeOf(IoCtlFrom);
            value = 0;
            IoCtlFrom.result = 0;
            IoCtlFrom.address_space = 0;
            IoCtlFrom.address = address;
            IoCtlFrom.flags = 0;
            IoCtlFrom_Bytes = new Byte[5U * sizeof(UInt32)];
            IoCtlTo_Bytes = new Byte[5U * sizeof(UInt32)];
            CopyIoCtlStructToByteArray(IoCtlFrom, IoCtlFrom_Bytes);
            result = PcanApi.InternIoctl(PcanDevice.Pci, InternIoCtl_Function_ReadPciReg, handle,
                IoCtlFrom_Bytes, size, IoCtlTo_Bytes, size, ref bytesReturned);
            // The reply is decoded before the status check, but value is only taken when the call
            // returned Ok and otherwise stays 0.
            CopyByteArrayToIoCtlStruct(IoCtlTo_Bytes, IoCtlTo);
            if (result == StatusErrors.Ok)
            {
                if (IoCtlTo != null)
                {
                    value = IoCtlTo.value;
                }
            }
            return result;
        }

        /// <summary>
        /// Offsets must follow the field order of the struct: result 0, address_space 4, address 8,
        /// flags 12, value 16. BitConverter writes in host byte order.
        /// </summary>
        private static void CopyIoCtlStructToByteArray(InternIoCtl_PCI_ReadWriteReg ioCtl, Byte[] bytes)
        {
            // Must be the exact size, otherwise internal kernel internal might fail
            Array.Copy(BitConverter.GetBytes(ioCtl.result), 0, bytes, 0, sizeof(UInt32));
            Array.Copy(BitConverter.GetBytes(ioCtl.address_space), 0, bytes, sizeof(UInt32), sizeof(UInt32));
            Array.Copy(BitConverter.GetBytes(ioCtl.address), 0, bytes, 2 * sizeof(UInt32), sizeof(UInt32));
            Array.Copy(BitConverter.GetBytes(ioCtl.flags), 0, bytes, 3 * sizeof(UInt32), sizeof(UInt32));
            Array.Copy(BitConverter.GetBytes(ioCtl.value), 0, bytes, 4 * sizeof(UInt32), sizeof(UInt32));
        }

        private static void CopyByteArrayToIoCtlStruct(Byte[] bytes, InternIoCtl_PCI_ReadWriteReg ioCtl)
        {
            // Must be the exact size, otherwise internal kernel internal might fail
            ioCtl.result = BitConverter.ToUInt32(bytes, 0);
            ioCtl.address_space = BitConverter.ToUInt32(bytes, sizeof(UInt32));
            ioCtl.address = BitConverter.ToUInt32(bytes, 2 * sizeof(UInt32));
            ioCtl.flags = BitConverter.ToUInt32(bytes, 3 * sizeof(UInt32));
            ioCtl.value = BitConverter.ToUInt32(bytes, 4 * sizeof(UInt32));
        }

        /// <summary>
        /// Compares if this instance and another given object are equal
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>True, if the underlying hardware device of this instance is the same as the underlying hardware of the parameter-object</returns>
        public override bool Equals(object obj)
        {
            // Bus and Device pin down the PCI slot, and the remaining fields are left to
            // base.Equals. GetHashCode combines the same fields.
            return (obj is PciDevice Dev) && base.Equals(obj) && (Channels == Dev.Channels) && (Bus == Dev.Bus) && (Device == Dev.Device);
        }

        /// <summary>
        /// Gets the hash-code of this instance
        /// </summary>
        /// <returns>Hash code for the current object</returns>
        public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), Channels, Bus, Device);

        /// <summary>
        /// This is a class so the copy helpers can fill it in place. Its sequential layout keeps
        /// Marshal.SizeOf at 20 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class InternIoCtl_PCI_ReadWriteReg
        {
            public UInt32 result;
            public UInt32 address_space;
            public UInt32 address;
            public UInt32 flags;
            public UInt32 value;
        }
    }
}
