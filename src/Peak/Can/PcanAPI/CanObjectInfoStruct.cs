/*
 * Wraps PcanApi records in managed objects. There are two groups: objects that arrive as bus
 * traffic or events, such as frames, errors, bus load and plug events, and structures that hold
 * hardware, driver or API parameters. Each object class gets its shared header fields (type, tag,
 * client, net, timestamp) from CommonObjectInfo. It has an internal constructor that copies a
 * PcanApi record field by field, and a public constructor that fills defaults for objects built in
 * code. Frame payloads live in DataBytes, a buffer whose capacity is fixed when it is created and
 * which copies arrays going in and out. Each record wrapper exposes a static RecordSize read from
 * the Size of its matching PcanApi record type.
 */
using System;
using System.Text;

namespace Peak.Can.PcanApi
{
    #region Common CAN object information
    /// <summary>
    /// The fields are protected so each derived constructor can write them directly. m_Type has no
    /// public setter, so the concrete class alone decides the object's type.
    /// </summary>
    public abstract class CommonObjectInfo
    {
        /// <summary>
        /// Every derived constructor below sets this to the ObjectType of its own class. Callers
        /// can read it through Type but cannot change it.
        /// </summary>
        protected ObjectType m_Type;
        protected UInt64 m_Tag;
        protected Byte m_Client;
        protected Byte m_Net;
        protected UInt64 m_Timestamp;

