using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using Peak.Classes;

namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Marshalling of PCANBasic native library
    /// </summary>
    /// <remarks>
    /// Do not edit any code in this file
    /// </remarks>
    public sealed class PcanApi
    {
        #region Structure description

        #region general types

        /// <summary>
        /// Type of data records.
        /// These are exchanged by the CAN driver, the PCAN Client channels and the software applications
        /// </summary>
        internal enum DataRecordType : ushort
        {
            /// <summary>
            /// Invalid record type
            /// </summary>
            INVALID_RECORDTYPE                          = 0x0000,

            // basic types
            /// <summary>
            /// Base information data
            /// \remark Every data record type has this ones as starting segment
            /// </summary>
            RECORDTYPE_basedata                         = 0x1000,
            /// <summary>
            /// Common properties of a CAN message
            /// </summary>
            RECORDTYPE_basemsg                          = 0x1001,
            /// <summary>
            /// Standard (11-Bit) or Extended (29-Bit) CAN 2.0 message
            /// </summary>
            RECORDTYPE_msg                              = 0x1002,
            /// <summary>
            /// Remote Transmission Request CAN message
            /// </summary>
            RECORDTYPE_msg_rtr                          = 0x1003,
            /// <summary>
           /// Standard (11-Bit) or Extended (29-Bit) CAN FD message
            /// </summary>
            RECORDTYPE_msg_fd                           = 0x1004,
            /// <summary>
            /// Pause between two frames on the CAN-Bus corresponding to inter frame space
            /// </summary>
            CAN_RECORDTYPE_interframespace_pause        = 0x1006,

            // information types
            /// <summary>
            /// Hardware Status
            /// </summary>
            RECORDTYPE_hwstatus                         = 0x1101,
            /// <summary>
            /// CAN error frame
            /// </summary>
            RECORDTYPE_errorframe                       = 0x1102,
            /// <summary>
            /// Change of incoming/outgoing error counter values without associated CAN frames.
            /// Typically triggered by error suppression feature of CAN FD.
            /// </summary>
            RECORDTYPE_errorcounter_decrement           = 0x1103,
            /// <summary>
            /// Bus-Load
            /// </summary>
            RECORDTYPE_busload                          = 0x1104,

            // events
            /// <summary>
            /// PnP event has occurred (hot-plug/drop)
            /// </summary>
            RECORDTYPE_event_pnp                        = 0x1301,
            /// <summary>
            /// Report error conditions related to CAN FD messages
            /// </summary>
            RECORDTYPE_event_fd_error                   = 0x1302,

            RECORDTYPE_event_param                      = 0x1303,

            // parameters
            /// <summary>
            /// Common properties of a parameter
            /// </summary>
            RECORDTYPE_param_base                       = 0x0FFF,
            /// <summary>
            /// Parameter is a uint32
            /// </summary>
            RECORDTYPE_param_uint32                     = 0x0FFD,
            /// <summary>
            /// Parameter is a int32
            /// </summary>
            RECORDTYPE_param_int32                      = 0x0FFC,
            /// <summary>
            /// Parameter is a uint64
            /// </summary>
            RECORDTYPE_param_uint64                     = 0x0FFB,
            /// <summary>
            /// Parameter is a string
            /// </summary>
            RECORDTYPE_param_string255                  = 0x0FF9,
            /// <summary>
            /// Parameter is of a struct version
            /// </summary>
            RECORDTYPE_param_version                    = 0x0FF8,
            /// <summary>
            /// Parameter is of type struct bitrate_btr0btr1_t
            /// </summary>
            RECORDTYPE_param_bitrate_btr0btr1           = 0x0007,
            /// <summary>
            /// Parameter is of a struct bitrate_nom_t
            /// </summary>
            RECORDTYPE_param_bitrate_nom                = 0x00CD,
            /// <summary>
            /// Parameter is of type bitrate_fd_t
            /// </summary>
            RECORDTYPE_param_bitrate_fd                 = 0x00CE,
            /// <summary>
            /// Parameter is of type acceptance_filter_t
            /// </summary>
            RECORDTYPE_param_acceptance_filter          = 0x00CF,
            /// <summary>
            /// Parameter is of type buserrorgeneration_t
            /// </summary>
            RECORDTYPE_param_buserrorgeneration         = 0x006E,
            /// <summary>
            /// Parameter is of type traffic_t
            /// </summary>
            RECORDTYPE_param_traffic                    = 0x00D0,
            /// <summary>
            /// Parameter is of type irq_timing_t
            /// </summary>
            RECORDTYPE_param_irq_timing                 = 0x00D3
        }

        /// <summary>
        /// Parameter codes used by the native library
        /// </summary>
        internal enum Parameter : ushort
        {
            PARAM_NONE = 0,
            PCAN_PARAM_HWDRIVERNR = 2,
            PCAN_PARAM_NAME = 3,
            PCAN_PARAM_HWPORT = 4,
            PCAN_PARAM_HWINT = 5,
            PCAN_PARAM_HWNET = 6,
            PCAN_PARAM_BITRATE = 7,
            PCAN_PARAM_ACCCODE_EXTENDED = 8,
            PCAN_PARAM_ACCMASK_EXTENDED = 9,
            PCAN_PARAM_ACTIVE = 10,
            PCAN_PARAM_XMTQUEUEFILL = 11,
            PCAN_PARAM_RCVQUEUEFILL = 12,
            PCAN_PARAM_RCVMSGCNT = 13,
            PCAN_PARAM_RCVBITCNT = 14,
            PCAN_PARAM_XMTMSGCNT = 15,
            PCAN_PARAM_XMTBITCNT = 16,
            PCAN_PARAM_MSGCNT = 17,
            PCAN_PARAM_BITCNT = 18,
            PCAN_PARAM_NETHW = 19,
            PCAN_PARAM_NETHW_ACTIVE = 19,
            PCAN_PARAM_NETCLIENTS = 20,
            PCAN_PARAM_HWND = 21,
            PCAN_PARAM_CLNETS = 22,
            PCAN_PARAM_XMTQUEUESIZE = 23,
            PCAN_PARAM_RCVQUEUESIZE = 24,
            PCAN_PARAM_ONRCV_EVENT_HANDLE = 26,
            PCAN_PARAM_ONRCV_EVENT_PULSE = 27,
            PCAN_PARAM_SELF_RECEIVE = 28,
            PCAN_PARAM_DELAYED_MESSAGE_DISTRIBUTION = 29,
            PCAN_PARAM_HW_OEM_ID = 30,
            PCAN_PARAM_LOCATION_INFO = 31,
            PCAN_PARAM_HWBUS = 32,
            PCAN_PARAM_HWDEVICE = 33,
            PCAN_PARAM_HWFUNCTION = 34,
            PCAN_PARAM_HWCONTROLLER = 35,
            PCAN_PARAM_DRIVERTYPE = 37,
            PCAN_PARAM_BUSLOAD = 38,
            PCAN_PARAM_LISTEN_ONLY = 49,
            PCAN_PARAM_HW_DEVICENR = 50,
            PCAN_PARAM_HW_SERNR = 51,
            PCAN_PARAM_RCVERRFRAMES = 53,
            PCAN_PARAM_ACCCODE_STD = 54,
            PCAN_PARAM_ACCMASK_STD = 55,
            PCAN_PARAM_EXACT_11BIT_FILTER = 56,
            PCAN_PARAM_USER_LOCATION_INFO = 57,
            PCAN_PARAM_SELECT_LED = 58,
            PCAN_PARAM_FIRMWARE_MAJOR = 59,
            PCAN_PARAM_FIRMWARE_MINOR = 60,
            PCAN_PARAM_FCPU = 61,
            PCAN_PARAM_FLASHMODE = 62,
            PCAN_PARAM_USBACTIVATEDELAY = 64,
            PCAN_PARAM_NET_MASTER = 66,
            PCAN_PARAM_SDO_MODE = 67,
            PCAN_PARAM_SDO_QUEUEFILL = 72,
            PCAN_PARAM_SDO_STATUS = 73,
            PCAN_PARAM_DELAYXMTQUEUEFILL = 74,
            PCAN_PARAM_DELAYXMTBUFFSIZE = 75,
            PCAN_PARAM_SDO_SUPPORT = 76,
            PCAN_PARAM_SDO_NET_MASTER = 77,
            PCAN_PARAM_SDO_RECEIVE = 78,
            PCAN_PARAM_BUSPOWER = 79,
            PCAN_PARAM_SURPRISEREMOVALOK = 81,
            PCAN_PARAM_MARK_SELFRECEIVED_MSG_WITH_MSGTYPE = 82,
            PCAN_PARAM_ERROR_WARNING_LIMIT = 83,
            PCAN_PARAM_ACCFILTER_COUNT = 84,
            PCAN_PARAM_ACCCODE1_STD = 85,
            PCAN_PARAM_ACCMASK1_STD = 86,
            PCAN_PARAM_ACCCODE1_EXTENDED = 87,
            PCAN_PARAM_ACCMASK1_EXTENDED = 88,
            PCAN_PARAM_BUSON = 90,
            PCAN_PARAM_REGISTRYHARDWARELOADING = 92,
            PCAN_PARAM_SYSTEMTIME_ADJUST = 95,
            PCAN_PARAM_AUTOBUSON = 96,
            PCAN_PARAM_VERSIONSTR = 97,
            PCAN_PARAM_FIRMWARE_REVISION = 100,
            PCAN_PARAM_BOOTLOADER_MAJOR = 101,
            PCAN_PARAM_BOOTLOADER_MINOR = 102,
            PCAN_PARAM_BOOTLOADER_REVISION = 103,
            PCAN_PARAM_BUSLOAD_ENABLE = 106,
            PCAN_PARAM_CPLD_REVISION = 108,
            PCAN_PARAM_HARDWARE_REVISION = 109,
            PCAN_PARAM_BUSERRORGENERATION = 110,
            PCAN_PARAM_DELAYXMTQUEUE_ERR_QXMTFULL_COUNT = 113,
            PCAN_PARAM_PCCARD_PLUGIN_DELAY = 114,
            PCAN_PARAM_PERFORMANCEFREQUENCY = 116,
            PCAN_PARAM_RCVRTRFRAMES = 119,
            PCAN_PARAM_RCVSTATUSFRAMES = 120,
            PCAN_PARAM_VERSION_MAJOR = 122,
            PCAN_PARAM_VERSION_MINOR = 123,
            PCAN_PARAM_VERSION_REVISION = 124,
            PCAN_PARAM_VERSION_BUILD = 125,
            PCAN_PARAM_VERSION_DEBUG = 126,
            PCAN_PARAM_IS_FD = 127,
            PCAN_PARAM_IPADDRESS = 128,
            PCAN_PARAM_HWCONTROLLER_COUNT = 129,
            PCAN_PARAM_PARTNO = 130,
            PCAN_PARAM_LAN_RCVROUTE_COUNT = 131,
            PCAN_PARAM_LAN_XMTROUTE_COUNT = 132,
            PCAN_PARAM_READ_MAX_RECORDCOUNT = 133,
            PCAN_PARAM_RCVBUSLOADFRAMES = 134,
            PCAN_PARAM_RCVEVENTS = 135,
            PCAN_PARAM_CANFD_ISOMODE = 136,
            PCAN_PARAM_FD_ISOMODE = 136,
            PCAN_PARAM_OEM_CODE = 137,
            PCAN_PARAM_PASSWORD = 138,
            PCAN_PARAM_USERDATA_SECURE = 139,
            PCAN_PARAM_USERDATA = 140,
            PCAN_PARAM_HARDWARE_ID = 141,
            PCAN_PARAM_PROCESS_ID = 142,
            PCAN_PARAM_MAX_HCANHW = 143,
            PCAN_PARAM_MAX_HCANNET = 144,
            PCAN_PARAM_MAX_HCANCLIENT = 145,
            PCAN_PARAM_HW_ENUMERATION_LINEAR = 146,
            PCAN_PARAM_XMT_INTERFRAME_DURATION = 147,
            PCAN_PARAM_NETHW_PRESET = 148,
            PCAN_PARAM_DEBUGLOG_LEVEL = 149,
            PCAN_PARAM_DEBUGLOG_PATH = 150,
            PCAN_PARAM_TIMESTAMP_SOF = 151,
            PCAN_PARAM_TX_SELF_ACK = 152,
            PCAN_PARAM_BRS_IGNORE = 153,
            PCAN_PARAM_PROTOCOLS = 154,
            PCAN_PARAM_VERSION = 200,
            PCAN_PARAM_FIRMWARE_VERSION = 201,
            PCAN_PARAM_BOOTLOADER_VERSION = 202,
            PCAN_PARAM_CPLD_VERSION = 203,
            PCAN_PARAM_HARDWARE_VERSION = 204,
            PCAN_PARAM_BITRATE_NOM = 205,
            PCAN_PARAM_BITRATE_FD = 206,
            PCAN_PARAM_ACCEPTANCE_FILTER = 207,
            PCAN_PARAM_TRAFFIC = 208,
            PCAN_PARAM_VERSIONINFO = 209,
            PCAN_PARAM_IRQ_TIMING = 211,
            PCAN_PARAM_IO_DIGITAL_CONFIG = 213,
            PCAN_PARAM_IO_DIGITAL_VALUE = 214,
            PCAN_PARAM_IO_DIGITAL_SET = 215,
            PCAN_PARAM_IO_DIGITAL_CLEAR = 216,
            PCAN_PARAM_IO_ANALOG_VALUE = 217,
            PCAN_PARAM_PCANBASIC_TAG = 2048
        }

        /// <summary>
        /// Base information data.
        /// Base structure to all data objects exchanged over the Client Channels and the CAN Driver
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_recordheader_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private UInt16 m_Size;
            /// <summary>
            /// Type of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private DataRecordType m_Type;
            #region "Constructors"
            public can_recordheader_t(DataRecordType type)
            {
                this.m_Size = (UInt16)Marshal.SizeOf(typeof(can_recordheader_t));
                this.m_Type = type;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize               = can_recordheader_t.Size;
                byte[] data             = new byte[iSize];
                IntPtr Buffer           = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, Buffer, true);
                Marshal.Copy(Buffer, data, 0, iSize);
                Marshal.FreeHGlobal(Buffer);

                return data;
            }
            public static can_recordheader_t Parse(byte[] rawData)
            {
                int iSize = can_recordheader_t.Size;
                can_recordheader_t objResult = new can_recordheader_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_recordheader_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_recordheader_t? result)
            {
                try
                {
                    result = can_recordheader_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_Size; } set { this.m_Size = value; } }
            public DataRecordType RecordType
            { get { return this.m_Type; } set { this.m_Type = value; } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_recordheader_t)); } }
            #endregion
        }

        /// <summary>
        /// Base information data.
        /// Base structure to all data objects exchanged over the Client Channels and the CAN Driver
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_basedata_t
        {
            /// <summary>
            /// Record header
            /// </summary>
            private can_recordheader_t m_Header;
            /// <summary>
            /// Time stamp in nanoseconds
            /// </summary>
            /// <remarks>Reference time is 1.1.1970</remarks>
            [MarshalAs(UnmanagedType.U8)]
            private UInt64 m_Timestamp;
            /// <summary>
            /// Tag value
            /// </summary>
            /// <remarks>Used to distinguish events in multi-threaded environments</remarks>
            [MarshalAs(UnmanagedType.U8)]
            private UInt64 m_Tag;
            /// <summary>
            /// Client handle
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private Byte m_Client;
            /// <summary>
            /// Net handle
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private Byte m_Net;
            #region "Constructors"
            public can_basedata_t(DataRecordType type, byte clientHandle = 0, byte netHandle = 0, UInt64 tag = 0, UInt64 timestamp = 0)
            {
                this.m_Header = new can_recordheader_t(type);
                this.m_Timestamp = timestamp;
                this.m_Client = clientHandle;
                this.m_Net = netHandle;
                this.m_Tag = tag;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_basedata_t.Size;
                byte[] data = new byte[iSize];
                IntPtr Buffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, Buffer, true);
                Marshal.Copy(Buffer, data, 0, iSize);
                Marshal.FreeHGlobal(Buffer);

                return data;
            }
            public static can_basedata_t Parse(byte[] rawData)
            {
                int iSize = can_basedata_t.Size;
                can_basedata_t objResult = new can_basedata_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_basedata_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_basedata_t? result)
            {
                try
                {
                    result = can_basedata_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_Header.RecordSize; } set { this.m_Header.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_Header.RecordType; } set { this.m_Header.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_Timestamp; } set { this.m_Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_Tag; } set { this.m_Tag = value; } }
            public Byte Client
            { get { return this.m_Client; } set { this.m_Client = value; } }
            public Byte Net
            { get { return this.m_Net; } set { this.m_Net = value; } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_basedata_t)); } }
            #endregion
        }

        /// <summary>
        /// Common properties of a CAN message structures
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_basemsg_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basedata_t m_BaseData;

            /// <summary>
            /// Type of the CAN message (see MessageTypes)
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private MessageTypes m_MsgType;
            /// <summary>
            /// ID of the CAN message
            /// </summary>
            /// <remarks>
            /// ID for a Standard message (11-Bit) is between 0x0 and 0x7FF (TIniHandle.MAX_STANDARD_ID)
            /// ID for an Extended message (29-Bit) is between 0x0 and 0x1FFFFFFF (TIniHandle.MAX_EXTENDED_ID)
            /// </remarks>
            [MarshalAs(UnmanagedType.U4)]
            private UInt32 m_Id;
            /// <summary>
            /// Length of the CAN message
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private Byte m_Dlc;
            #region "Constructors"
            public can_basemsg_t( can_basedata_t baseInfo, uint id = 0, MessageTypes msgType = MessageTypes.Standard, byte dlc = 0)
            {
                this.m_BaseData = baseInfo;
                this.m_Id = id;
                this.m_MsgType = msgType;
                this.m_Dlc = dlc;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_basemsg_t.Size;
                byte[] data = new byte[iSize];
                IntPtr Buffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, Buffer, true);
                Marshal.Copy(Buffer, data, 0, iSize);
                Marshal.FreeHGlobal(Buffer);

                return data;
            }
            public static can_basemsg_t Parse(byte[] rawData)
            {
                int iSize = can_basemsg_t.Size;
                can_basemsg_t objResult = new can_basemsg_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_basemsg_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_basemsg_t? result)
            {
                try
                {
                    result = can_basemsg_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_BaseData.RecordSize; } set { this.m_BaseData.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseData.RecordType; } set { this.m_BaseData.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseData.Timestamp; } set { this.m_BaseData.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseData.Tag; } set { this.m_BaseData.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseData.Client; } set { this.m_BaseData.Client = value; } }
            public Byte Net
            { get { return this.m_BaseData.Net; } set { this.m_BaseData.Net = value; } }
            public MessageTypes MsgType
            { get { return this.m_MsgType; } set { this.m_MsgType = value; } }
            public UInt32 Id
            { get { return this.m_Id; } set { this.m_Id = value; } }
            public Byte Dlc
            { get { return this.m_Dlc; } set { this.m_Dlc = value; } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_basemsg_t)); } }
            #endregion
        }

        /// <summary>
        /// CAN 2.0A/B Message
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_msg_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basemsg_t m_BaseMsg;

            /// <summary>
            /// Data of the CAN message
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            private byte[] m_Data;
            #region "Constructors"
            internal can_msg_t( can_basemsg_t baseMsg, byte[] data = null)
            {
                this.m_BaseMsg = baseMsg;
                this.m_BaseMsg.RecordSize = can_msg_t.Size;

                this.m_Data = new byte[PcanApi.MaxDataCount];
                if (data != null)
                    Array.Copy(data, this.m_Data, (data.Length > PcanApi.MaxDataCount) ? PcanApi.MaxDataCount : data.Length);
            }
            /// <summary>
            /// Constructor with conversion from a DataFrame instance
            /// </summary>
            /// <param name="msg">DataFrame instance to be converted to a stand-alone structure</param>
            internal can_msg_t( DataFrame msg )
            {
                this.m_BaseMsg = new can_basemsg_t( new can_basedata_t(DataRecordType.RECORDTYPE_msg, msg.ClientHandle, msg.NetHandle, msg.Tag, msg.Timestamp), msg.ID, msg.MessageType, (byte)msg.DLC );
                this.m_BaseMsg.RecordSize = can_msg_t.Size;
                this.m_Data = (byte[])msg.Data;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_msg_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_msg_t Parse(byte[] rawData)
            {
                int iSize = can_msg_t.Size;
                can_msg_t objResult = new can_msg_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_msg_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_msg_t? result)
            {
                try
                {
                    result = can_msg_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_BaseMsg.RecordSize; } set { this.m_BaseMsg.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseMsg.RecordType; } set { this.m_BaseMsg.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseMsg.Timestamp; } set { this.m_BaseMsg.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseMsg.Tag; } set { this.m_BaseMsg.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseMsg.Client; } set { this.m_BaseMsg.Client = value; } }
            public Byte Net
            { get { return this.m_BaseMsg.Net; } set { this.m_BaseMsg.Net = value; } }
            public MessageTypes MsgType
            { get { return this.m_BaseMsg.MsgType; } set { this.m_BaseMsg.MsgType = value; } }
            public UInt32 Id
            { get { return this.m_BaseMsg.Id; } set { this.m_BaseMsg.Id = value; } }
            public Byte Dlc
            { get { return this.m_BaseMsg.Dlc; } set { this.m_BaseMsg.Dlc = value; } }
            public byte[] Data
            {
                get
                {
                    return (byte[])this.m_Data.Clone();
                }
                set
                {
                    Array.Copy(value, this.m_Data, (value.Length > PcanApi.MaxDataCount) ? PcanApi.MaxDataCount : value.Length);
                }
            }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_msg_t)); } }
            #endregion
        }

        /// <summary>
        /// CAN 2.0A/B Message
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_msg_rtr_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basemsg_t m_BaseMsg;

            #region "Constructors"
            /// <summary>
            /// Pure constructor using inner structure
            /// </summary>
            /// <param name="baseMsg">Inner structure to be used</param>
            internal can_msg_rtr_t(can_basemsg_t baseMsg)
            {
                this.m_BaseMsg = baseMsg;
                this.m_BaseMsg.RecordSize = can_msg_rtr_t.Size;
            }
            /// <summary>
            /// Constructor with conversion from a RemoteTransmissionRequest instance
            /// </summary>
            /// <param name="msg">RemoteTransmissionRequest instance to be converted to a stand-alone structure</param>
            internal can_msg_rtr_t( RemoteTransmissionRequest msg )
            {
                this.m_BaseMsg = new can_basemsg_t( new can_basedata_t(DataRecordType.RECORDTYPE_msg_rtr, msg.ClientHandle, msg.NetHandle, msg.Tag, msg.Timestamp), msg.ID, msg.MessageType, (byte)msg.DLC );
                this.m_BaseMsg.RecordSize = can_msg_rtr_t.Size;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_msg_rtr_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_msg_rtr_t Parse(byte[] rawData)
            {
                int iSize = can_msg_rtr_t.Size;
                can_msg_rtr_t objResult = new can_msg_rtr_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_msg_rtr_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_msg_rtr_t? result)
            {
                try
                {
                    result = can_msg_rtr_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors"
            public UInt16 RecordSize
            { get { return this.m_BaseMsg.RecordSize; } set { this.m_BaseMsg.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseMsg.RecordType; } set { this.m_BaseMsg.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseMsg.Timestamp; } set { this.m_BaseMsg.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseMsg.Tag; } set { this.m_BaseMsg.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseMsg.Client; } set { this.m_BaseMsg.Client = value; } }
            public Byte Net
            { get { return this.m_BaseMsg.Net; } set { this.m_BaseMsg.Net = value; } }
            public MessageTypes MsgType
            { get { return this.m_BaseMsg.MsgType; } set { this.m_BaseMsg.MsgType = value; } }
            public UInt32 Id
            { get { return this.m_BaseMsg.Id; } set { this.m_BaseMsg.Id = value; } }
            public Byte Dlc
            { get { return this.m_BaseMsg.Dlc; } set { this.m_BaseMsg.Dlc = value; } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_msg_rtr_t)); } }
            #endregion
        }

        /// <summary>
        /// CAN FD Message
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_msg_fd_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basemsg_t m_BaseMsg;

            /// <summary>
            /// Data of the CAN message
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] m_Data;
            #region "Constructors"
            /// <summary>
            /// Pure constructor using inner structure
            /// </summary>
            /// <param name="baseMsg">Inner structure to be used</param>
            /// <param name="data">Data of the CAN message</param>
            internal can_msg_fd_t(can_basemsg_t baseMsg, byte[] data = null)
            {
                this.m_BaseMsg = baseMsg;
                this.m_BaseMsg.RecordSize = can_msg_fd_t.Size;

                this.m_Data = new byte[PcanApi.MaxDataCountFD];
                if (data != null)
                    Array.Copy(data, this.m_Data, (data.Length > PcanApi.MaxDataCountFD) ? PcanApi.MaxDataCountFD : data.Length);
            }
            /// <summary>
            /// Constructor with a conversion from a DataFrameFD instance
            /// </summary>
            /// <param name="msg">DataFrameFD instance to be converted to a stand-alone structure</param>
            internal can_msg_fd_t( DataFrameFD msg )
            {
                this.m_BaseMsg = new can_basemsg_t( new can_basedata_t(DataRecordType.RECORDTYPE_msg_fd, msg.ClientHandle, msg.NetHandle, msg.Tag, msg.Timestamp), msg.ID, msg.MessageType, (byte)msg.DLC );
                this.m_BaseMsg.RecordSize = can_msg_fd_t.Size;
                this.m_Data = (byte[])msg.Data;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_msg_fd_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_msg_fd_t Parse(byte[] rawData)
            {
                int iSize = can_msg_fd_t.Size;
                can_msg_fd_t objResult = new can_msg_fd_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_msg_fd_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_msg_fd_t? result)
            {
                try
                {
                    result = can_msg_fd_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_BaseMsg.RecordSize; } set { this.m_BaseMsg.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseMsg.RecordType; } set { this.m_BaseMsg.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseMsg.Timestamp; } set { this.m_BaseMsg.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseMsg.Tag; } set { this.m_BaseMsg.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseMsg.Client; } set { this.m_BaseMsg.Client = value; } }
            public Byte Net
            { get { return this.m_BaseMsg.Net; } set { this.m_BaseMsg.Net = value; } }
            public MessageTypes MsgType
            { get { return this.m_BaseMsg.MsgType; } set { this.m_BaseMsg.MsgType = value; } }
            public UInt32 Id
            { get { return this.m_BaseMsg.Id; } set { this.m_BaseMsg.Id = value; } }
            public Byte Dlc
            { get { return this.m_BaseMsg.Dlc; } set { this.m_BaseMsg.Dlc = value; } }
            public byte[] Data
            {
                get
                {
                    return (byte[])this.m_Data.Clone();
                }
                set
                {
                    Array.Copy(value, this.m_Data, (value.Length > PcanApi.MaxDataCountFD) ? PcanApi.MaxDataCountFD : value.Length);
                }
            }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_msg_fd_t)); } }
            #endregion
        }


        /// <summary>
        /// Pause between two frames on the CAN-Bus, aka inter frame space
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_interframespace_pause_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basedata_t m_BaseData;
            /// <summary>
            /// Delay time in ns
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private UInt32 m_Delay;
            #region "Constructors"
            /// <summary>
            /// Pure constructor using inner structure
            /// </summary>
            /// <param name="baseInfo">Inner structure to be used</param>
            /// <param name="delay">Delay time in ns</param>
            internal can_interframespace_pause_t( can_basedata_t baseInfo, uint delay = 0)
            {
                this.m_BaseData = baseInfo;
                this.m_BaseData.RecordSize = can_hwstatus_t.Size;
                this.m_Delay = delay;
            }
            /// <summary>
            /// Constructor with a conversion from an InterframeSpacePause instance
            /// </summary>
            /// <param name="delay">InterframeSpacePause instance to be converted to a stand-alone structure</param>
            internal can_interframespace_pause_t( InterframeSpacePause delay )
            {
                this.m_BaseData = new can_basedata_t( DataRecordType.CAN_RECORDTYPE_interframespace_pause, delay.ClientHandle, delay.NetHandle, delay.Tag, delay.Timestamp );
                this.m_BaseData.RecordSize = can_interframespace_pause_t.Size;
                this.m_Delay = delay.Delay;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_interframespace_pause_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_interframespace_pause_t Parse(byte[] rawData)
            {
                int iSize = can_interframespace_pause_t.Size;
                can_interframespace_pause_t objResult = new can_interframespace_pause_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_interframespace_pause_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_interframespace_pause_t? result)
            {
                try
                {
                    result = can_interframespace_pause_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_BaseData.RecordSize; } set { this.m_BaseData.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseData.RecordType; } set { this.m_BaseData.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseData.Timestamp; } set { this.m_BaseData.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseData.Tag; } set { this.m_BaseData.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseData.Client; } set { this.m_BaseData.Client = value; } }
            public Byte Net
            { get { return this.m_BaseData.Net; } set { this.m_BaseData.Net = value; } }
            public UInt32 Delay
            { get { return this.m_Delay; } set { this.m_Delay = value; } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_hwstatus_t)); } }
            #endregion
        }


        /// <summary>
        /// Hardware Status
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_hwstatus_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basedata_t m_BaseData;
            /// <summary>
            /// Detailed hardware status
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private StatusErrors m_Status;
            #region "Constructors"
            /// <summary>
            /// Pure constructor using inner structure
            /// </summary>
            /// <param name="baseInfo">Inner structure to be used</param>
            /// <param name="status">Hardware status</param>
            internal can_hwstatus_t( can_basedata_t baseInfo, StatusErrors status = StatusErrors.Unknown )
            {
                this.m_BaseData = baseInfo;
                this.m_BaseData.RecordSize = can_hwstatus_t.Size;
                this.m_Status = status;
            }
            /// <summary>
            /// Constructor with a conversion from a HardwareStatus instance
            /// </summary>
            /// <param name="sts">HardwareStatus instance to be converted to a stand-alone structure</param>
            internal can_hwstatus_t( HardwareStatus sts )
            {
                this.m_BaseData = new can_basedata_t( DataRecordType.RECORDTYPE_hwstatus, sts.ClientHandle, sts.NetHandle, sts.Tag, sts.Timestamp );
                this.m_BaseData.RecordSize = can_hwstatus_t.Size;
                this.m_Status = sts.Status;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_hwstatus_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_hwstatus_t Parse(byte[] rawData)
            {
                int iSize = can_hwstatus_t.Size;
                can_hwstatus_t objResult = new can_hwstatus_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_hwstatus_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_hwstatus_t? result)
            {
                try
                {
                    result = can_hwstatus_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_BaseData.RecordSize; } set { this.m_BaseData.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseData.RecordType; } set { this.m_BaseData.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseData.Timestamp; } set { this.m_BaseData.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseData.Tag; } set { this.m_BaseData.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseData.Client; } set { this.m_BaseData.Client = value; } }
            public Byte Net
            { get { return this.m_BaseData.Net; } set { this.m_BaseData.Net = value; } }
            public StatusErrors Status
            { get { return this.m_Status; } set { this.m_Status = value; } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_hwstatus_t)); } }
            #endregion
        }

        /// <summary>
        /// CAN error frame
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_errorframe_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basedata_t m_BaseData;

            /// <summary>
            /// error flag identifier
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private ErrorType m_ErrorType;

            /// <summary>
            /// Direction of the error frame
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private ErrorDirection m_Direction;

            /// <summary>
            /// Error code capture
            /// \see PCAN_ECC_FIELD_VALUES
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private byte m_Ecc;

            /// <summary>
            /// Error counters
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private byte m_RxErrCount;
            [MarshalAs(UnmanagedType.U1)]
            private byte m_TxErrCount;

            /// <summary>
            /// Error source
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private ErrorSource m_ErrorSource;
            #region "Constructors"
            /// <summary>
            /// Pure constructor using inner structure
            /// </summary>
            /// <param name="baseInfo">Inner structure to be used</param>
            /// <param name="error">Error (See PCAN_ERROR_FLAGS)</param>
            /// <param name="direction">Direction of the error frame</param>
            /// <param name="ecc">Error code capture info (See PCAN_ECC_FIELD_VALUES)</param>
            /// <param name="rxErrors">Rx error counter</param>
            /// <param name="txErrors">Tx error counter</param>
            /// <param name="source">Error source, (CAN bus or device internal like memory)</param>
            internal can_errorframe_t( can_basedata_t baseInfo, ErrorType error = ErrorType.Undefined, ErrorDirection direction = ErrorDirection.Xmt, byte ecc = 0, byte rxErrors = 0, byte txErrors = 0, ErrorSource source = ErrorSource.CAN)
            {
                this.m_BaseData = baseInfo;
                this.m_BaseData.RecordSize = can_errorframe_t.Size;
                this.m_ErrorType = error;
                this.m_Direction = direction;
                this.m_Ecc = ecc;
                this.m_RxErrCount = rxErrors;
                this.m_TxErrCount = txErrors;
                this.m_ErrorSource = source;
            }
            /// <summary>
            /// Constructor with conversion from an ErrorFrame instance
            /// </summary>
            /// <param name="error">ErrorFrame instance to be converted to a stand-alone structure</param>
            internal can_errorframe_t( ErrorFrame error)
            {
                this.m_BaseData = new can_basedata_t( DataRecordType.RECORDTYPE_errorframe, error.ClientHandle, error.NetHandle, error.Tag, error.Timestamp);
                this.m_BaseData.RecordSize = can_errorframe_t.Size;
                this.m_ErrorType = error.ErrorType;
                this.m_Direction = error.Direction;
                this.m_Ecc = error.ErrorCodeCapture;
                this.m_RxErrCount = error.ReceiveErrorCounter;
                this.m_TxErrCount = error.TransmitErrorCounter;
                this.m_ErrorSource = error.Source;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_errorframe_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_errorframe_t Parse(byte[] rawData)
            {
                int iSize = can_errorframe_t.Size;
                can_errorframe_t objResult = new can_errorframe_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_errorframe_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_errorframe_t? result)
            {
                try
                {
                    result = can_errorframe_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_BaseData.RecordSize; } set { this.m_BaseData.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseData.RecordType; } set { this.m_BaseData.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseData.Timestamp; } set { this.m_BaseData.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseData.Tag; } set { this.m_BaseData.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseData.Client; } set { this.m_BaseData.Client = value; } }
            public Byte Net
            { get { return this.m_BaseData.Net; } set { this.m_BaseData.Net = value; } }
            public ErrorType ErrorType
            { get { return this.m_ErrorType; } set { this.m_ErrorType = value; } }
            public ErrorDirection Direction
            { get { return this.m_Direction; } set { this.m_Direction = value; } }
            public Byte Ecc
            { get { return this.m_Ecc; } set { this.m_Ecc = value; } }
            public Byte RxErrCount
            { get { return this.m_RxErrCount; } set { this.m_RxErrCount = value; } }
            public Byte TxErrCount
            { get { return this.m_TxErrCount; } set { this.m_TxErrCount = value; } }
            public ErrorSource ErrorSource
            { get { return this.m_ErrorSource; } set { this.m_ErrorSource = value; } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_errorframe_t)); } }
            #endregion
        }

        /// <summary>
        /// Change of incoming/outgoing error counter values without associated CAN frames.
        /// Typically triggered by error suppression feature of CAN FD.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_errorcounter_decrement_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basedata_t m_BaseData;

            /// <summary>
            /// new rx error counter
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private byte m_RxErrCount;
            [MarshalAs(UnmanagedType.U1)]
            private byte m_TxErrCount;
            #region "Constructors"
            /// <summary>
            /// Pure constructor using inner structure
            /// </summary>
            /// <param name="baseInfo">Inner structure to be used</param>
            /// <param name="rxErrors">Rx error counter</param>
            /// <param name="txErrors">Tx error counter</param>
            internal can_errorcounter_decrement_t(can_basedata_t baseInfo, byte rxErrors = 0, byte txErrors = 0)
            {
                this.m_BaseData = baseInfo;
                this.m_BaseData.RecordSize = can_errorcounter_decrement_t.Size;
                this.m_RxErrCount = rxErrors;
                this.m_TxErrCount = txErrors;
            }
            /// <summary>
            /// Constructor with conversion from an ErrorCounterDecrement instance
            /// </summary>
            /// <param name="error">ErrorCounterDecrement instance to be converted to a stand-alone structure</param>
            internal can_errorcounter_decrement_t(ErrorCounterDecrement error)
            {
                this.m_BaseData = new can_basedata_t(DataRecordType.RECORDTYPE_errorcounter_decrement, error.ClientHandle, error.NetHandle, error.Tag, error.Timestamp);
                this.m_BaseData.RecordSize = can_errorcounter_decrement_t.Size;
                this.m_RxErrCount = error.ReceiveErrorCounter;
                this.m_TxErrCount = error.TransmitErrorCounter;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_errorcounter_decrement_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_errorcounter_decrement_t Parse(byte[] rawData)
            {
                int iSize = can_errorcounter_decrement_t.Size;
                can_errorcounter_decrement_t objResult = new can_errorcounter_decrement_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_errorcounter_decrement_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_errorcounter_decrement_t? result)
            {
                try
                {
                    result = can_errorcounter_decrement_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_BaseData.RecordSize; } set { this.m_BaseData.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseData.RecordType; } set { this.m_BaseData.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseData.Timestamp; } set { this.m_BaseData.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseData.Tag; } set { this.m_BaseData.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseData.Client; } set { this.m_BaseData.Client = value; } }
            public Byte Net
            { get { return this.m_BaseData.Net; } set { this.m_BaseData.Net = value; } }
            public Byte RxErrCount
            { get { return this.m_RxErrCount; } set { this.m_RxErrCount = value; } }
            public Byte TxErrCount
            { get { return this.m_TxErrCount; } set { this.m_TxErrCount = value; } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_errorcounter_decrement_t)); } }
            #endregion
        }

        /// <summary>
        /// Bus-Load
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_busload_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basedata_t m_BaseData;
            /// <summary>
            /// Bus load
            /// </summary>
            private UInt16 m_BusLoad;
            #region "Constructors"
            /// <summary>
            /// Pure constructor using inner structure
            /// </summary>
            /// <param name="baseInfo">Inner structure to be used</param>
            /// <param name="busLoad">Bus load</param>
            internal can_busload_t(can_basedata_t baseInfo, ushort busLoad = 0)
            {
                this.m_BaseData = baseInfo;
                this.m_BaseData.RecordSize = can_busload_t.Size;
                this.m_BusLoad = busLoad;
            }
            /// <summary>
            /// Constructor with a conversion from a BusLoad instance
            /// </summary>
            /// <param name="load">BusLoad instance to be converted to a stand-alone structure</param>
            internal can_busload_t(BusLoad load)
            {
                this.m_BaseData = new can_basedata_t(DataRecordType.RECORDTYPE_busload, load.ClientHandle, load.NetHandle, load.Tag, load.Timestamp);
                this.m_BaseData.RecordSize = can_busload_t.Size;
                this.m_BusLoad = load.Busload;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_busload_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_busload_t Parse(byte[] rawData)
            {
                int iSize = can_busload_t.Size;
                can_busload_t objResult = new can_busload_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_busload_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_busload_t? result)
            {
                try
                {
                    result = can_busload_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_BaseData.RecordSize; } set { this.m_BaseData.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseData.RecordType; } set { this.m_BaseData.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseData.Timestamp; } set { this.m_BaseData.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseData.Tag; } set { this.m_BaseData.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseData.Client; } set { this.m_BaseData.Client = value; } }
            public Byte Net
            { get { return this.m_BaseData.Net; } set { this.m_BaseData.Net = value; } }
            public UInt16 BusLoad
            { get { return this.m_BusLoad; } set { this.m_BusLoad = value; } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_busload_t)); } }
            #endregion
        }

        /// <summary>
        /// PnP event has occurred (hot-plug/drop)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_event_pnp_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basedata_t m_BaseData;
            /// <summary>
            /// Hardware Handle
            /// </summary>
            private byte m_Hw;
            /// <summary>
            /// Event is: 1 = Device connected, 0 = Device disconnected
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private PlugType m_PlugType;
            /// <summary>
            /// Hardware Net Handle
            /// </summary>
            private byte m_HwNet;
            /// <summary>
            /// Information depending on event (ex.: Config string)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 257)]
            private char[] m_Info;
            #region "Constructors"
            /// <summary>
            /// Pure constructor using inner structure
            /// </summary>
            /// <param name="baseInfo">Inner structure to be used</param>
            /// <param name="hardwareHandle">Hardware handle</param>
            /// <param name="plugType">Event type</param>
            /// <param name="HardwareNetHandle">Network handle where the the hardware is connected</param>
            /// <param name="info">Event info</param>
            internal can_event_pnp_t( can_basedata_t baseInfo, byte hardwareHandle = 0, PlugType plugType = PlugType.PlugIn, byte HardwareNetHandle = 0, string info = "" )
            {
                this.m_BaseData = baseInfo;
                this.m_BaseData.RecordSize = can_event_pnp_t.Size;
                this.m_Hw = hardwareHandle;
                this.m_PlugType = plugType;
                this.m_HwNet = HardwareNetHandle;
                this.m_Info = info.ToArray();
            }
            /// <summary>
            /// Constructor with conversion from an EventPnP instance
            /// </summary>
            /// <param name="pnp">PnP instance to be converted to a stand-alone structure</param>
            internal can_event_pnp_t( EventPnP pnp)
            {
                this.m_BaseData = new can_basedata_t( DataRecordType.RECORDTYPE_event_pnp, pnp.ClientHandle, pnp.NetHandle, pnp.Tag, pnp.Timestamp );
                this.m_BaseData.RecordSize = can_event_pnp_t.Size;
                this.m_Hw = pnp.HardwareHandle;
                this.m_HwNet = pnp.HardwareNetHandle;
                this.m_Info = pnp.Info.ToCharArray();
                this.m_PlugType = pnp.Direction;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_event_pnp_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_event_pnp_t Parse(byte[] rawData)
            {
                int iSize = can_event_pnp_t.Size;
                can_event_pnp_t objResult = new can_event_pnp_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_event_pnp_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_event_pnp_t? result)
            {
                try
                {
                    result = can_event_pnp_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_BaseData.RecordSize; } set { this.m_BaseData.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseData.RecordType; } set { this.m_BaseData.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseData.Timestamp; } set { this.m_BaseData.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseData.Tag; } set { this.m_BaseData.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseData.Client; } set { this.m_BaseData.Client = value; } }
            public Byte Net
            { get { return this.m_BaseData.Net; } set { this.m_BaseData.Net = value; } }
            public Byte HardwareHandle
            { get { return this.m_Hw; } set { this.m_Hw = value; } }
            public PlugType PlugEventType
            { get { return this.m_PlugType; } set { this.m_PlugType = value; } }
            public Byte HardwareNetHandle
            { get { return this.m_HwNet; } set { this.m_HwNet = value; } }
            public string Info
            { get { return new String( this.m_Info ); } set { this.m_Info = value.ToArray(); } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_event_pnp_t)); } }
            #endregion
        }

        /// <summary>
        /// Hardware or bus errors related to CAN FD messages
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_event_fd_error_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basedata_t m_BaseData;
            /// <summary>
            /// Hardware Handle
            /// </summary>
            private byte m_Hw;
            /// <summary>
            /// Hardware Net Handle
            /// </summary>
            private byte m_HwNet;
            /// <summary>
            /// Information depending on event (ex.: Config string)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 257)]
            private char[] m_Info;
            #region "Constructors"
            /// <summary>
            /// Pure constructor using inner structure
            /// </summary>
            /// <param name="baseInfo">Inner structure to be used</param>
            /// <param name="hardwareHandle">Hardware handle</param>
            /// <param name="HardwareNetHandle">Network handle where the the hardware is connected</param>
            /// <param name="info">Event info</param>
            internal can_event_fd_error_t( can_basedata_t baseInfo, byte hardwareHandle = 0, byte HardwareNetHandle = 0, string info = "" )
            {
                this.m_BaseData = baseInfo;
                this.m_BaseData.RecordSize = can_event_fd_error_t.Size;
                this.m_Hw = hardwareHandle;
                this.m_HwNet = HardwareNetHandle;
                this.m_Info = info.ToArray();
            }
            /// <summary>
            /// Constructor with conversion from an EventErrorFD instance
            /// </summary>
            /// <param name="error">EventErrorFD instance to be converted to a stand-alone structure</param>
            internal can_event_fd_error_t( EventErrorFD error )
            {
                this.m_BaseData = new can_basedata_t( DataRecordType.RECORDTYPE_event_fd_error, error.ClientHandle, error.NetHandle, error.Tag, error.Timestamp );
                this.m_BaseData.RecordSize = can_event_fd_error_t.Size;
                this.m_Hw = error.HardwareHandle;
                this.m_HwNet = error.HardwareNetHandle;
                this.m_Info = error.Info.ToCharArray();
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_event_fd_error_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_event_fd_error_t Parse(byte[] rawData)
            {
                int iSize = can_event_fd_error_t.Size;
                can_event_fd_error_t objResult = new can_event_fd_error_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_event_fd_error_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_event_fd_error_t? result)
            {
                try
                {
                    result = can_event_fd_error_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_BaseData.RecordSize; } set { this.m_BaseData.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseData.RecordType; } set { this.m_BaseData.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseData.Timestamp; } set { this.m_BaseData.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseData.Tag; } set { this.m_BaseData.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseData.Client; } set { this.m_BaseData.Client = value; } }
            public Byte Net
            { get { return this.m_BaseData.Net; } set { this.m_BaseData.Net = value; } }
            public Byte HardwareHandle
            { get { return this.m_Hw; } set { this.m_Hw = value; } }
            public Byte HardwareNetHandle
            { get { return this.m_HwNet; } set { this.m_HwNet = value; } }
            public string Info
            { get { return new String( this.m_Info ); } set { this.m_Info = value.ToArray(); } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_event_fd_error_t)); } }
            #endregion
        }

        /// <summary>
        /// A parameter has been changed
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_event_param_t
        {
            /// <summary>
            /// Base structure
            /// </summary>
            private can_basedata_t m_BaseData;
            /// <summary>
            /// Object class of the affected parameter
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private ObjectClass m_objClass;
            /// <summary>
            /// Object handle of the affected parameter
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private UInt32 m_objHandle;
            /// <summary>
            /// Parameter code
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private UInt32 m_Parameter;
            /// <summary>
            /// Additional information on the change caused
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 257)]
            private char[] m_Info;
            #region "Constructors"
            internal can_event_param_t(can_basedata_t baseInfo, Parameter parameter, ObjectClass objClass = ObjectClass.Driver, UInt32 objHandle = 0, string info = "")
            {
                this.m_BaseData = baseInfo;
                this.m_BaseData.RecordSize = can_event_param_t.Size;
                this.m_objClass = objClass;
                this.m_objHandle = objHandle;
                this.m_Parameter = (UInt16)parameter;
                this.m_Info = info.ToArray();
            }

            internal can_event_param_t(EventParameterChanged parameterChanged)
            {
                this.m_BaseData = new can_basedata_t( DataRecordType.RECORDTYPE_event_param, parameterChanged.ClientHandle, parameterChanged.NetHandle, parameterChanged.Tag, parameterChanged.Timestamp );
                this.m_BaseData.RecordSize = can_event_param_t.Size;
                this.m_objClass = parameterChanged.ObjectClass;
                this.m_objHandle = parameterChanged.ObjectHandle;
                this.m_Parameter = parameterChanged.ParameterCode;
                this.m_Info = parameterChanged.Info.ToArray();
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_event_param_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_event_param_t Parse(byte[] rawData)
            {
                int iSize = can_event_param_t.Size;
                can_event_param_t objResult = new can_event_param_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_event_param_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_event_param_t? result)
            {
                try
                {
                    result = can_event_param_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public UInt16 RecordSize
            { get { return this.m_BaseData.RecordSize; } set { this.m_BaseData.RecordSize = value; } }
            public DataRecordType RecordType
            { get { return this.m_BaseData.RecordType; } set { this.m_BaseData.RecordType = value; } }
            public UInt64 Timestamp
            { get { return this.m_BaseData.Timestamp; } set { this.m_BaseData.Timestamp = value; } }
            public UInt64 Tag
            { get { return this.m_BaseData.Tag; } set { this.m_BaseData.Tag = value; } }
            public Byte Client
            { get { return this.m_BaseData.Client; } set { this.m_BaseData.Client = value; } }
            public Byte Net
            { get { return this.m_BaseData.Net; } set { this.m_BaseData.Net = value; } }
            public ObjectClass ObjectClass
            { get { return this.m_objClass; } set { this.m_objClass = value; } }
            public UInt32 ObjectHandle
            { get { return this.m_objHandle; } set { this.m_objHandle = value; } }
            public Parameter ParameterCode
            { get { return (Parameter)this.m_Parameter; } set { this.m_Parameter = (UInt16)value; } }
            public string Info
            { get { return new String( this.m_Info ); } set { this.m_Info = value.ToArray(); } }
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_event_param_t)); } }
            #endregion
        }

        /// <summary>
        /// PcanApi items
        /// </summary>
        /// 
        #region struct definitions

        /// <summary>
        /// Represents available hardware inside the system.
        /// To be used with PCAN_DEVICE_USB and PCAN_DEVICE_PCI devices.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_available_hardware_t
        {
            [MarshalAs(UnmanagedType.U4)]
            public PcanDevice device;
            [MarshalAs(UnmanagedType.U1)]
            public byte hw;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33, ArraySubType = UnmanagedType.LPStr)]
            public byte[] name;
            [MarshalAs(UnmanagedType.U4)]
            public uint subType;
            [MarshalAs(UnmanagedType.U4)]
            public uint channel;
            [MarshalAs(UnmanagedType.U4)]
            public uint reserved;
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_available_hardware_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);
                
                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_available_hardware_t Parse(byte[] rawData)
            {
                int iSize = can_available_hardware_t.Size;
                can_available_hardware_t objResult = new can_available_hardware_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_available_hardware_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_available_hardware_t? result)
            {
                try
                {
                    result = can_available_hardware_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_available_hardware_t)); } }
            #endregion
        }

        /// <summary>
        /// Base structure for handling the data of parameters
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_base_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_base_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_base_t Parse(byte[] rawData)
            {
                int iSize = can_param_base_t.Size;
                can_param_base_t objResult = new can_param_base_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_base_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_base_t? result)
            {
                try
                {
                    result = can_param_base_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_base_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter for containing errors for write operations
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_error_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Parameter code
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter param;
            /// <summary>
            /// Error explanation
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public StatusErrors result;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="paramType">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_error_t( Parameter paramType = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, UInt32 objectHandle = 0)
            {
                this.size = can_param_error_t.Size;
                this.type = paramType;
                this.objclass = objectClass;
                this.objhandle = objectHandle;

                this.param = Parameter.PCAN_PARAM_NAME;
                this.result = StatusErrors.Ok;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_error_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_error_t Parse(byte[] rawData)
            {
                int iSize = can_param_error_t.Size;
                can_param_error_t objResult = new can_param_error_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_error_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_error_t? result)
            {
                try
                {
                    result = can_param_error_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_error_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing an unsigned 32 bits integer value
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_uint32_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Value related to the parameter
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 value;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_uint32_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_uint32_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.value = 0;
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="ui32Value">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_uint32_t( uint ui32Value, Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_uint32_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.value = ui32Value;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_uint32_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_uint32_t Parse(byte[] rawData)
            {
                int iSize = can_param_uint32_t.Size;
                can_param_uint32_t objResult = new can_param_uint32_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_uint32_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_uint32_t? result)
            {
                try
                {
                    result = can_param_uint32_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_uint32_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing a signed 32 bits integer value
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_int32_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Value related to the parameter
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 value;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_int32_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_int32_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.value = 0;
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="i32Value">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_int32_t( Int32 i32Value, Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_int32_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.value = i32Value;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_int32_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_int32_t Parse(byte[] rawData)
            {
                int iSize = can_param_int32_t.Size;
                can_param_int32_t objResult = new can_param_int32_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_int32_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_int32_t? result)
            {
                try
                {
                    result = can_param_int32_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_int32_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing an unsigned 64 bits integer value
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_uint64_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// 64 bits value related to the parameter
            /// </summary>
            [MarshalAs(UnmanagedType.U8)]
            public UInt64 value;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_uint64_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_uint64_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.value = 0;
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="ui64value">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_uint64_t( UInt64 ui64value, Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_uint64_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.value = ui64value;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_uint64_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_uint64_t Parse(byte[] rawData)
            {
                int iSize = can_param_uint64_t.Size;
                can_param_uint64_t objResult = new can_param_uint64_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_uint64_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_uint64_t? result)
            {
                try
                {
                    result = can_param_uint64_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_uint64_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing string (of maximal 256 characters)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_string255_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Value related to the parameter
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256, ArraySubType = UnmanagedType.LPStr)]
            public byte[] value;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_string255_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_string255_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.value = new byte[256];
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="strValue">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_string255_t( string strValue, Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_string255_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.value = new byte[256];

                Array.Copy(Array.ConvertAll<char, byte>(strValue.ToArray(), x => (byte)x), this.value, strValue.Length);
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_string255_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, false);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_string255_t Parse(byte[] rawData)
            {
                int iSize = can_param_string255_t.Size;
                can_param_string255_t objResult = new can_param_string255_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_string255_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_string255_t? result)
            {
                try
                {
                    result = can_param_string255_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_string255_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing version information
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_version_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Major version number
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 major;
            /// <summary>
            /// Minor version number
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 minor;
            /// <summary>
            /// Revision version number
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 revision;
            /// <summary>
            /// Build version number
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 build;
            /// <summary>
            /// Debug version number
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 debug;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_version_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_version_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.build = 0;
                this.debug = 0;
                this.major = 0;
                this.minor = 0;
                this.revision = 0;
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="versionValue">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_version_t( VersionData versionValue, Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_version_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.build = versionValue.Build;
                this.debug = versionValue.Debug;
                this.major = versionValue.Major;
                this.minor = versionValue.Minor;
                this.revision = versionValue.Revision;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_version_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_version_t Parse(byte[] rawData)
            {
                int iSize = can_param_version_t.Size;
                can_param_version_t objResult = new can_param_version_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_version_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_version_t? result)
            {
                try
                {
                    result = can_param_version_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_version_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing of type BTR0BTR1
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_bitrate_btr0btr1_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Value (BTR0BTR1 register value).
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 value;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_bitrate_btr0btr1_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_bitrate_btr0btr1_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.value = 0;
            }
            public can_param_bitrate_btr0btr1_t(uint bitrateValue, Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_bitrate_btr0btr1_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.value = bitrateValue;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_bitrate_btr0btr1_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_bitrate_btr0btr1_t Parse(byte[] rawData)
            {
                int iSize = can_param_bitrate_btr0btr1_t.Size;
                can_param_bitrate_btr0btr1_t objResult = new can_param_bitrate_btr0btr1_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_bitrate_btr0btr1_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_bitrate_btr0btr1_t? result)
            {
                try
                {
                    result = can_param_bitrate_btr0btr1_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_bitrate_btr0btr1_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing of type bitrate_nom_t
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_bitrate_nom_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Nominal (real) clock frequency [Hz].
            /// valid range of values: 8E6...200E6.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 f_core;
            /// <summary>
            /// baud rate prescaler, valid range of values: 1...1024.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 brp;
            /// <summary>
            /// TSeg1, valid range of values:1...256.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 tseg1;
            /// <summary>
            /// TSeg2, valid range of values:1...128.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 tseg2;
            /// <summary>
            /// Synchronization jump width: Number of time quantas allowed to compensate phase errors, valid range of values either.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 sjw;
            /// <summary>
            /// SAMple mode: number of probe points to determine one resulting bit value, valid values are: 1 or 3.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte sam;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_bitrate_nom_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_bitrate_nom_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.brp = 0;
                this.f_core = 0;
                this.sam = 0;
                this.sjw = 0;
                this.tseg1 = 0;
                this.tseg2 = 0;
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="bitrateValue">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            public can_param_bitrate_nom_t(BitrateNominal bitrateValue, Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_bitrate_nom_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.brp = bitrateValue.Prescaler;
                this.f_core = bitrateValue.ClockFrequency;
                this.sam = bitrateValue.SampleCount;
                this.sjw = bitrateValue.SyncJumpWidth;
                this.tseg1 = bitrateValue.Tseg1;
                this.tseg2 = bitrateValue.Tseg2;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_bitrate_nom_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_bitrate_nom_t Parse(byte[] rawData)
            {
                int iSize = can_param_bitrate_nom_t.Size;
                can_param_bitrate_nom_t objResult = new can_param_bitrate_nom_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_bitrate_nom_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_bitrate_nom_t? result)
            {
                try
                {
                    result = can_param_bitrate_nom_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_bitrate_nom_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing of type bitrate_fd_t
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_bitrate_fd_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Nominal (real) and Data clock frequency [Hz].
            /// valid range of values: 8E6...80E6.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 f_core;
            /// <summary>
            /// Nominal baud rate prescaler, valid range of values: 1...1024.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 nom_brp;
            /// <summary>
            /// Nominal TSeg1 value, valid range of values: 1...256.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 nom_tseg1;
            /// <summary>
            /// Nominal TSeg2 value, valid range of values: 1...128.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 nom_tseg2;
            /// <summary>
            /// Nominal SJW (Sync Jump Width), valid range of values: 1...128.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 nom_sjw;
            /// <summary>
            /// Nominal SAMple mode: number of probe points to determine one resulting bit value, valid values are: 1 or 3.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte nom_sam;
            /// <summary>
            /// Data fast baud rate prescaler, valid range of values: 1...1024.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 data_brp;
            /// <summary>
            /// Data fast TSeg1 value, valid range of values: 1...32.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 data_tseg1;
            /// <summary>
            /// Data fast TSeg2 value, valid range of values: 1...16.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 data_tseg2;
            /// <summary>
            /// Data fast SJW (Sync Jump Width), valid range of values: 1...16.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 data_sjw;
            /// <summary>
            /// Data Secondary Sample Point (SSP) position, valid range of values: 0...128 (0 means off).
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 data_ssp_offset;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_bitrate_fd_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_bitrate_fd_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.data_brp = 0;
                this.data_sjw = 0;
                this.data_ssp_offset = 0;
                this.data_tseg1 = 0;
                this.data_tseg2 = 0;
                this.f_core = 0;
                this.nom_brp = 0;
                this.nom_sam = 0;
                this.nom_sjw = 0;
                this.nom_tseg1 = 0;
                this.nom_tseg2 = 0;
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="bitrateValue">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_bitrate_fd_t( BitrateFD bitrateValue, Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_bitrate_fd_t.Size;
                this.type = Parameter.PCAN_PARAM_BITRATE_FD;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.data_brp = bitrateValue.DataPrescaler;
                this.data_sjw = bitrateValue.DataSyncJumpWidth;
                this.data_ssp_offset = bitrateValue.DataSspOffset;
                this.data_tseg1 = bitrateValue.DataTseg1;
                this.data_tseg2 = bitrateValue.DataTseg2;
                this.f_core = bitrateValue.ClockFrequency;
                this.nom_brp = bitrateValue.NominalPrescaler;
                this.nom_sam = bitrateValue.NominalSampleCount;
                this.nom_sjw = bitrateValue.NominalSyncJumpWidth;
                this.nom_tseg1 = bitrateValue.NominalTseg1;
                this.nom_tseg2 = bitrateValue.NominalTseg2;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_bitrate_fd_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_bitrate_fd_t Parse(byte[] rawData)
            {
                int iSize = can_param_bitrate_fd_t.Size;
                can_param_bitrate_fd_t objResult = new can_param_bitrate_fd_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_bitrate_fd_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_bitrate_fd_t? result)
            {
                try
                {
                    result = can_param_bitrate_fd_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_bitrate_fd_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing of type can_param_acceptance_filter_t
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_acceptance_filter_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Index of the filter to be queried or modified
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte index;
            /// <summary>
            /// Type of filter to be queried or modified
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte extended;
            /// <summary>
            /// Defines the acceptance code.
            /// </summary>
            /// <remarks>This value defines the resulting bit pattern that an ID of a CAN frame must have to be received: After masking the ID with the accmask parameter, only the bits which have value 0 in the mask must equal this value.
            /// When changing these CAN filter settings with CAN FD controllers, please note that parameters define unified filter settings both for nominal and fast bit rates.
            ///</remarks>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 code;
            /// <summary>
            /// Defines the acceptance mask filter.
            /// </summary>
            /// <remarks>This value defines which of the code value bits reach the comparator.
            /// When changing these CAN filter settings with CAN FD controllers, please note that parameters define unified filter settings both for nominal and fast bit rates.
            ///</remarks>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 mask;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_acceptance_filter_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_acceptance_filter_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.index = 0;
                this.mask = 0;
                this.code = 0;
                this.extended = 1;
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="filterValue">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_acceptance_filter_t( AcceptanceFilter filterValue, Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size               = can_param_acceptance_filter_t.Size;
                this.type               = Parameter.PCAN_PARAM_ACCEPTANCE_FILTER;
                this.objclass           = objectClass;
                this.objhandle          = objectHandle;
                
                this.index              = filterValue.Index;
                this.mask               = filterValue.Mask;
                this.code               = filterValue.Code;
                this.extended           = filterValue.Extended;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_acceptance_filter_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_acceptance_filter_t Parse(byte[] rawData)
            {
                int iSize = can_param_acceptance_filter_t.Size;
                can_param_acceptance_filter_t objResult = new can_param_acceptance_filter_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_acceptance_filter_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_acceptance_filter_t? result)
            {
                try
                {
                    result = can_param_acceptance_filter_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_acceptance_filter_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing of type buserrorgeneration_t
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_buserrorgeneration_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Error generation mode
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public ErrorGenerationMode mode;
            /// <summary>
            /// Error bit position (ignored in random frame errors mode)
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 bit_pos;
            /// <summary>
            /// CAN-ID for error generation (ignored in non-burst modes)
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 id;
            /// <summary>
            /// successful frame bits before start of next burst error (ignored in non-burst modes)
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 ok_counter;
            /// <summary>
            /// consecutive frames with error bit (ignored in non-burst modes)
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 error_counter;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_buserrorgeneration_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_buserrorgeneration_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.mode = ErrorGenerationMode.Off;
                this.bit_pos = 0;
                this.id = 0;
                this.ok_counter = 0;
                this.error_counter = 0;
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="errorValue">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_buserrorgeneration_t( BusErrorGeneration errorValue, Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size           = can_param_buserrorgeneration_t.Size;
                this.type           = param;
                this.objclass        = objectClass;
                this.objhandle       = objectHandle;

                this.mode           = errorValue.Mode;
                this.bit_pos        = errorValue.BitPosition;
                this.id             = errorValue.ID;
                this.ok_counter     = errorValue.OkCounter;
                this.error_counter  = errorValue.ErrorCounter;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_buserrorgeneration_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_buserrorgeneration_t Parse(byte[] rawData)
            {
                int iSize = can_param_buserrorgeneration_t.Size;
                can_param_buserrorgeneration_t objResult = new can_param_buserrorgeneration_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_buserrorgeneration_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_buserrorgeneration_t? result)
            {
                try
                {
                    result = can_param_buserrorgeneration_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_buserrorgeneration_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing of type traffic_t
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_traffic_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Counter of received message bits
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 rcvmsgcnt;
            /// <summary>
            /// Counter of received data bits
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 rcvbitcnt;
            /// <summary>
            /// Counter of transmitted message bits
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 xmtmsgcnt;
            /// <summary>
            /// Counter of transmitted data bits
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 xmtbitcnt;
            /// <summary>
            /// Counter of message bits
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 msgcnt;
            /// <summary>
            /// Counter of data bits
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 bitcnt;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_traffic_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_traffic_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.bitcnt = 0;
                this.msgcnt = 0;
                this.rcvbitcnt = 0;
                this.rcvmsgcnt = 0;
                this.xmtbitcnt = 0;
                this.xmtmsgcnt = 0;
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="trafficValue">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_traffic_t( BusTraffic trafficValue, Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size           = can_param_traffic_t.Size;
                this.type           = Parameter.PCAN_PARAM_TRAFFIC;
                this.objclass        = objectClass;
                this.objhandle      = objectHandle;
                
                this.bitcnt         = trafficValue.BitCnt;
                this.msgcnt         = trafficValue.MessageCount;
                this.rcvbitcnt      = trafficValue.RcvBitCount;
                this.rcvmsgcnt      = trafficValue.RcvMessageCount;
                this.xmtbitcnt      = trafficValue.XmtBitCount;
                this.xmtmsgcnt      = trafficValue.XmtMessageCount;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_traffic_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_traffic_t Parse(byte[] rawData)
            {
                int iSize = can_param_traffic_t.Size;
                can_param_traffic_t objResult = new can_param_traffic_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_traffic_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_traffic_t? result)
            {
                try
                {
                    result = can_param_traffic_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_traffic_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing of type irq_timing_t
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_irq_timing_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Limit for counter value
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 count_limit;
            /// <summary>
            /// Limit for time
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 time_limit;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_irq_timing_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_irq_timing_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.count_limit = 0;
                this.time_limit = 0;
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="irqTiming">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_irq_timing_t( IrqTiming irqTiming, Parameter param, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_irq_timing_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                
                this.count_limit = irqTiming.CountLimit;
                this.time_limit = irqTiming.TimeLimit;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_irq_timing_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_irq_timing_t Parse(byte[] rawData)
            {
                int iSize = can_param_irq_timing_t.Size;
                can_param_irq_timing_t objResult = new can_param_irq_timing_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_irq_timing_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_irq_timing_t? result)
            {
                try
                {
                    result = can_param_irq_timing_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_irq_timing_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing of type io_pins_t
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_io_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Index of the pin to be queried or modified
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 index;
            /// <summary>
            /// Value of the pin
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 value;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_io_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_io_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.index = 0;
                this.value = 0;
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="pinValue">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_io_t( IoPins pinValue, Parameter param, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_io_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                
                this.index = pinValue.Index;
                this.value = pinValue.Value;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_io_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_io_t Parse(byte[] rawData)
            {
                int iSize = can_param_io_t.Size;
                can_param_io_t objResult = new can_param_io_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_io_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_io_t? result)
            {
                try
                {
                    result = can_param_io_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_io_t)); } }
            #endregion
        }

        /// <summary>
        /// Parameter containing of type event_t
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct can_param_event_t
        {
            /// <summary>
            /// Size of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 size;
            /// <summary>
            /// Parameter code of this record object
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public Parameter type;
            /// <summary>
            /// Object class
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public ObjectClass objclass;
            /// <summary>
            /// Object class instance handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 objhandle;
            /// <summary>
            /// Native OS handle (Win32: HANDLE, Linux: int) or (UINT32)(-1) to disable event signaling
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 handle;
            /// <summary>
            /// Pulse mode for Linux kernel. Signal which is sent via sigqueue() (range is SIGRTMIN to SIGRTMAX) or -1 to use signal() on a file handle
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 pulse;
            #region "Constructors"
            /// <summary>
            /// Constructor containing the minimal required information
            /// </summary>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_event_t( Parameter param = Parameter.PARAM_NONE, ObjectClass objectClass = ObjectClass.Driver, uint objectHandle = 0)
            {
                this.size = can_param_event_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.handle = uint.MaxValue;
                this.pulse = uint.MaxValue; 
            }
            /// <summary>
            /// Constructor containing the full required information
            /// </summary>
            /// <param name="win32Event">Value associated with the parameter</param>
            /// <param name="param">Parameter code</param>
            /// <param name="objectClass">Object class</param>
            /// <param name="objectHandle">Object class instance handle</param>
            internal can_param_event_t( Win32Event win32Event, Parameter param, ObjectClass objectClass = ObjectClass.Client, uint objectHandle = 0)
            {
                this.size = can_param_event_t.Size;
                this.type = param;
                this.objclass = objectClass;
                this.objhandle = objectHandle;
                this.handle = (uint)win32Event.Handle;
                this.pulse = (uint)win32Event.Mode;
            }
            #endregion
            #region "Methods"
            public byte[] ToByteArray()
            {
                int iSize = can_param_event_t.Size;
                byte[] data = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(this, pBuffer, true);
                Marshal.Copy(pBuffer, data, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                return data;
            }
            public static can_param_event_t Parse(byte[] rawData)
            {
                int iSize = can_param_event_t.Size;
                can_param_event_t objResult = new can_param_event_t();
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.Copy(rawData, 0, pBuffer, iSize);
                objResult = (can_param_event_t)Marshal.PtrToStructure(pBuffer, objResult.GetType());
                Marshal.FreeHGlobal(pBuffer);

                return objResult;
            }
            public static bool TryParse(byte[] rawData, out can_param_event_t? result)
            {
                try
                {
                    result = can_param_event_t.Parse(rawData);
                    return true;
                }
                catch
                {
                    result = null;
                    return false;
                }
            }
            #endregion
            #region "Accessors & Mutators"
            public byte[] Bytes
            { get { return this.ToByteArray(); } }
            public static UInt16 Size
            { get { return (UInt16)Marshal.SizeOf(typeof(can_param_event_t)); } }
            #endregion
        }
        #endregion

        #endregion

        #endregion

        #region invokation
        private class NativeMethods
        {
            /// <summary>
            /// Registers a PCAN hardware or virtual PCAN network
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="net">Zero based ID for the net resource, or TPCANDevice.PCI to create a dynamic network</param>
            /// <param name="name">Name of the net</param>
            /// <param name="hw">For TPCANNetDevice.PCI dynamic networks is the handle of the basic CAN channel to be used, otherwise unused.</param>
            /// <param name="bitrate">Structure that containing bitrate values</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_RegisterNet", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern UInt32 PCAN_RegisterNet(
                    [In] PcanDevice device,
                    [In] byte net,
                    [In, MarshalAs(UnmanagedType.LPStr)] string name,
                    [In] byte hw,
                    [In] byte[] bitrate
                    );
            /// <summary>
            /// Releases a dynamically created PCAN network
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="net">Net ID</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_RemoveNet")]
            internal static extern UInt32 PCAN_RemoveNet(
                    [In] PcanDevice device,
                    [In] byte net
                    );
            /// <summary>
            /// Registers a client application with the PCAN message distribution
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="name">Pointer to a null-terminated string with a name</param>
            /// <param name="wnd">Windows Handle of the main window (optional, used for windows console applications)</param>
            /// <param name="client">Representing the Client registered</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_RegisterClient", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern UInt32 PCAN_RegisterClient(
                    [In] PcanDevice device,
                    [In, MarshalAs(UnmanagedType.LPStr)] string name,
                    [In] uint wnd,
                    [Out] out byte client
                    );
            /// <summary>
            /// Releases a PCAN message distribution client
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_RemoveClient")]
            internal static extern UInt32 PCAN_RemoveClient(
                    [In] PcanDevice device,
                    [In] byte client
                    );
            /// <summary>
            /// Connects a client to a network by ID or name
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
            /// <param name="netName">Zero based ID for the net resource</param>
            /// <param name="net">Representing the network connected to</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_ConnectToNet", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern UInt32 PCAN_ConnectToNet(
                    [In] PcanDevice device,
                    [In] byte client,
                    [In, MarshalAs(UnmanagedType.LPStr)] string netName,
                    [Out] out byte net
                    );
            /// <summary>
            /// Disconnects a client from a network
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
            /// <param name="net">Handle of the network to disconnect from.</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_DisconnectFromNet")]
            internal static extern UInt32 PCAN_DisconnectFromNet(
                    [In] PcanDevice device,
                    [In] byte client,
                    [In] byte net
                    );
            /// <summary>
            /// Call a driver method - involving low-level hardware access
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
            /// <param name="parameters">Optional parameter</param>
            /// <param name="net">Representing the network connected to.</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_ConnectToHardware")]
            internal static extern UInt32 PCAN_ConnectToHardware(
                    [In] PcanDevice device,
                    [In] byte client,
                    [In, MarshalAs(UnmanagedType.LPStr)] string parameters,
                    [In, Out] ref byte net
                    );
            /// <summary>
            /// Get high precision time stamp
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="time">Receives the time stamp.</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_GetSystemTime")]
            internal static extern UInt32 PCAN_GetSystemTime(
                    [In] PcanDevice device,
                    [Out] out UInt64 time
                    );
            /// <summary>
            /// Call a driver method - involving low-level hardware access
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="hw">Handle of the net.</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_GetHardwareStatus")]
            internal static extern UInt32 PCAN_GetHardwareStatus(
                    [In] PcanDevice device,
                    [In] byte hw
                    );
            /// <summary>
            /// Set/reset a list of IDs that will be or will not be accepted
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
            /// <param name="net">Handle of the network</param>
            /// <param name="IDFrom">Start ID of the list</param>
            /// <param name="IDTo">End of the list</param>
            /// <param name="extended">True = IDFrom-IDTo are valid, False do not accept the CAN-IDs specified in the list</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_RegisterMessages")]
            internal static extern UInt32 PCAN_RegisterMessages(
                    [In] PcanDevice device,
                    [In] byte client,
                    [In] byte net,
                    [In] UInt32 IDFrom,
                    [In] UInt32 IDTo,
                    [In, MarshalAs(UnmanagedType.U1)] MessageFilterKind extended
                    );
            /// <summary>
            /// Set/reset a hardware CAN filter.
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
            /// <param name="net">Handle of the net</param>
            /// <param name="filterIndex">Filter index to be configured</param>
            /// <param name="filterMode">Filter mode</param>
            /// <param name="extended">True = extended CAN-ID values are used by filter, False only standard CAN-ID values</param>
            /// <param name="accCode">Acceptance code bits</param>
            /// <param name="accMask">Acceptance mask bits</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_SetClientFilter")]
            internal static extern UInt32 PCAN_SetClientFilter(
                    [In] PcanDevice device,
                    [In] byte client,
                    [In] byte net,
                    [In] UInt32 filterIndex,
                    [In] UInt32 filterMode,
                    [In, MarshalAs(UnmanagedType.U1)] MessageFilterKind extended,
                    [In] UInt32 accCode,
                    [In] UInt32 accMask
                    );
            /// <summary>
            /// Reset CAN client-specific filters.
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_ResetClientFilter")]
            internal static extern UInt32 PCAN_ResetClientFilter(
                    [In] PcanDevice device,
                    [In] byte client
                    );
            /// <summary>
            /// read client-specific entries from CAN/LIN receive buffer
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
            /// <param name="buffer">Will be filled with received messages or events</param>
            /// <param name="bytesToRead">Size of the buffer</param>
            /// <param name="bytesRead">Number of bytes read into buffer</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_ReadEx")]
            internal static extern UInt32 PCAN_ReadEx(
                    [In] PcanDevice device,
                    [In] byte client,
                    [In, Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] byte[] buffer,
                    [In] UInt32 bytesToRead,
                    [In, Out] ref UInt32 bytesRead
                    );
            /// <summary>
            /// Write client-specific data to CAN/LIN
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="buffer">Buffer from which data is written</param>
            /// <param name="bytesToWrite">number of bytes to process</param>
            /// <param name="bytesWritten">number of bytes processed</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            /// <remarks>Depending on the buffer, either single- or multiple-records are processed. Use of the iByteOffset parameter is no longer supported.</remarks>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_WriteEx")]
            internal static extern UInt32 PCAN_WriteEx(
                    [In] PcanDevice device,
                    [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] buffer,
                    [In] UInt32 bytesToWrite,
                    [In, Out] ref UInt32 bytesWritten
                    );
            /// <summary>
            /// Reset the transmit and receive FIFO of a client on a CAN or LIN net.
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_ResetClient")]
            internal static extern UInt32 PCAN_ResetClient(
                    [In] PcanDevice device,
                    [In] byte client
                    );
            /// <summary>
            /// Reset transmit and receive FIFO of a hardware
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="hw">Handle of the net.</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_ResetHardware")]
            internal static extern UInt32 PCAN_ResetHardware(
                    [In] PcanDevice device,
                    [In] byte hw
                    );
            /// <summary>
            /// Get Parameter data
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="buffer">buffer to receive the data.</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_GetParam")]
            internal static extern UInt32 PCAN_GetParam(
                    [In] PcanDevice device,
                    [In, Out, MarshalAs(UnmanagedType.LPArray)] byte[] buffer
                    );
            /// <summary>
            /// Set a parameter
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="param">Pointer to a buffer which contains the parameter</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_SetParam")]
            internal static extern UInt32 PCAN_SetParam(
                    [In, MarshalAs(UnmanagedType.I4)] PcanDevice device,
                    [In] byte[] param
                    );
            /// <summary>
            /// Returns descriptor of the error passed
            /// </summary>
            /// <param name="error">Error code</param>
            /// <param name="textBuff">buffer for descriptor</param>
            /// <param name="buffSize">buffer size</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_GetErrText", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern UInt32 PCAN_GetErrText(
                    [In] UInt32 error,
                    [In, Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder textBuff,
                    [In] UInt32 buffSize
                    );
            /// <summary>
            /// Returns resolved diagnostic information for the device passed
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="textBuff">buffer for descriptor</param>
            /// <param name="buffSize">buffer size</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_GetDiagnosticText", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern UInt32 PCAN_GetDiagnosticText(
                    [In] PcanDevice device,
                    [In, Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder textBuff,
                    [In] UInt32 buffSize
                    );
            /// <summary>
            /// Convert bitrate parameter to BPS (for classic CAN devices)
            /// </summary>
            /// <param name="bitrate">bitrate</param>
            /// <param name="nominal_bps">Bitrate in bits/second</param>
            /// <param name="data_bps">Data bitrate in bits/second</param>
            /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_BitrateToBitsPerSecond")]
            internal static extern UInt32 PCAN_BitrateToBitsPerSecond(
                    [In] byte[] bitrate,
                    [In, Out, MarshalAs(UnmanagedType.U4)] ref UInt32 nominal_bps,
                    [In, Out, MarshalAs(UnmanagedType.U4)] ref UInt32 data_bps
                    );
            /// <summary>
            /// Return information about current available hardware (USB, PCI)
            /// </summary>
            /// <param name="deviceFilter">Can be one of the values of TPCANDevice</param>
            /// <param name="hardwareBuff">PCAN hardware list</param>
            /// <param name="maxHardware">max number of entries the list</param>
            /// <param name="hardwareCount">number of hardware in list</param>
            /// <returns></returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_GetAvailableHardware")]
            internal static extern UInt32 PCAN_GetAvailableHardware(
                    [In] PcanDevice deviceFilter,
                    [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] can_available_hardware_t[] hardwareBuff,
                    [In] UInt32 maxHardware,
                    [In, Out] ref UInt32 hardwareCount
                    );
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_GetAvailableHardware")]
            internal static extern UInt32 PCAN_GetAvailableHardware(
                    [In] PcanDevice deviceFilter,
                    [In] IntPtr hardwareBuff,
                    [In] UInt32 maxHardware,
                    [In, Out] ref UInt32 hardwareCount
                    );
            /// <summary>
            /// Read information from PCAN hardware/software
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="function">Info function</param>
            /// <param name="objectHandle">Object class handle</param>
            /// <param name="buffer">Data buffer</param>
            /// <param name="buffersize">Data buffer size</param>
            /// <param name="bytesReturned">Number of bytes returned</param>
            /// <returns></returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_InternRead")]
            internal static extern UInt32 PCAN_InternRead(
                    [In] PcanDevice device,
                    [In] UInt32 function,
                    [In] byte objectHandle,
                    [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] byte[] buffer,
                    [In] UInt32 buffersize,
                    [In, Out] ref UInt32 bytesReturned
                    );
            /// <summary>
            /// Write information to PCAN hardware/software
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="function">Info function</param>
            /// <param name="objectHandle">Object class handle</param>
            /// <param name="buffer">Data buffer</param>
            /// <param name="buffersize">Data buffer size</param>
            /// <returns></returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_InternWrite")]
            internal static extern UInt32 PCAN_InternWrite(
                    [In] PcanDevice device,
                    [In] UInt32 function,
                    [In] byte objectHandle,
                    [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] byte[] buffer,
                    [In] UInt32 buffersize
                    );
            /// <summary>
            /// Read/Set information from PCAN hardware/software
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="function">Info function</param>
            /// <param name="objectHandle">Object class handle</param>
            /// <param name="inbuffer">Input data buffer</param>
            /// <param name="inbuffersize">Input data buffer size</param>
            /// <param name="outbuffer">Output data buffer</param>
            /// <param name="outbuffersize">Output data buffer size</param>
            /// <param name="bytesreturned">Number of bytes returned</param>
            /// <returns></returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_InternIoctl")]
            internal static extern UInt32 PCAN_InternIoctl(
                    [In] PcanDevice device,
                    [In] UInt32 function,
                    [In] byte objectHandle,
                    [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] byte[] inbuffer,
                    [In] UInt32 inbuffersize,
                    [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)] byte[] outbuffer,
                    [In] UInt32 outbuffersize,
                    [In, Out] ref UInt32 bytesreturned
                    );
            /// <summary>
            /// Read information from PCAN hardware
            /// </summary>
            /// <param name="device">Device type</param>
            /// <param name="hardwareHandle">Hardware handle</param>
            /// <param name="parameter">parameter function</param>
            /// <param name="buffer">Value of the parameter</param>
            /// <param name="bufferSize">size of the parameter argument</param>
            /// <returns></returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_GetHwParam")]
            internal static extern UInt32 PCAN_GetHwParam(
                    [In] PcanDevice device,
                    [In] byte hardwareHandle,
                    [In] UInt32 parameter,
                    [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] byte[] buffer,
                    [In] UInt32 bufferSize
                    );
            /// <summary>
            /// Get the current name of the PCAN driver
            /// </summary>
            /// <param name="nameBuffer">Name of the driver</param>
            /// <param name="bufferSize">Buffer size</param>
            /// <returns></returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_GetDeviceName")]
            internal static extern UInt32 PCAN_GetDeviceName(
                    [In, Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder nameBuffer,
                    [In] UInt64 bufferSize
                    );
            /// <summary>
            /// Open the requested PCAN device/ driver
            /// </summary>
            /// <param name="device">Device</param>
            /// <returns></returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_OpenDevice")]
            internal static extern UInt32 PCAN_OpenDevice(
                    [In] PcanDevice device
                    );
            /// <summary>
            /// Close the requested device
            /// </summary>
            /// <param name="device">Device</param>
            /// <returns></returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_CloseDevice")]
            internal static extern UInt32 PCAN_CloseDevice(
                    [In] PcanDevice device
                    );
            /// <summary>
            /// Return the version information of the device
            /// </summary>
            /// <param name="device">device</param>
            /// <param name="textBuffer">Version of the driver</param>
            /// <param name="bufferLength">Buffer length</param>
            /// <returns></returns>
            [DllImport("PcanApi.dll", EntryPoint = "PCAN_VersionInfo")]
            internal static extern UInt32 PCAN_VersionInfo(
                    [In] PcanDevice device,
                    [In, Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder textBuffer,
                    [In] UInt16 bufferLength
                    );
        }
        #endregion

        private const int STD_QUEUE_SIZE = (UInt16.MaxValue/2);
        private static byte[] m_AnyBufferRead;
        private static Object m_Blocker = new Object();

        /// <summary>
        /// Hardware resource defines
        /// </summary>
        public const int MaxStandardID = 0x7FF; // Maximal value for a Standard ID
        public const int MaxExtendedID = 0x1FFFFFFF;    // Maximal value for an Extended ID
        public const int MaxHardwareHandle = 64;    // Maximal number of concurrent connected hardware resources
        public const int MaxNetHandle = 64;     // Maximal number of concurrent connected net resources
        public const int MaxClientHandle = 64;  // Maximal number of concurrent client resources
        public const int MinNetHandleFD = 33;   // Minimal index of a CAN-FD net resource
        public const int MaxPauseBetweenFrames = 1023;
        /// <summary>
        /// PCAN_PARAM_PASSWORD string values
        /// </summary>
        public const string PasswordOemCodeVirginValue = "OEM_CODE_VIRGIN";
        public const string PasswordVirginValue = "PW_VIRGIN";
        public const string PasswordFailValue = "PW_FAIL";
        public const string PasswordOkValue = "PW_OK";
        /// <summary>
        /// Formal description of the maximal length for names, strings, etc.
        /// </summary>
        public const int MaxHardwareNameLength = 33; // Maximum length of a HW name
        public const int MaxNetNameLength = 21;		// Maximum length of a Net name
        public const int MaxClientNameLength = 21;   // Maximum length of a client name
        public const int MaxStringLength = 256; // Formal maximum length of strings used in the API
        public const int MaxDataCount = 8; // Maximum length of the data array for a classic CAN message
        public const int MaxDataCountFD = 64; // Maximum length of the data array for a CAN FD message
        public const int MaxInformationLength = 256; // Maximum length of the Information strings

        #region "Constructors"
        static PcanApi()
        {
            m_AnyBufferRead = null;
        }
        #endregion
        #region "Private Methods"
        /// <summary>
        /// Get the length (in bytes) equivalent to the length of a CAN-FD message
        /// </summary>
        /// <param name="dlc">DLC value</param>
        /// <returns></returns>
        internal static Int32 GetLengthFromDLC(int dlc)
        {
            if (dlc <= 8)
                return dlc;

            switch (dlc)
            {
                case 0x9: return 12;
                case 0xA: return 16;
                case 0xB: return 20;
                case 0xC: return 24;
                case 0xD: return 32;
                case 0xE: return 48;
                case 0xF: return 64;
                default: return dlc;
            }
        }
        #endregion
        #region "Public Methods"
        /// <summary>
        /// Registers a PCAN hardware or virtual PCAN network
        /// </summary>
        /// <param name="device">Device identifier</param>
        /// <param name="net">Zero based ID for the net resource, or TPCANDevice.PCI to create a dynamic network</param>
        /// <param name="name">Name of the net</param>
        /// <param name="hardware">For TPCANNetDevice.PCI dynamic networks is the handle of the basic CAN channel to be used, otherwise unused.</param>
        /// <param name="bitrate">Structure that containing bitrate values</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors RegisterNet(PcanDevice device, byte net, string name, byte hardware, BitrateFD bitrate)
        {
            return (StatusErrors)NativeMethods.PCAN_RegisterNet(device, net, name, hardware, new can_param_bitrate_fd_t(bitrate, Parameter.PCAN_PARAM_BITRATE_FD, ObjectClass.Driver).Bytes);
        }
        /// <summary>
        /// Registers a PCAN hardware or virtual PCAN network
        /// </summary>
        /// <param name="device">Device identifier</param>
        /// <param name="net">Zero based ID for the net resource, or TPCANDevice.PCI to create a dynamic network</param>
        /// <param name="name">Name of the net</param>
        /// <param name="hardware">For TPCANNetDevice.PCI dynamic networks is the handle of the basic CAN channel to be used, otherwise unused.</param>
        /// <param name="bitrate">Enumeration of type BitrateNominal</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors RegisterNet(PcanDevice device, byte net, string name, byte hardware, BitrateNominal bitrate)
        {
            return (StatusErrors)NativeMethods.PCAN_RegisterNet(device, net, name, hardware, new can_param_bitrate_nom_t(bitrate, Parameter.PCAN_PARAM_BITRATE_NOM, ObjectClass.Driver).Bytes);
        }
        /// <summary>
        /// Registers a PCAN hardware or virtual PCAN network
        /// </summary>
        /// <param name="device">Device identifier</param>
        /// <param name="net">Zero based ID for the net resource, or TPCANDevice.PCI to create a dynamic network</param>
        /// <param name="name">Name of the net</param>
        /// <param name="hardware">For TPCANNetDevice.PCI dynamic networks is the handle of the basic CAN channel to be used, otherwise unused.</param>
        /// <param name="bitrate">Unsigned 32-bit value for classic CAN bitrates</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors RegisterNet(PcanDevice device, byte net, string name, byte hardware, UInt32 bitrate)
        {
            return (StatusErrors)NativeMethods.PCAN_RegisterNet(device, net, name, hardware, new can_param_bitrate_btr0btr1_t(bitrate, Parameter.PCAN_PARAM_BITRATE, ObjectClass.Driver).Bytes);
        }
        /// <summary>
        /// Releases a dynamically created PCAN network
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="net">Net ID</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors RemoveNet(PcanDevice device, byte net)
        {
            return (StatusErrors)NativeMethods.PCAN_RemoveNet(device, net);
        }

        /// <summary>
        /// Registers a client application with the PCAN message distribution
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="name">Pointer to a null-terminated string with a name</param>
        /// <param name="windowHandle">Windows Handle of the main window (optional, used for windows console applications)</param>
        /// <param name="client">Representing the Client registered</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors RegisterClient(PcanDevice device, string name, uint windowHandle, out byte client)
        {
            return (StatusErrors)NativeMethods.PCAN_RegisterClient(device, name, windowHandle, out client);
        }
        /// <summary>
        /// Releases a PCAN message distribution client
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors RemoveClient(PcanDevice device, byte client)
        {
            return (StatusErrors)NativeMethods.PCAN_RemoveClient(device, client);
        }
        /// <summary>
        /// Connects a client to a network by ID or name
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
        /// <param name="netName">Zero based ID for the net resource</param>
        /// <param name="net">Representing the network connected to</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors ConnectToNet(PcanDevice device, byte client, string netName, out byte net)
        {
            return (StatusErrors)NativeMethods.PCAN_ConnectToNet(device, client, netName, out net);
        }
        /// <summary>
        /// Disconnects a client from a network
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
        /// <param name="net">Handle of the network to disconnect from.</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors DisconnectFromNet(PcanDevice device, byte client, byte net)
        {
            return (StatusErrors)NativeMethods.PCAN_DisconnectFromNet(device, client, net);
        }
        /// <summary>
        /// Call a driver method - involving low-level hardware access
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
        /// <param name="parameters">Optional parameter</param>
        /// <param name="netHandle">Representing the network connected to.</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors ConnectToHardware(PcanDevice device, byte client, string parameters, ref byte netHandle)
        {
            return (StatusErrors)NativeMethods.PCAN_ConnectToHardware(device, client, parameters, ref netHandle);
        }
        /// <summary>
        /// Get high precision time stamp
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="time">buffer to receive the data.</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors GetSystemTime(PcanDevice device, out UInt64 time)
        {
            return (StatusErrors)NativeMethods.PCAN_GetSystemTime(device, out time);
        }
        /// <summary>
        /// Call a driver method - involving low-level hardware access
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="hardware">Handle of the net.</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors GetHardwareStatus(PcanDevice device, byte hardware)
        {
            return (StatusErrors)NativeMethods.PCAN_GetHardwareStatus(device, hardware);
        }
        /// <summary>
        /// Set/reset a list of IDs that will be or will not be accepted
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
        /// <param name="net">Handle of the network</param>
        /// <param name="fromID">Start ID of the list</param>
        /// <param name="toID">End of the list</param>
        /// <param name="extended">True = IDFrom-IDTo are valid, False do not accept the CAN-IDs specified in the list</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors RegisterMessages(PcanDevice device, byte client, byte net, UInt32 fromID, UInt32 toID, MessageFilterKind extended)
        {
            return (StatusErrors)NativeMethods.PCAN_RegisterMessages(device, client, net, fromID, toID, extended);
        }
        /// <summary>
        /// Set/reset a hardware CAN filter.
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
        /// <param name="net">Handle of the net</param>
        /// <param name="filterIndex">Filter index to be configured</param>
        /// <param name="filterMode">Filter mode</param>
        /// <param name="extended">True = extended CAN-ID values are used by filter, False only standard CAN-ID values</param>
        /// <param name="acceptanceCode">Acceptance code bits</param>
        /// <param name="acceptanceMask">Acceptance mask bits</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors SetClientFilter(PcanDevice device, byte client, byte net, UInt32 filterIndex, UInt32 filterMode, MessageFilterKind extended, UInt32 acceptanceCode, UInt32 acceptanceMask)
        {
            return (StatusErrors)NativeMethods.PCAN_SetClientFilter(device, client, net, filterIndex, filterMode, extended, acceptanceCode, acceptanceMask);
        }
        /// <summary>
        /// Reset CAN client-specific filters.
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors ResetClientFilter(PcanDevice device, byte client)
        {
            return (StatusErrors)NativeMethods.PCAN_ResetClientFilter(device, client);
        }
        /// <summary>
        /// read client-specific entries from CAN/LIN receive buffer
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
        /// <param name="buffer">Will be filled with received messages or events</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors ReadEx (
            PcanDevice device,
            byte client,
            out CommonObjectInfo[] buffer)
        {
            lock (m_Blocker)
            {
                if (m_AnyBufferRead == null)
                    m_AnyBufferRead = new byte[can_msg_t.Size * STD_QUEUE_SIZE];

                UInt32 read = 0;
                StatusErrors er = (StatusErrors)NativeMethods.PCAN_ReadEx(device, client, m_AnyBufferRead, (UInt32)m_AnyBufferRead.Length, ref read);
                Int64 len = (Int64)read;
                int pos = 0;
                List<CommonObjectInfo> lResult = new List<CommonObjectInfo>();

                while (len > pos)
                {
                    can_basedata_t baseData = can_basedata_t.Parse(m_AnyBufferRead.GetBytes(pos, can_basedata_t.Size));

                    switch (baseData.RecordType)
                    {
                        case DataRecordType.RECORDTYPE_msg:
                            lResult.Add( new DataFrame(can_msg_t.Parse(m_AnyBufferRead.GetBytes(pos, can_msg_t.Size))) );
                            pos += can_msg_t.Size;
                            break;
                        case DataRecordType.RECORDTYPE_msg_fd:
                            lResult.Add( new DataFrameFD(can_msg_fd_t.Parse(m_AnyBufferRead.GetBytes(pos, can_msg_fd_t.Size))) );
                            pos += can_msg_fd_t.Size;
                            break;
                        case DataRecordType.RECORDTYPE_msg_rtr:
                            lResult.Add( new RemoteTransmissionRequest(can_msg_rtr_t.Parse(m_AnyBufferRead.GetBytes(pos, can_msg_rtr_t.Size))) );
                            pos += can_msg_rtr_t.Size;
                            break;
                        case DataRecordType.RECORDTYPE_hwstatus:
                            lResult.Add( new HardwareStatus(can_hwstatus_t.Parse(m_AnyBufferRead.GetBytes(pos, can_hwstatus_t.Size))) );
                            pos += can_hwstatus_t.Size;
                            break;
                        case DataRecordType.RECORDTYPE_errorframe:
                            lResult.Add( new ErrorFrame(can_errorframe_t.Parse(m_AnyBufferRead.GetBytes(pos, can_errorframe_t.Size))) );
                            pos += can_errorframe_t.Size;
                            break;
                        case DataRecordType.RECORDTYPE_errorcounter_decrement:
                            lResult.Add(new ErrorCounterDecrement(can_errorcounter_decrement_t.Parse(m_AnyBufferRead.GetBytes(pos, can_errorcounter_decrement_t.Size))));
                            pos += can_errorcounter_decrement_t.Size;
                            break;
                        case DataRecordType.RECORDTYPE_busload:
                            lResult.Add( new BusLoad( can_busload_t.Parse(m_AnyBufferRead.GetBytes(pos, can_busload_t.Size))) );
                            pos += can_busload_t.Size;
                            break;
                        case DataRecordType.RECORDTYPE_event_pnp:
                            lResult.Add( new EventPnP( can_event_pnp_t.Parse(m_AnyBufferRead.GetBytes(pos, can_event_pnp_t.Size)) ) );
                            pos += can_event_pnp_t.Size;
                            break;
                        case DataRecordType.RECORDTYPE_event_fd_error:
                            lResult.Add( new EventErrorFD( can_event_fd_error_t.Parse(m_AnyBufferRead.GetBytes(pos, can_event_fd_error_t.Size)) ) );
                            pos += can_event_fd_error_t.Size;
                            break;
                        case DataRecordType.RECORDTYPE_event_param:
                            lResult.Add( new EventParameterChanged( can_event_param_t.Parse(m_AnyBufferRead.GetBytes(pos, can_event_param_t.Size)) ) );
                            pos += can_event_param_t.Size;
                            break;
                        default:
                            if (baseData.RecordSize == 0)
                                pos = (int)len;
                            else
                                pos += baseData.RecordSize;
                            break;
                    }
                }

                buffer = lResult.ToArray();
                return er;
            }
        }
        /// <summary>
        /// Write client-specific data to CAN/LIN
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="buffer">Buffer from which data is written</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        /// <remarks>Depending on the buffer, either single- or multiple-records are processed. Use of the iByteOffset parameter is no longer supported.</remarks>
        public static StatusErrors WriteEx (PcanDevice device, CommonObjectInfo buffer)
        {
            UInt32 written = 0;
            return PcanApi.Write(device, new CommonObjectInfo[] { buffer }, ref written );
        }
        /// <summary>
        /// Write client-specific data to CAN/LIN
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="buffer">Buffer from which data is written</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        /// <remarks>Depending on the buffer, either single- or multiple-records are processed. Use of the iByteOffset parameter is no longer supported.</remarks>
        public static StatusErrors WriteEx (PcanDevice device, CommonObjectInfo[] buffer)
        {
            UInt32 written = 0;
            return PcanApi.Write(device, buffer, ref written );
        }

        public static StatusErrors Write (
            PcanDevice device,
            CommonObjectInfo[] buffer,
            ref UInt32 bytesWritten)
        {
            List<Byte> recordBytes = new List<byte>();

            for (int iIndex = 0; iIndex < buffer.Length; iIndex++)
            {
                switch (buffer[iIndex].Type)
                {
                    case ObjectType.DataFrame:
                        recordBytes.AddRange(new can_msg_t(buffer[iIndex] as DataFrame).Bytes);
                        break;
                    case ObjectType.DataFrameFD:
                        recordBytes.AddRange(new can_msg_fd_t(buffer[iIndex] as DataFrameFD).Bytes);
                        break;
                    case ObjectType.RemoteTransmitRequest:
                        recordBytes.AddRange(new can_msg_rtr_t(buffer[iIndex] as RemoteTransmissionRequest).Bytes);
                        break;
                    case ObjectType.HardwareStatus:
                        recordBytes.AddRange(new can_hwstatus_t(buffer[iIndex] as HardwareStatus).Bytes);
                        break;
                    case ObjectType.ErrorFrame:
                        recordBytes.AddRange(new can_errorframe_t(buffer[iIndex] as ErrorFrame).Bytes);
                        break;
                    case ObjectType.ErrorCounterDecrement:
                        recordBytes.AddRange(new can_errorcounter_decrement_t(buffer[iIndex] as ErrorCounterDecrement).Bytes);
                        break;
                    case ObjectType.BusLoad:
                        recordBytes.AddRange(new can_busload_t(buffer[iIndex] as BusLoad).Bytes);
                        break;
                    case ObjectType.EventPnP:
                        recordBytes.AddRange(new can_event_pnp_t(buffer[iIndex] as EventPnP).Bytes);
                        break;
                    case ObjectType.EventErrorFD:
                        recordBytes.AddRange(new can_event_fd_error_t(buffer[iIndex] as EventErrorFD).Bytes);
                        break;
                    case ObjectType.EventParameterChanged:
                        recordBytes.AddRange(new can_event_param_t(buffer[iIndex] as EventParameterChanged).Bytes);
                        break;
                    case ObjectType.InterframeSpacePause:
                        recordBytes.AddRange(new can_interframespace_pause_t(buffer[iIndex] as InterframeSpacePause).Bytes);
                        break;
                }
            }
            return (StatusErrors)NativeMethods.PCAN_WriteEx(device, recordBytes.ToArray(),(UInt32)recordBytes.Count, ref bytesWritten);
        }
        /// <summary>
        /// Reset the transmit and receive FIFO of a client on a CAN or LIN net.
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="client">Handle to the client returned with PCAN_RegisterClient</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors ResetClient(PcanDevice device, byte client)
        {
            return (StatusErrors)NativeMethods.PCAN_ResetClient(device, client);
        }
        /// <summary>
        /// Reset transmit and receive FIFO of a hardware
        /// </summary>
        /// <param name="device">Device type</param>
        /// <param name="hardware">Handle of the net.</param>
        /// <returns>StatusErrors.Ok when succeeded, otherwise the resulting error code</returns>
        public static StatusErrors ResetHardware(PcanDevice device, byte hardware)
        {
            return (StatusErrors)NativeMethods.PCAN_ResetHardware(device, hardware);
        }
        
        public static StatusErrors GetParameter(
            PcanDevice device,
            byte objectHandle,
            ObjectClass objectClass,
            UInt32Parameter parameter,
            out UInt32 value)
        {
            byte[] buffer = null;
            can_param_uint32_t param = new can_param_uint32_t((Parameter)parameter, objectClass, objectHandle);


            buffer = param.ToByteArray();
            UInt32 result = NativeMethods.PCAN_GetParam(device, buffer);

            value = can_param_uint32_t.Parse(buffer).value;
            return (StatusErrors)(result);
        }
        public static StatusErrors GetParameter(
            PcanDevice device,
            byte objectHandle,
            ObjectClass objectClass,
            UInt64Parameter parameter,
            out UInt64 value)
        {
            byte[] buffer = null;
            can_param_uint64_t param = new can_param_uint64_t((Parameter)parameter, objectClass, objectHandle);


            buffer = param.ToByteArray();
            UInt32 result = NativeMethods.PCAN_GetParam(device, buffer);

            value = can_param_uint64_t.Parse(buffer).value;
            return (StatusErrors)(result);
        }
        public static StatusErrors GetParameter(
            PcanDevice device,
            byte objectHandle,
            ObjectClass objectClass,
            BoolArrayParameter parameter,
            out bool[] value)
        {
            StatusErrors objResult = StatusErrors.Unknown;
            byte[] buffer = null;
            List<bool> lResult = new List<bool>();

            var param = new can_param_string255_t((Parameter)parameter, objectClass, objectHandle);
            buffer = param.ToByteArray();
            objResult = (StatusErrors)(NativeMethods.PCAN_GetParam( device, buffer ));
            param = can_param_string255_t.Parse(buffer);

            switch (parameter)
            {
                case BoolArrayParameter.NetClients:
                    for (int iIndex = 0; iIndex <= PcanApi.MaxClientHandle; iIndex++)
                        lResult.Add(param.value[iIndex] != 0);
                    break;
                case BoolArrayParameter.ClientNets:
                    for (int iIndex = 0; iIndex <= PcanApi.MaxNetHandle; iIndex++)
                        lResult.Add(param.value[iIndex] != 0);
                    break;
                default:
                    for (int iIndex = 0; iIndex <= PcanApi.MaxStringLength; iIndex++)
                        lResult.Add(param.value[iIndex] != 0);
                    break;
            }
            value = lResult.ToArray();

            return objResult;
        }
        public static StatusErrors GetParameter(
            PcanDevice device,
            byte objectHandle,
            ObjectClass objectClass,
            StringParameter parameter,
            out string value)
        {
            value = string.Empty;
            StatusErrors objResult = StatusErrors.Unknown;

            can_param_string255_t param = new can_param_string255_t((Parameter)parameter, objectClass, objectHandle);
            byte[] buffer = param.ToByteArray();
            objResult = (StatusErrors)(NativeMethods.PCAN_GetParam(device, buffer));
            param = can_param_string255_t.Parse(buffer);

            switch (parameter)
            {
                case StringParameter.NetClients:
                    for (int iIndex = 0; iIndex <= PcanApi.MaxClientHandle; iIndex++)
                        value += param.value[iIndex].ToString();
                    break;
                case StringParameter.ClientNets:
                    for (int iIndex = 0; iIndex <= PcanApi.MaxNetHandle; iIndex++)
                        value += param.value[iIndex].ToString();
                    break;
                default:
                    value = new string(Array.ConvertAll<byte, char>(param.value, x => (char)x));
                    value = value.Trim(new char[] { (char)0 });
                    break;
            }
            return objResult;
        }
        public static StatusErrors GetParameter(
            PcanDevice device,
            byte objectHandle,
            ObjectClass objectClass,
            StructParameter parameter,
            ref AcceptanceFilter value)
        {
            byte[] buffer = new can_param_acceptance_filter_t((AcceptanceFilter)value, Parameter.PCAN_PARAM_ACCEPTANCE_FILTER, objectClass, objectHandle).ToByteArray();
            UInt32 result = NativeMethods.PCAN_GetParam(device, buffer);


            value = new AcceptanceFilter( can_param_acceptance_filter_t.Parse(buffer) );
            return (StatusErrors)(result);
        }
        public static StatusErrors GetParameter(
            PcanDevice device,
            byte objectHandle,
            ObjectClass objectClass,
            StructParameter parameter,
            out object value)
        {
            value = null;
            UInt32 result;
            switch (parameter)
            {
                case StructParameter.BitrateFD:
                    {
                        byte[] buffer = new can_param_bitrate_fd_t((Parameter)parameter, objectClass, objectHandle).ToByteArray();
                        result = NativeMethods.PCAN_GetParam(device, buffer);
                        value = new BitrateFD(can_param_bitrate_fd_t.Parse(buffer));
                        break;
                    }
                case StructParameter.BitrateNominal:
                    {
                        byte[] buffer = new can_param_bitrate_nom_t((Parameter)parameter, objectClass, objectHandle).ToByteArray();
                        result = NativeMethods.PCAN_GetParam(device, buffer);
                        value = new BitrateNominal(can_param_bitrate_nom_t.Parse(buffer));
                        break;
                    }
                case StructParameter.BusTraffic:
                    {
                        byte[] buffer = new can_param_traffic_t((Parameter)parameter, objectClass, objectHandle).ToByteArray();
                        result = NativeMethods.PCAN_GetParam(device, buffer);
                        value = new BusTraffic(can_param_traffic_t.Parse(buffer));
                        break;
                    }
                case StructParameter.BusErrorGeneration:
                    {
                        byte[] buffer = new can_param_buserrorgeneration_t((Parameter)parameter, objectClass, objectHandle).ToByteArray();
                        result = NativeMethods.PCAN_GetParam(device, buffer);
                        value = new BusErrorGeneration(can_param_buserrorgeneration_t.Parse(buffer));
                        break;
                    }
                case StructParameter.DriverVersion:
                case StructParameter.FirmwareVersion:
                case StructParameter.BootloaderVersion:
                case StructParameter.CPLDVersion:
                case StructParameter.HardwareVersion:
                    {
                        byte[] buffer = new can_param_version_t((Parameter)parameter, objectClass, objectHandle).ToByteArray();
                        result = NativeMethods.PCAN_GetParam(device, buffer);
                        value = new VersionData( can_param_version_t.Parse(buffer) );
                        break;
                    }
                case StructParameter.IrqTiming:
                {
                        byte[] buffer = new can_param_irq_timing_t((Parameter)parameter, objectClass, objectHandle).ToByteArray();
                        result = NativeMethods.PCAN_GetParam(device, buffer);
                        value = new IrqTiming(can_param_irq_timing_t.Parse(buffer));
                        break;
                    }
                case StructParameter.IoDigitalConfiguration:
                case StructParameter.IoDigitalValue:
                case StructParameter.IoDigitalSet:
                case StructParameter.IoDigitalClear:
                case StructParameter.IoAnalogValue:
                    {
                        byte[] buffer = new can_param_io_t((Parameter)parameter, objectClass, objectHandle).ToByteArray();
                        result = NativeMethods.PCAN_GetParam(device, buffer);
                        value = new IoPins(can_param_io_t.Parse(buffer));
                        break;
                    }
                case StructParameter.OnReceiveEvent:
                case StructParameter.OnDelayXmtQueueEmptyEvent:
                    {
                            byte[] buffer = new can_param_event_t((Parameter)parameter, objectClass, objectHandle).ToByteArray();
                            result = NativeMethods.PCAN_GetParam(device, buffer);
                            value = new Win32Event(can_param_event_t.Parse(buffer));
                            break;
                    }
                default:
                    result = (UInt32)StatusErrors.IllegalParameterType;
                    break;
            }
            return (StatusErrors)(result);
        }

        public static StatusErrors SetParameter(
            PcanDevice device,
            byte objectHandle,
            ObjectClass objectClass,
            UInt32Parameter parameter,
            UInt32 value)
        {
            can_param_uint32_t request = new can_param_uint32_t(value, (Parameter)parameter, objectClass, objectHandle);
            UInt32 result = NativeMethods.PCAN_SetParam( device, request.ToByteArray() );

            return (StatusErrors)(result);
        }
        public static StatusErrors SetParameter(
            PcanDevice device,
            byte objectHandle,
            ObjectClass objectClass,
            UInt64Parameter parameter,
            UInt64 value)
        {
            can_param_uint64_t request = new can_param_uint64_t(value, (Parameter)parameter, objectClass, objectHandle);
            UInt32 result = NativeMethods.PCAN_SetParam(device, request.ToByteArray());

            return (StatusErrors)(result);
        }
        public static StatusErrors SetParameter(
            PcanDevice device,
            byte objectHandle,
            ObjectClass objectClass,
            StringParameter parameter,
        string value)
        {
            can_param_string255_t filter = new can_param_string255_t(value, (Parameter)parameter, objectClass, objectHandle);
            UInt32 result = NativeMethods.PCAN_SetParam(device, filter.ToByteArray());

            return (StatusErrors)(result);
        }
        public static StatusErrors SetParameter(
            PcanDevice device,
            byte objectHandle,
            ObjectClass objectClass,
            StructParameter parameter,
            object value)
        {
            switch (parameter)
            {
                case StructParameter.AcceptanceFilter:
                    {
                        can_param_acceptance_filter_t filter = new can_param_acceptance_filter_t((AcceptanceFilter)value, Parameter.PCAN_PARAM_ACCEPTANCE_FILTER, objectClass, objectHandle);
                        return (StatusErrors)( NativeMethods.PCAN_SetParam(device, filter.ToByteArray()) );
                    }
                case StructParameter.BitrateFD:
                    {
                        can_param_bitrate_fd_t bitrate = new can_param_bitrate_fd_t((BitrateFD)value, Parameter.PCAN_PARAM_BITRATE_FD, objectClass, objectHandle);
                        return (StatusErrors)(NativeMethods.PCAN_SetParam(device, bitrate.ToByteArray()));
                    }
                case StructParameter.BitrateNominal:
                    {
                        can_param_bitrate_nom_t bitrate = new can_param_bitrate_nom_t((BitrateNominal)value, Parameter.PCAN_PARAM_BITRATE_NOM, objectClass, objectHandle);
                        return (StatusErrors)(NativeMethods.PCAN_SetParam(device, bitrate.ToByteArray()));
                    }
                case StructParameter.BusTraffic:
                    {
                        can_param_traffic_t bitrate = new can_param_traffic_t((BusTraffic)value, Parameter.PCAN_PARAM_TRAFFIC, objectClass, objectHandle);
                        return (StatusErrors)(NativeMethods.PCAN_SetParam(device, bitrate.ToByteArray()));
                    }
                case StructParameter.BusErrorGeneration:
                    {
                        can_param_buserrorgeneration_t bitrate = new can_param_buserrorgeneration_t((BusErrorGeneration)value, Parameter.PCAN_PARAM_BUSERRORGENERATION, objectClass, objectHandle);
                        return (StatusErrors)(NativeMethods.PCAN_SetParam(device, bitrate.ToByteArray()));
                    }
                case StructParameter.DriverVersion:
                case StructParameter.FirmwareVersion:
                case StructParameter.BootloaderVersion:
                case StructParameter.CPLDVersion:
                case StructParameter.HardwareVersion:
                    {
                        can_param_version_t filter = new can_param_version_t((VersionData)value, (Parameter)parameter, objectClass, objectHandle);
                        return (StatusErrors)(NativeMethods.PCAN_SetParam(device, filter.ToByteArray()));
                    }
                case StructParameter.IrqTiming:
                {
                        can_param_irq_timing_t filter = new can_param_irq_timing_t((IrqTiming)value, (Parameter)parameter, objectClass, objectHandle);
                        return (StatusErrors)(NativeMethods.PCAN_SetParam(device, filter.ToByteArray()));
                }
                case StructParameter.IoDigitalConfiguration:
                case StructParameter.IoDigitalValue:
                case StructParameter.IoDigitalSet:
                case StructParameter.IoDigitalClear:
                case StructParameter.IoAnalogValue:
                {
                        can_param_io_t filter = new can_param_io_t((IoPins)value, (Parameter)parameter, objectClass, objectHandle);
                        return (StatusErrors)(NativeMethods.PCAN_SetParam(device, filter.ToByteArray()));
                }
                case StructParameter.OnReceiveEvent:
                case StructParameter.OnDelayXmtQueueEmptyEvent:
                {
                    can_param_event_t filter = new can_param_event_t((Win32Event)value, (Parameter)parameter, objectClass, objectHandle);
                    return (StatusErrors)(NativeMethods.PCAN_SetParam(device, filter.ToByteArray()));
                }
                default:
                    return StatusErrors.IllegalParameterType;
            }
        }

        public static StatusErrors GetStatusText(StatusErrors error, out string textBuff)
        {
            StringBuilder strBuffer = new StringBuilder(MaxStringLength);
            UInt32 result = NativeMethods.PCAN_GetErrText((UInt32)error, strBuffer, MaxStringLength);

            textBuff = strBuffer.ToString();
            return (StatusErrors)result;
        }

        public static StatusErrors GetDiagnosticText(PcanDevice device, out string textBuff)
        {
            StringBuilder strBuffer = new StringBuilder(MaxStringLength);
            UInt32 result = NativeMethods.PCAN_GetDiagnosticText(device, strBuffer, MaxStringLength);

            textBuff = strBuffer.ToString();
            return (StatusErrors)result;
        }
        public static StatusErrors BitrateToBitsPerSecond(BitrateNominal bitrate, ref UInt32 nominalBitsPerSecond)
        {
            UInt32 dataBpsLocal = 0;
            return (StatusErrors)NativeMethods.PCAN_BitrateToBitsPerSecond(new can_param_bitrate_nom_t(bitrate, Parameter.PCAN_PARAM_BITRATE_NOM, ObjectClass.Driver).Bytes, ref nominalBitsPerSecond, ref dataBpsLocal);
        }
        public static StatusErrors BitrateToBitsPerSecond(BitrateFD bitrate, ref UInt32 nominalBitsPerSecond, ref UInt32 dataBitsPerSecond)
        {
            return (StatusErrors)NativeMethods.PCAN_BitrateToBitsPerSecond(new can_param_bitrate_fd_t(bitrate, Parameter.PCAN_PARAM_BITRATE_FD, ObjectClass.Driver).Bytes, ref nominalBitsPerSecond, ref dataBitsPerSecond);
        }
        public static StatusErrors BitrateToBitsPerSecond(UInt32 bitrate, ref UInt32 nominalBitsPerSecond)
        {
            UInt32 dataBpsLocal = 0;
            return (StatusErrors)NativeMethods.PCAN_BitrateToBitsPerSecond(new can_param_bitrate_btr0btr1_t(bitrate, Parameter.PCAN_PARAM_BITRATE, ObjectClass.Driver).Bytes, ref nominalBitsPerSecond, ref dataBpsLocal);
        }
        public static StatusErrors GetAvailableHardware(PcanDevice deviceFilter, out AvailableHardware[] hardwareChannels)
        {
            StatusErrors objResult = StatusErrors.Unknown;
            
            UInt32 count = 0;
            objResult = (StatusErrors)NativeMethods.PCAN_GetAvailableHardware(deviceFilter, IntPtr.Zero, 0, ref count);
            
            if (objResult != StatusErrors.Ok)
            {
                hardwareChannels = new AvailableHardware[0];
                return objResult;
            }
            
            can_available_hardware_t[] lHardware = new can_available_hardware_t[count];
            UInt32 dataReceived = count;
            objResult = (StatusErrors)NativeMethods.PCAN_GetAvailableHardware(deviceFilter, lHardware, dataReceived, ref count);
            
            if (objResult != StatusErrors.Ok)
            {
                hardwareChannels = new AvailableHardware[0];
                return objResult;
            }
            
            List<AvailableHardware> lResult = new List<AvailableHardware>();

            foreach (can_available_hardware_t hardware in lHardware)
                lResult.Add(new AvailableHardware(hardware));

            hardwareChannels = lResult.ToArray();
            return objResult;
        }
        public static StatusErrors InternRead(PcanDevice device, UInt32 function, byte objectHandle, byte[] buffer, UInt32 bufferSize, ref UInt32 bytesReturned)
        {
            return (StatusErrors)NativeMethods.PCAN_InternRead(device, function, objectHandle, buffer, bufferSize, ref bytesReturned);
        }
        public static StatusErrors InternWrite(PcanDevice device, UInt32 function, byte objectHandle, byte[] buffer, UInt32 bufferSize)
        {
            return (StatusErrors)NativeMethods.PCAN_InternWrite(device, function, objectHandle, buffer, bufferSize);
        }
        public static StatusErrors InternWrite(PcanDevice device, UInt32 function, byte objectHandle, byte[] buffer)
        {
            return (StatusErrors)NativeMethods.PCAN_InternWrite(device, function, objectHandle, buffer, (uint)(buffer?.Length ?? 0));
        }
        public static StatusErrors InternIoctl(PcanDevice device, UInt32 function, byte objectHandle, byte[] inBuffer, UInt32 inBufferSize, byte[] outBuffer, UInt32 outBufferSize, ref UInt32 bytesReturned)
        {
            return (StatusErrors)NativeMethods.PCAN_InternIoctl(device, function, objectHandle, inBuffer, inBufferSize, outBuffer, outBufferSize, ref bytesReturned);
        }
        public static StatusErrors GetHwParam (PcanDevice device, byte hardwareHandle, CanApi2Parameter parameter, out UInt32 value)
        {
            byte[] pBuffer = new byte[4];
            value = 0;

            UInt32 result = NativeMethods.PCAN_GetHwParam(
                device,
                hardwareHandle,
                (UInt32)parameter,
                pBuffer,
                4 );

            if (result == (UInt32)StatusErrors.Ok)
                value = System.BitConverter.ToUInt32(pBuffer, 0);

            return (StatusErrors)result;
        }
        public static StatusErrors GetDeviceName(out string name)
        {
            StringBuilder strBuffer = new StringBuilder(MaxHardwareNameLength);
            UInt32 result = NativeMethods.PCAN_GetDeviceName(strBuffer, (ulong)MaxHardwareNameLength);

            if (result == (UInt32)StatusErrors.Ok)
            {
                name = strBuffer.ToString();
                return (StatusErrors)result;
            }
            name = "";
            return (StatusErrors)result;
        }
        public static StatusErrors OpenPcanDevice(PcanDevice device)
        {
            return (StatusErrors)NativeMethods.PCAN_OpenDevice(device);
        }
        public static StatusErrors ClosePcanDevice(PcanDevice device)
        {
            return (StatusErrors)NativeMethods.PCAN_CloseDevice(device);
        }
        public static StatusErrors GetDriverVersionInfo(PcanDevice device, out string info)
        {
            StringBuilder strBuffer = new StringBuilder(MaxInformationLength);
            UInt32 result = NativeMethods.PCAN_VersionInfo(device, strBuffer, (ushort)MaxInformationLength);

            if (result == (UInt32)StatusErrors.Ok)
            {
                info = strBuffer.ToString();
                return (StatusErrors)result;
            }
            info = "";
            return (StatusErrors)result;
        }

        #endregion

    }
}