        public ObjectType Type
        {
            get { return m_Type; }
        }
        public UInt64 Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }
        public Byte ClientHandle
        {
            get { return m_Client; }
            set { m_Client = value; }
        }
        public Byte NetHandle
        {
            get { return m_Net; }
            set { m_Net = value; }
        }
        public UInt64 Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }
    }

    /// <summary>
    /// A byte buffer whose capacity is set once at construction. Arrays are copied both when they
    /// come in and when they go out, so a caller's array is never shared with the buffer. The
    /// indexer is the exception: it reads and writes the internal array in place.
    /// </summary>
    public class DataBytes : ICloneable
    {
        /// <summary>
        /// In both constructors and in Clone this equals m_Data.Length. UpdateData depends on that
        /// when it clears m_MaxLength bytes.
        /// </summary>
        private Int32 m_MaxLength;
        private Byte[] m_Data;

        /// <summary>
        /// A null array gives an empty buffer with capacity 0, so any later UpdateData with a
        /// non-empty array throws. Otherwise the array is cloned, and later changes to the caller's
        /// array do not reach this buffer.
        /// </summary>
        public DataBytes(Byte[] data)
        {
            m_MaxLength = (data == null) ? 0 : data.Length;
            m_Data = (data == null) ? new Byte[0] : (Byte[])data.Clone();
        }
        /// <summary>
        /// Allocates maxLength zeroed bytes. The default of 0 produces an empty buffer, which is
        /// what Clone starts from before it overwrites both fields. A negative maxLength fails at
        /// the array allocation.
        /// </summary>
        public DataBytes(Int32 maxLength = 0)
        {
            m_MaxLength = maxLength;
            m_Data = new Byte[maxLength];
        }

        /// <summary>
        /// Replaces the contents without changing capacity. Longer input is rejected. Shorter input
        /// is copied to the front and the rest is left zero. Example: capacity 8, old contents all
        /// 0xFF, input {1,2,3} gives {1,2,3,0,0,0,0,0}.
        /// </summary>
        public void UpdateData(Byte[] data)
        {
            if (data.Length > m_MaxLength)
            {
                throw new OverflowException();
            }

            // Clearing before copying stops stale bytes from a longer earlier payload from
            // surviving behind a shorter new one.
            Array.Clear(m_Data, 0, m_MaxLength);
            Array.Copy(data, m_Data, data.Length);
        }
        public object Clone()
        {
            // The object initializer runs after the parameterless constructor and replaces its
            // empty array with a copy of this buffer, so clone and original never share storage.
            // The private fields of the new instance are reachable here because access is checked
            // per class.
            DataBytes myClone = new DataBytes() { m_Data = (byte[])m_Data.Clone(), m_MaxLength = m_MaxLength };
            return myClone;
        }

        /// <summary>
        /// Lets a plain byte array be used wherever a DataBytes is expected. The resulting capacity
        /// is the array's length, and a null array gives an empty buffer.
        /// </summary>
        public static implicit operator DataBytes(Byte[] data)
        {
            return new DataBytes(data);
        }

        /// <summary>
        /// Returns a new copy of the whole buffer: always MaximalLength bytes, trailing zeros
        /// included. Editing the returned array leaves this object unchanged. This conversion is
        /// what frame Data setters go through before UpdateData.
        /// </summary>
        public static implicit operator Byte[](DataBytes data)
        {
            return (byte[])data.m_Data.Clone();
        }
        /// <summary>
        /// No copy is made here, so writing frame.Data[i] changes the frame itself. Any index
        /// outside 0 to MaximalLength-1 throws IndexOutOfRangeException.
        /// </summary>
        public Byte this[int i]
        {
            get
            {
                return m_Data[i];
            }
            set
            {
                m_Data[i] = value;
            }
        }
        public Int32 MaximalLength
        {
            get
            {
                return m_MaxLength;
            }
        }
    }
    #endregion

    #region CAN message
    /// <summary>
    /// A classic CAN data frame holding ID, DLC, message type and a payload buffer. The buffer's
    /// capacity is set by whichever constructor built the frame and never changes afterwards,
    /// because the Data setter writes into the existing buffer.
    /// </summary>
    public class DataFrame : CommonObjectInfo, IDataFrame
    {
        private UInt32 m_ID;
        private Int32 m_DLC;
        private MessageTypes m_MsgType;
        private DataBytes m_Data;

        /// <summary>
        /// Copies every header and message field from the record. The payload goes through a
        /// DataBytes conversion of msg.Data, so the capacity of that conversion result is the
        /// largest payload Data will accept later.
        /// </summary>
        internal DataFrame(PcanApi.can_msg_t msg)
        {
            m_Type = ObjectType.DataFrame;
            // object info
            m_Tag = msg.Tag;
            m_Client = msg.Client;
            m_Net = msg.Net;
            m_Timestamp = msg.Timestamp;
            // message data
            m_ID = msg.Id;
            m_DLC = msg.Dlc;
            m_MsgType = msg.MsgType;
            m_Data = (DataBytes)msg.Data;
        }
        /// <summary>
        /// Objects built in code start with ID 0, standard type, DLC 8 and a zeroed payload.
        /// </summary>
        public DataFrame(Byte clientHandle = 0, Byte netHandle = 0, UInt64 timeStamp = 0, UInt64 tag = 0)
        {
            m_Type = ObjectType.DataFrame;
            // object info
            m_Tag = tag;
            m_Client = clientHandle;
            m_Net = netHandle;
            m_Timestamp = timeStamp;
            // message content
            m_ID = 0;
            m_DLC = 8;
            m_MsgType = MessageTypes.Standard;
            // An 8-byte array converted to DataBytes gives capacity 8, so assigning more than 8
            // bytes to Data later throws OverflowException.
            m_Data = (DataBytes)(new byte[8]);
        }

        /// <summary>
        /// Size of the can_msg_t record this class is built from. The other classes follow the same
        /// pattern with their own record types.
        /// </summary>
        public static Int32 RecordSize
        {
            get { return PcanApi.can_msg_t.Size; }
        }

        public UInt32 ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public Int32 DLC
        {
            get { return m_DLC; }
            // Values above 8 are clamped to 8, so 12 becomes 8. Values of 8 or less, including
            // negative ones, are stored unchanged.
            set { m_DLC = (value > 8) ? 8 : value; }
        }
        public Int32 Length
        {
            // Worked out from DLC on every read, not taken from the payload buffer. Changing DLC
            // alone therefore changes Length while Data keeps its full capacity.
            get { return PcanApi.GetLengthFromDLC(m_DLC); }
        }
        public MessageTypes MessageType
        {
            get { return m_MsgType; }
            set { m_MsgType = value; }
        }
        /// <summary>
        /// The getter returns the live buffer, not a copy. The setter never swaps buffers: the
        /// incoming DataBytes becomes a byte array copy through its implicit conversion and is then
        /// written into the existing buffer.
        /// </summary>
        public DataBytes Data
        {
            get { return m_Data; }
            // The converted array always has the source's full MaximalLength. Example: assigning a
            // 64-byte DataBytes to a frame holding 8 bytes throws OverflowException even if only 3
            // of those bytes matter.
            set { m_Data.UpdateData(value); }
        }
    }

    /// <summary>
    /// Same structure and rules as DataFrame, but for CAN FD: DLC may go up to 15 and the default
    /// payload holds 64 bytes. Data accepts at most the capacity set at construction.
    /// </summary>
    public class DataFrameFD : CommonObjectInfo, IDataFrame
    {
        private UInt32 m_ID;
        private Int32 m_DLC;
        private MessageTypes m_MsgType;
        private DataBytes m_Data;

        internal DataFrameFD(PcanApi.can_msg_fd_t msg)
        {
            m_Type = ObjectType.DataFrameFD;
            // object info
            m_Tag = msg.Tag;
            m_Client = msg.Client;
            m_Net = msg.Net;
            m_Timestamp = msg.Timestamp;
            // message data
            m_ID = msg.Id;
            m_DLC = msg.Dlc;
            m_MsgType = msg.MsgType;
            m_Data = (DataBytes)msg.Data;
        }

        /// <summary>
        /// DLC 15 is the largest 4-bit code. Under the CAN FD standard it stands for 64 data bytes,
        /// which matches the 64-byte buffer allocated below.
        /// </summary>
        public DataFrameFD(Byte clientHandle = 0, Byte netHandle = 0, UInt64 timeStamp = 0, UInt64 tag = 0)
        {
            m_Type = ObjectType.DataFrameFD;
            // object info
            m_Tag = tag;
            m_Client = clientHandle;
            m_Net = netHandle;
            m_Timestamp = timeStamp;
            // message content
            m_ID = 0;
            m_DLC = 15;
            m_MsgType = MessageTypes.Standard;
            // Capacity 64, so a classic 8-byte array assigned to Data fits and is padded with
            // zeros.
            m_Data = (DataBytes)(new byte[64]);
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_msg_fd_t.Size; }
        }

        public UInt32 ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public Int32 DLC
        {
            get { return m_DLC; }
            // Clamps the same way DataFrame clamps to 8, so 20 becomes 15. Values of 15 or less
            // pass through as given.
            set { m_DLC = (value > 15) ? 15 : value; }
        }
        public Int32 Length
        {
            get { return PcanApi.GetLengthFromDLC(m_DLC); }
        }
        public MessageTypes MessageType
        {
            get { return m_MsgType; }
            set { m_MsgType = value; }
        }
        public DataBytes Data
        {
            get { return m_Data; }
            // Same copy-into-place behaviour as DataFrame.Data: the source is converted to a byte
            // array at its full length, then must fit this frame's buffer.
            set { m_Data.UpdateData(value); }
        }
    }

    /// <summary>
    /// A remote request carries ID, DLC and message type but no payload. It therefore implements
    /// IFrame instead of IDataFrame and has no Data property.
    /// </summary>
    public class RemoteTransmissionRequest : CommonObjectInfo, IFrame
    {
        private UInt32 m_ID;
        private Int32 m_DLC;
        private MessageTypes m_MsgType;

        internal RemoteTransmissionRequest(PcanApi.can_msg_rtr_t msg)
        {
            m_Type = ObjectType.RemoteTransmitRequest;
            // object info
            m_Tag = msg.Tag;
            m_Client = msg.Client;
            m_Net = msg.Net;
            m_Timestamp = msg.Timestamp;
            // message data
            m_ID = msg.Id;
            m_DLC = msg.Dlc;
            m_MsgType = msg.MsgType;
        }

        public RemoteTransmissionRequest(Byte clientHandle = 0, Byte netHandle = 0, UInt64 timeStamp = 0, UInt64 tag = 0)
        {
            m_Type = ObjectType.RemoteTransmitRequest;
            // object info
            m_Tag = tag;
            m_Client = clientHandle;
            m_Net = netHandle;
            m_Timestamp = timeStamp;
            // message data
            m_ID = 0;
            // DLC is kept even though no data is stored. Its default and its clamp at 8 match
            // DataFrame.
            m_DLC = 8;
            m_MsgType = MessageTypes.Standard;
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_msg_rtr_t.Size; }
        }

        public UInt32 ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public Int32 DLC
        {
            get { return m_DLC; }
            set { m_DLC = (value > 8) ? 8 : value; }
        }
        public Int32 Length
        {
            // Worked out from DLC alone. There is no payload buffer, so this figure describes no
            // bytes held by the object.
            get { return PcanApi.GetLengthFromDLC(m_DLC); }
        }
        public MessageTypes MessageType
        {
            get { return m_MsgType; }
            set { m_MsgType = value; }
        }
    }

    /// <summary>
    /// Header plus one delay value. The delay is copied from the record or starts at 0, and this
    /// class never interprets it or converts its unit.
    /// </summary>
    public class InterframeSpacePause : CommonObjectInfo
    {
        private UInt32 m_Delay;

        internal InterframeSpacePause(PcanApi.can_interframespace_pause_t pause)
        {
            m_Type = ObjectType.InterframeSpacePause;
            m_Tag = pause.Tag;
            m_Client = pause.Client;
            m_Net = pause.Net;
            m_Timestamp = pause.Timestamp;
            m_Delay = pause.Delay;
        }
        public InterframeSpacePause(Byte clientHandle = 0, Byte netHandle = 0, UInt64 timeStamp = 0, UInt64 tag = 0)
        {
            m_Type = ObjectType.InterframeSpacePause;
            m_Tag = tag;
            m_Client = clientHandle;
            m_Net = netHandle;
            m_Timestamp = timeStamp;
            m_Delay = 0;
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_interframespace_pause_t.Size; }
        }
        public UInt32 Delay
        {
            get { return m_Delay; }
            set { m_Delay = value; }
        }
    }

    /// <summary>
    /// Header plus one StatusErrors value, copied from the record or set to StatusErrors.Ok for
    /// objects built in code.
    /// </summary>
    public class HardwareStatus : CommonObjectInfo
    {
        private StatusErrors m_Status;

        internal HardwareStatus(PcanApi.can_hwstatus_t status)
        {
            m_Type = ObjectType.HardwareStatus;
            // object info
            m_Tag = status.Tag;
            m_Client = status.Client;
            m_Net = status.Net;
            m_Timestamp = status.Timestamp;
            // message data
            m_Status = status.Status;
        }
        public HardwareStatus(Byte clientHandle = 0, Byte netHandle = 0, UInt64 timeStamp = 0, UInt64 tag = 0)
        {
            m_Type = ObjectType.HardwareStatus;
            // object info
            m_Tag = tag;
            m_Client = clientHandle;
            m_Net = netHandle;
            m_Timestamp = timeStamp;
            // message data
            m_Status = StatusErrors.Ok;
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_hwstatus_t.Size; }
        }
        public StatusErrors Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }
    }

    /// <summary>
    /// Header plus the details of one error: type, direction, error code capture byte, both error
    /// counters and source. Values are copied one by one from the record with no conversion.
    /// </summary>
    public class ErrorFrame : CommonObjectInfo
    {
        private ErrorType m_ErrorType;
        private ErrorDirection m_Direction;
        private Byte m_Ecc;
        private Byte m_RxErrCount;
        private Byte m_TxErrCount;
        private ErrorSource m_ErrorSource;

        internal ErrorFrame(PcanApi.can_errorframe_t error)
        {
            m_Type = ObjectType.ErrorFrame;
            // object info
            m_Tag = error.Tag;
            m_Client = error.Client;
            m_Net = error.Net;
            m_Timestamp = error.Timestamp;
            // message data
            m_Ecc = error.Ecc;
            m_RxErrCount = error.RxErrCount;
            m_TxErrCount = error.TxErrCount;
            m_ErrorType = error.ErrorType;
            m_Direction = error.Direction;
            m_ErrorSource = error.ErrorSource;
        }
        /// <summary>
        /// Objects built in code start with zero counters and capture byte, type Undefined,
        /// direction Xmt and source CAN. These are values set here, not ones read from hardware.
        /// </summary>
        public ErrorFrame(Byte clientHandle = 0, Byte netHandle = 0, UInt64 timeStamp = 0, UInt64 tag = 0)
        {
            m_Type = ObjectType.ErrorFrame;
            // object info
            m_Tag = tag;
            m_Client = clientHandle;
            m_Net = netHandle;
            m_Timestamp = timeStamp;
            // message data
            m_Ecc = 0;
            m_RxErrCount = 0;
            m_TxErrCount = 0;
            m_ErrorType = ErrorType.Undefined;
            m_Direction = ErrorDirection.Xmt;
            m_ErrorSource = ErrorSource.CAN;
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_errorframe_t.Size; }
        }
        public ErrorSource Source
        {
            get { return m_ErrorSource; }
            set { m_ErrorSource = value; }
        }
        public ErrorType ErrorType
        {
            get { return m_ErrorType; }
            set { m_ErrorType = value; }
        }
        public ErrorDirection Direction
        {
            get { return m_Direction; }
            set { m_Direction = value; }
        }
        public Byte ErrorCodeCapture
        {
            get { return m_Ecc; }
            set { m_Ecc = value; }
        }
        public Byte ReceiveErrorCounter
        {
            get { return m_RxErrCount; }
            set { m_RxErrCount = value; }
        }
        public Byte TransmitErrorCounter
        {
            get { return m_TxErrCount; }
            set { m_TxErrCount = value; }
        }
    }

    /// <summary>
    /// Header plus receive and transmit counter values. They are copied from the record, or both
    /// start at 0 when built in code.
    /// </summary>
    public class ErrorCounterDecrement : CommonObjectInfo
    {
        private Byte m_RxErrCount;
        private Byte m_TxErrCount;

        internal ErrorCounterDecrement(PcanApi.can_errorcounter_decrement_t error)
        {
            m_Type = ObjectType.ErrorCounterDecrement;
            // object info
            m_Tag = error.Tag;
            m_Client = error.Client;
            m_Net = error.Net;
            m_Timestamp = error.Timestamp;
            // message data
            m_RxErrCount = error.RxErrCount;
            m_TxErrCount = error.TxErrCount;
        }

        public ErrorCounterDecrement(Byte clientHandle = 0, Byte netHandle = 0, UInt64 timeStamp = 0, UInt64 tag = 0)
        {
            m_Type = ObjectType.ErrorCounterDecrement;
            // object info
            m_Tag = tag;
            m_Client = clientHandle;
            m_Net = netHandle;
            m_Timestamp = timeStamp;
            // message data
            m_RxErrCount = 0;
            m_TxErrCount = 0;
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_errorcounter_decrement_t.Size; }
        }
        public Byte ReceiveErrorCounter
        {
            get { return m_RxErrCount; }
            set { m_RxErrCount = value; }
        }
        public Byte TransmitErrorCounter
        {
            get { return m_TxErrCount; }
            set { m_TxErrCount = value; }
        }
    }

    /// <summary>
    /// Holds one 16-bit bus load value, copied from the record unchanged. No scaling happens here,
    /// so the value keeps whatever unit the record uses.
    /// </summary>
    public class BusLoad : CommonObjectInfo
    {
        private UInt16 m_Busload;

        internal BusLoad(PcanApi.can_busload_t busload)
        {
            m_Type = ObjectType.BusLoad;
            // object info
            m_Tag = busload.Tag;
            m_Client = busload.Client;
            m_Net = busload.Net;
            m_Timestamp = busload.Timestamp;
            // message data
            m_Busload = busload.BusLoad;
        }

        public BusLoad(Byte clientHandle = 0, Byte netHandle = 0, UInt64 timeStamp = 0, UInt64 tag = 0)
        {
            m_Type = ObjectType.BusLoad;
            // object info
            m_Tag = tag;
            m_Client = clientHandle;
            m_Net = netHandle;
            m_Timestamp = timeStamp;
            // message data
            m_Busload = 0;
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_busload_t.Size; }
        }
        public UInt16 Busload
        {
            get { return m_Busload; }
            set { m_Busload = value; }
        }
    }

    /// <summary>
    /// Describes a plug event: hardware handle, hardware net handle, PlugType and an info string.
    /// The PlugType value is exposed through the property named Direction.
    /// </summary>
    public class EventPnP : CommonObjectInfo
    {
        private Byte m_Hw;
        private PlugType m_PlugType;
        private Byte m_HwNet;
        private String m_Info;

        internal EventPnP(PcanApi.can_event_pnp_t pnp)
        {
            m_Type = ObjectType.EventPnP;
            // object info
            m_Tag = pnp.Tag;
            m_Client = pnp.Client;
            m_Net = pnp.Net;
            m_Timestamp = pnp.Timestamp;
            // message data
            m_Hw = pnp.HardwareHandle;
            m_PlugType = pnp.PlugEventType;
            m_HwNet = pnp.HardwareNetHandle;
            // Info is taken as the record exposes it. For objects built in code it starts as
            // String.Empty, so it is non-null unless a caller sets null.
            m_Info = pnp.Info;
        }

        public EventPnP(Byte clientHandle = 0, Byte netHandle = 0, UInt64 timeStamp = 0, UInt64 tag = 0)
        {
            m_Type = ObjectType.EventPnP;
            // object info
            m_Tag = tag;
            m_Client = clientHandle;
            m_Net = netHandle;
            m_Timestamp = timeStamp;
            // message data
            m_Hw = 0;
            m_PlugType = PlugType.PlugIn;
            m_HwNet = 0;
            m_Info = String.Empty;
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_event_pnp_t.Size; }
        }
        public Byte HardwareHandle
        {
            get { return m_Hw; }
            set { m_Hw = value; }
        }
        public PlugType Direction
        {
            get { return m_PlugType; }
            set { m_PlugType = value; }
        }
        public Byte HardwareNetHandle
        {
            get { return m_HwNet; }
            set { m_HwNet = value; }
        }
        public String Info
        {
            get { return m_Info; }
            set { m_Info = value; }
        }
    }

    /// <summary>
    /// Like EventPnP without the plug type: hardware handle, hardware net handle and info text,
    /// copied from the record or zeroed and empty when built in code.
    /// </summary>
    public class EventErrorFD : CommonObjectInfo
    {
        private Byte m_Hw;
        private Byte m_HwNet;
        private String m_Info;

        internal EventErrorFD(PcanApi.can_event_fd_error_t error)
        {
            m_Type = ObjectType.EventErrorFD;
            // object info
            m_Tag = error.Tag;
            m_Client = error.Client;
            m_Net = error.Net;
            m_Timestamp = error.Timestamp;
            // message data
            m_Hw = error.HardwareHandle;
            m_HwNet = error.HardwareNetHandle;
            m_Info = error.Info;
        }

        public EventErrorFD(Byte clientHandle = 0, Byte netHandle = 0, UInt64 timeStamp = 0, UInt64 tag = 0)
        {
            m_Type = ObjectType.EventErrorFD;
            // object info
            m_Tag = tag;
            m_Client = clientHandle;
            m_Net = netHandle;
            m_Timestamp = timeStamp;
            // message data
            m_Hw = 0;
            m_HwNet = 0;
            m_Info = String.Empty;
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_event_fd_error_t.Size; }
        }
        public Byte HardwareHandle
        {
            get { return m_Hw; }
            set { m_Hw = value; }
        }
        public Byte HardwareNetHandle
        {
            get { return m_HwNet; }
            set { m_HwNet = value; }
        }
        public String Info
        {
            get { return m_Info; }
            set { m_Info = value; }
        }
    }

    /// <summary>
    /// Records which parameter changed and on which object, given by class and handle, plus info
    /// text. Built in code, it starts with PARAM_NONE on the Driver class with handle 0.
    /// </summary>
    public class EventParameterChanged : CommonObjectInfo
    {
        private PcanApi.Parameter m_parameter;
        private ObjectClass m_objClass;
        private UInt32 m_objHandle;
        private String m_Info;

        internal EventParameterChanged(PcanApi.can_event_param_t change)
        {
            m_Type = ObjectType.EventParameterChanged;
            // object info
            m_Tag = change.Tag;
            m_Client = change.Client;
            m_Net = change.Net;
            m_Timestamp = change.Timestamp;
            // message data
            m_parameter = change.ParameterCode;
            m_objClass = change.ObjectClass;
            m_objHandle = change.ObjectHandle;
            m_Info = change.Info;
        }

        public EventParameterChanged(Byte clientHandle = 0, Byte netHandle = 0, UInt64 timeStamp = 0, UInt64 tag = 0)
        {
            m_Type = ObjectType.EventParameterChanged;
            // object info
            m_Tag = tag;
            m_Client = clientHandle;
            m_Net = netHandle;
            m_Timestamp = timeStamp;
            // message data
            m_parameter = PcanApi.Parameter.PARAM_NONE;
            m_objClass = ObjectClass.Driver;
            m_objHandle = 0;
            m_Info = String.Empty;
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_event_param_t.Size; }
        }
        public ObjectClass ObjectClass
        {
            get { return m_objClass; }
            set { m_objClass = value; }
        }
        public UInt32 ObjectHandle
        {
            get { return m_objHandle; }
            set { m_objHandle = value; }
        }
        /// <summary>
        /// Exposed as UInt32 but stored as a PcanApi.Parameter through a 16-bit cast, so bits above
        /// the low 16 are dropped. Setting 0x10005 reads back as 0x0005. The getter narrows to
        /// UInt16 before widening back.
        /// </summary>
        public UInt32 ParameterCode
        {
            get { return (UInt16)m_parameter; }
            set { m_parameter = (PcanApi.Parameter)(UInt16)value; }
        }
        public String Info
        {
            get { return m_Info; }
            set { m_Info = value; }
        }
    }
    #endregion

    #region Structures for parameters of hardware, driver or API
    #region Version
    /// <summary>
    /// Five version numbers, copied from a can_param_version_t or passed in. Every number defaults
    /// to 0.
    /// </summary>
    public struct VersionData
    {
        private UInt32 m_Major;
        private UInt32 m_Minor;
        private UInt32 m_Revision;
        private UInt32 m_Build;
        private UInt32 m_Debug;

        internal VersionData(PcanApi.can_param_version_t version)
        {
            m_Build = version.build;
            m_Debug = version.debug;
            m_Major = version.major;
            m_Minor = version.minor;
            m_Revision = version.revision;
        }
        public VersionData(uint major = 0, uint minor = 0, uint revision = 0, uint build = 0, uint debug = 0)
        {
            m_Build = build;
            m_Debug = debug;
            m_Major = major;
            m_Minor = minor;
            m_Revision = revision;
        }

        public UInt32 Major
        {
            get { return m_Major; }
            set { m_Major = value; }
        }
        public UInt32 Minor
        {
            get { return m_Minor; }
            set { m_Minor = value; }
        }
        public UInt32 Revision
        {
            get { return m_Revision; }
            set { m_Revision = value; }
        }
        public UInt32 Build
        {
            get { return m_Build; }
            set { m_Build = value; }
        }
        public UInt32 Debug
        {
            get { return m_Debug; }
            set { m_Debug = value; }
        }

        /// <summary>
        /// RecordSize on the parameter structs gives the byte size of their PcanApi record, as it
        /// does on the object classes.
        /// </summary>
        public static Int32 RecordSize
        {
            get { return PcanApi.can_param_version_t.Size; }
        }
    }
    #endregion

    #region Bitrate
    /// <summary>
    /// Nominal bit timing values are stored exactly as given. Nothing here checks them or computes
    /// a bit rate from them. The properties rename the record fields (f_core to ClockFrequency, brp
    /// to Prescaler, sam to SampleCount).
    /// </summary>
    public struct BitrateNominal
    {
        private UInt32 m_F_Core;
        private UInt32 m_Brp;
        private UInt32 m_Tseg1;
        private UInt32 m_Tseg2;
        private UInt32 m_Sjw;
        private Byte m_Sam;

        internal BitrateNominal(PcanApi.can_param_bitrate_nom_t bitrate)
        {
            m_Brp = bitrate.brp;
            m_F_Core = bitrate.f_core;
            m_Sam = bitrate.sam;
            m_Sjw = bitrate.sjw;
            m_Tseg1 = bitrate.tseg1;
            m_Tseg2 = bitrate.tseg2;
        }
        public BitrateNominal(uint fCore = 0, uint brp = 0, uint tseg1 = 0, uint tseg2 = 0, uint sjw = 0, Byte sam = 0)
        {
            m_Brp = brp;
            m_F_Core = fCore;
            m_Sam = sam;
            m_Sjw = sjw;
            m_Tseg1 = tseg1;
            m_Tseg2 = tseg2;
        }

        public UInt32 ClockFrequency
        {
            get { return m_F_Core; }
            set { m_F_Core = value; }
        }
        public UInt32 Prescaler
        {
            get { return m_Brp; }
            set { m_Brp = value; }
        }
        public UInt32 Tseg1
        {
            get { return m_Tseg1; }
            set { m_Tseg1 = value; }
        }
        public UInt32 Tseg2
        {
            get { return m_Tseg2; }
            set { m_Tseg2 = value; }
        }
        public UInt32 SyncJumpWidth
        {
            get { return m_Sjw; }
            set { m_Sjw = value; }
        }
        public Byte SampleCount
        {
            get { return m_Sam; }
            set { m_Sam = value; }
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_param_bitrate_nom_t.Size; }
        }
    }

    /// <summary>
    /// Nominal-phase and data-phase timing in one struct, sharing a single core clock value. The
    /// values are copied field for field from the record or from the constructor, with no
    /// validation.
    /// </summary>
    public struct BitrateFD
    {
        private UInt32 m_F_Core;
        private UInt32 m_Nom_Brp;
        private UInt32 m_Nom_Tseg1;
        private UInt32 m_Nom_Tseg2;
        private UInt32 m_Nom_Sjw;
        private byte m_Nom_Sam;
        private UInt32 m_Data_Brp;
        private UInt32 m_Data_Tseg1;
        private UInt32 m_Data_Tseg2;
        private UInt32 m_Data_Sjw;
        private UInt32 m_Data_Ssp_Offset;

        internal BitrateFD(PcanApi.can_param_bitrate_fd_t bitrate)
        {
            m_Data_Brp = bitrate.data_brp;
            m_Data_Sjw = bitrate.data_sjw;
            m_Data_Ssp_Offset = bitrate.data_ssp_offset;
            m_Data_Tseg1 = bitrate.data_tseg1;
            m_Data_Tseg2 = bitrate.data_tseg2;
            m_F_Core = bitrate.f_core;
            m_Nom_Brp = bitrate.nom_brp;
            m_Nom_Sam = bitrate.nom_sam;
            m_Nom_Sjw = bitrate.nom_sjw;
            m_Nom_Tseg1 = bitrate.nom_tseg1;
            m_Nom_Tseg2 = bitrate.nom_tseg2;
        }
        /// <summary>
        /// sspOffset is a Byte here while DataSspOffset is UInt32. The constructor therefore takes
        /// only 0 to 255, but the property and the internal constructor can hold larger values.
        /// </summary>
        public BitrateFD(uint fCore = 0, uint brp = 0, uint tseg1 = 0, uint tseg2 = 0, uint sjw = 0, Byte sam = 0,
            uint dataBrp = 0, uint dataTseg1 = 0, uint dataTseg2 = 0, uint dataSjw = 0, Byte sspOffset = 0)
        {
            m_Data_Brp = dataBrp;
            m_Data_Sjw = dataSjw;
            m_Data_Ssp_Offset = sspOffset;
            m_Data_Tseg1 = dataTseg1;
            m_Data_Tseg2 = dataTseg2;
            m_F_Core = fCore;
            m_Nom_Brp = brp;
            m_Nom_Sam = sam;
            m_Nom_Sjw = sjw;
            m_Nom_Tseg1 = tseg1;
            m_Nom_Tseg2 = tseg2;
        }

        public UInt32 ClockFrequency
        {
            get { return m_F_Core; }
            set { m_F_Core = value; }
        }
        public UInt32 NominalPrescaler
        {
            get { return m_Nom_Brp; }
            set { m_Nom_Brp = value; }
        }
        public UInt32 NominalTseg1
        {
            get { return m_Nom_Tseg1; }
            set { m_Nom_Tseg1 = value; }
        }
        public UInt32 NominalTseg2
        {
            get { return m_Nom_Tseg2; }
            set { m_Nom_Tseg2 = value; }
        }
        public UInt32 NominalSyncJumpWidth
        {
            get { return m_Nom_Sjw; }
            set { m_Nom_Sjw = value; }
        }
        public Byte NominalSampleCount
        {
            get { return m_Nom_Sam; }
            set { m_Nom_Sam = value; }
        }
        public UInt32 DataPrescaler
        {
            get { return m_Data_Brp; }
            set { m_Data_Brp = value; }
        }
        public UInt32 DataTseg1
        {
            get { return m_Data_Tseg1; }
            set { m_Data_Tseg1 = value; }
        }
        public UInt32 DataTseg2
        {
            get { return m_Data_Tseg2; }
            set { m_Data_Tseg2 = value; }
        }
        public UInt32 DataSyncJumpWidth
        {
            get { return m_Data_Sjw; }
            set { m_Data_Sjw = value; }
        }
        public UInt32 DataSspOffset
        {
            get { return m_Data_Ssp_Offset; }
            set { m_Data_Ssp_Offset = value; }
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_param_bitrate_fd_t.Size; }
        }
    }
    #endregion

    #region Acceptance filter
    /// <summary>
    /// Has no public constructor. Outside code gets filled instances from records, or starts from
    /// the zeroed default struct and sets properties. Extended is a raw Byte, not a bool.
    /// </summary>
    public struct AcceptanceFilter
    {
        private Byte m_Index;
        private Byte m_Extended;
        private UInt32 m_Code;
        private UInt32 m_Mask;

        internal AcceptanceFilter(PcanApi.can_param_acceptance_filter_t filter)
        {
            m_Index = filter.index;
            m_Extended = filter.extended;
            m_Code = filter.code;
            m_Mask = filter.mask;
        }
        public Byte Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }
        public Byte Extended
        {
            get { return m_Extended; }
            set { m_Extended = value; }
        }
        public UInt32 Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }
        public UInt32 Mask
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_param_acceptance_filter_t.Size; }
        }
    }
    #endregion

    #region bus traffic
    /// <summary>
    /// Six traffic counters copied from a can_param_traffic_t. Nothing here checks that the receive
    /// and transmit counts add up to the totals.
    /// </summary>
    public struct BusTraffic
    {
        private UInt32 m_RcvMsgCnt;
        private UInt32 m_RcvBitCnt;
        private UInt32 m_XmtMsgCnt;
        private UInt32 m_XmtBitCnt;
        private UInt32 m_MsgCnt;
        private UInt32 m_BitCnt;

        internal BusTraffic(PcanApi.can_param_traffic_t traffic)
        {
            m_BitCnt = traffic.bitcnt;
            m_MsgCnt = traffic.msgcnt;
            m_RcvBitCnt = traffic.rcvbitcnt;
            m_RcvMsgCnt = traffic.rcvmsgcnt;
            m_XmtBitCnt = traffic.xmtbitcnt;
            m_XmtMsgCnt = traffic.xmtmsgcnt;
        }
        public UInt32 RcvMessageCount
        {
            get { return m_RcvMsgCnt; }
            set { m_RcvMsgCnt = value; }
        }
        public UInt32 RcvBitCount
        {
            get { return m_RcvBitCnt; }
            set { m_RcvBitCnt = value; }
        }
        public UInt32 XmtMessageCount
        {
            get { return m_XmtMsgCnt; }
            set { m_XmtMsgCnt = value; }
        }
        public UInt32 XmtBitCount
        {
            get { return m_XmtBitCnt; }
            set { m_XmtBitCnt = value; }
        }
        public UInt32 MessageCount
        {
            get { return m_MsgCnt; }
            set { m_MsgCnt = value; }
        }
        public UInt32 BitCnt
        {
            get { return m_BitCnt; }
            set { m_BitCnt = value; }
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_param_traffic_t.Size; }
        }
    }
    #endregion

    #region bus errors
    /// <summary>
    /// Error generation settings copied from the record. The record's ok_counter and error_counter
    /// become OkCounter and ErrorCounter.
    /// </summary>
    public struct BusErrorGeneration
    {
        private ErrorGenerationMode m_Mode;
        private UInt16 m_BitPosition;
        private UInt32 m_Id;
        private UInt16 m_GoodCounter;
        private UInt16 m_BadCounter;

        internal BusErrorGeneration(PcanApi.can_param_buserrorgeneration_t error)
        {
            m_Mode = error.mode;
            m_BitPosition = error.bit_pos;
            m_Id = error.id;
            m_GoodCounter = error.ok_counter;
            m_BadCounter = error.error_counter;
        }

        public ErrorGenerationMode Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }
        public UInt16 BitPosition
        {
            get { return m_BitPosition; }
            set { m_BitPosition = value; }
        }
        public UInt32 ID
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        public UInt16 OkCounter
        {
            get { return m_GoodCounter; }
            set { m_GoodCounter = value; }
        }
        public UInt16 ErrorCounter
        {
            get { return m_BadCounter; }
            set { m_BadCounter = value; }
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_param_buserrorgeneration_t.Size; }
        }
    }
    #endregion

    #region IRQ Timing
    /// <summary>
    /// Two interrupt limits, a count and a time, copied unchanged. No unit conversion happens here.
    /// </summary>
    public struct IrqTiming
    {
        private UInt32 m_CountLimit;
        private UInt32 m_TimeLimit;

        internal IrqTiming(PcanApi.can_param_irq_timing_t irqTiming)
        {
            m_CountLimit = irqTiming.count_limit;
            m_TimeLimit = irqTiming.time_limit;
        }

        public UInt32 CountLimit
        {
            get { return m_CountLimit; }
            set { m_CountLimit = value; }
        }
        public UInt32 TimeLimit
        {
            get { return m_TimeLimit; }
            set { m_TimeLimit = value; }
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_param_irq_timing_t.Size; }
        }
    }
    #endregion

    #region I/O Pins
    /// <summary>
    /// An index and value pair for one I/O pin, copied from a can_param_io_t with no range checks.
    /// </summary>
    public struct IoPins
    {
        private UInt32 m_Index;
        private UInt32 m_Value;

        internal IoPins(PcanApi.can_param_io_t ioPin)
        {
            m_Index = ioPin.index;
            m_Value = ioPin.value;
        }

        public UInt32 Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }
        public UInt32 Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_param_io_t.Size; }
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Pairs a Win32 event handle with a trigger mode. TriggerMode's Set is 0 and Pulse is 1.
    /// </summary>
    public struct Win32Event
    {
        public enum TriggerMode
        {
            Set = 0,
            Pulse
        }
        private UInt32 m_Handle;
        private TriggerMode m_Mode;

        internal Win32Event(PcanApi.can_param_event_t win32Event)
        {
            m_Handle = win32Event.handle;
            // The raw pulse value is cast without checking. Any value other than 0 or 1 gives a
            // TriggerMode that matches neither named member.
            m_Mode = (TriggerMode)win32Event.pulse;
        }
        public Int32 Handle
        {
            // The handle is stored unsigned and exposed signed. In the default unchecked context
            // both casts keep the same 32 bits: a stored 0xFFFFFFFF reads as -1, and setting -1
            // stores 0xFFFFFFFF.
            get { return (Int32)m_Handle; }
            set { m_Handle = (UInt32)value; }
        }
        public TriggerMode Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_param_event_t.Size; }
        }
    }

    /// <summary>
    /// Read-only description of one hardware entry. No property has a setter and the only
    /// constructor is internal, so outside code sees values that came from records, or the zeroed
    /// default.
    /// </summary>
    public struct AvailableHardware
    {
        private PcanDevice m_Device;
        private Byte m_Handle;
        private String m_Name;
        private UInt32 m_SubType;
        private UInt32 m_Channel;

        internal AvailableHardware(PcanApi.can_available_hardware_t hardware)
        {
            m_Device = hardware.device;
            m_Handle = hardware.hw;
            // The fixed-size name buffer is decoded as UTF-8 and NUL characters are trimmed from
            // both ends. The bytes for "ABC" followed by five zeros give "ABC", but a NUL in the
            // middle stays in the string.
            m_Name = System.Text.Encoding.UTF8.GetString(hardware.name).Trim('\0');
            m_SubType = hardware.subType;
            m_Channel = hardware.channel;
        }

        public PcanDevice Device
        {
            get { return m_Device; }
        }
        public Byte Handle
        {
            get { return m_Handle; }
        }
        public String Name
        {
            get { return m_Name; }
        }
        public UInt32 SubType
        {
            get { return m_SubType; }
        }
        public UInt32 Channel
        {
            get { return m_Channel; }
        }

        public static Int32 RecordSize
        {
            get { return PcanApi.can_available_hardware_t.Size; }
        }
    }
    #endregion
    #endregion
}
