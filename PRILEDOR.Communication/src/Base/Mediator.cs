/*
 * Parses frames received from a device network and runs a retry loop for outgoing messages.
 * LinkingResponse reads addressing and routing fields from fixed byte positions of a raw frame.
 * ReceivedResponse copies those fields into strings and a payload, and can check a trailing
 * two-byte CRC. Mediator keeps each pending message in a static dictionary keyed by its two-byte
 * message ID. Send registers a message and starts a one-shot timer; each firing resends it and
 * re-arms the timer until its entry leaves the dictionary or its retries run out, which raises a
 * timeout event.
 */
using System;
using System.Collections.Generic;
using PRILEDOR.Utils;
using PRILEDOR.Utils.Configuration;
using System.Threading;
using System.Configuration;
using PRILEDOR.Utils.Logs;
using PRILEDOR.Communication.Mensajes;

namespace PRILEDOR.Communication.Base
{
    /// <summary>
    /// Frame layout read here: byte 1 holds the flag, jumps and route fields, byte 2 the source, 3
    /// the destination, 4 the network, 5 to 7 the route, 8 the header, 9 and 10 the message ID, and
    /// 11 onward the data. Short or null frames read as zeros through ByteAt.
    /// </summary>
    public class LinkingResponse
    {
        /// <summary>
        /// Static, so one value is shared by every instance; IsForMe compares each frame's
        /// destination against it.
        /// </summary>
        public static byte MyAddress;
        public static byte MyNetWorAddress;
        byte lenght = 0x00;
        DataResponse data;
        byte[] dataReceived;
        public Errors Error = Errors.NoError;
        public byte Lenght { get { return lenght; } set { lenght = value; } }
        public bool Increment
        {
            get
            {
                // Bit 7 of byte 1; for a byte 0x9B this is set, so the result is true.
                int mask = ByteAt(1) & 0x80;
                return mask == 0x80;
            }
        }
        public int Jumps
        {
            get
            {
                int n = 0;
                try
                {
                    // Bits 3 to 6 shifted down, giving 0 to 15; for 0x9B, 0x9B & 0x78 = 0x18 and
                    // 0x18 / 8 = 3. A null or one-byte frame throws into the catch and yields 0.
                    n = (DataReceived[1] & 0x78) / 8;
                }
                catch
                {
                }
                return n;
            }
        }
        public int RouteNumber
        {
            // Low three bits, 0 to 7; for 0x9B this is 3.
            get { return ByteAt(1) & 0x7; }
        }
        public byte SourceAddress
        {
            get { return ByteAt(2); }
        }
        public byte DestinationAddress
        {
            get { return ByteAt(3); }
        }
        public byte NetworkNumber
        {
            get { return ByteAt(4); }
        }
        public Int16 NetwrokDeviceToshort
        {
            // BitConverter follows the platform byte order; on little-endian the network is the
            // low byte and the source the high one, so network 0x01 and source 0x05 give 0x0501 =
            // 1281.
            get { return BitConverter.ToInt16(new byte[] { this.NetworkNumber, this.SourceAddress }, 0); }
        }
        public byte[] Route
        {
            get { return new byte[] { ByteAt(5), ByteAt(6), ByteAt(7) }; }
        }
        private byte ByteAt(int index)
        {
            // Out-of-range or missing bytes read as 0 instead of throwing.
            return dataReceived != null && index < dataReceived.Length ? dataReceived[index] : (byte)0;
        }
        public DataResponse Data
        {
            get
            {
                // The same object is refilled from the current frame on every read. Frames under
                // 11 bytes leave it as it was, and Data is only replaced when payload bytes follow
                // byte 10, so an exact 11-byte frame keeps the earlier Data value.
                if (data == null)
                    data = new DataResponse();
                if (dataReceived != null && dataReceived.Length >= 11)
                {
                    data.Header = DataReceived[8];
                    data.MessageID = ArrayUtils.SubArray(DataReceived, 9, 2);
                    if (DataReceived.Length > 11)
                        data.Data = ArrayUtils.SubArray(DataReceived, 11);
                }
                return data;
            }
            set { data = value; }
        }
        public byte[] DataReceived
        {
            get { return dataReceived; }
            set { dataReceived = value; }
        }
        public bool IsForMe()
        {
            // With route 3, 2 jumps pass (3 > 2) and 3 jumps fail; route 0 accepts any jump count.
            if (DestinationAddress == MyAddress && (RouteNumber == 0 || RouteNumber > Jumps))
                return true;
            return false;
        }
        public bool IsForMe(byte address)
        {
            // Also requires the frame to come from the given source.
            if (SourceAddress == address && IsForMe())
                return true;
            return false;
        }
    }

    /// <summary>
    /// Flattened form of a LinkingResponse: the error and header become strings, and the raw frame
    /// and payload are kept as arrays.
    /// </summary>
    public class ReceivedResponse
    {
        private byte[] sent;
        private byte[] trama;
        private string error;
        private string header;
        private byte[] data;
        private byte source;
        private byte network;

        public byte[] Sent { get { return sent; } set { sent = value; } }
        public byte[] Trama { get { return trama; } set { trama = value; } }
        public string Error { get { return error; } set { error = value; } }
        public string Header { get { return header; } set { header = value; } }
        public byte[] Data { get { return data; } set { data = value; } }
        public byte Source { get { return source; } set { source = value; } }
        public byte Network { get { return network; } set { network = value; } }
        public Int16 NetworkDeviceToShort
        {
            get { return BitConverter.ToInt16(new byte[] { Network, Source }, 0); }
        }

        public static ReceivedResponse GetDataResponse(LinkingResponse resp)
        {
            ReceivedResponse response = new ReceivedResponse();
            if (resp != null)
            {
                response.Source = resp.SourceAddress;
                response.Network = resp.NetworkNumber;
                response.Trama = resp.DataReceived;
                response.Error = resp.Error.ToString();
                // Each resp.Data read re-parses the frame, so header and payload come from the
                // same bytes.
                response.Header = resp.Data.Header.ToString();
                response.Data = resp.Data.Data;
            }
            return response;
        }
        public static ReceivedResponse GetDataResponseWithCRC(LinkingResponse resp)
        {
            ReceivedResponse response = new ReceivedResponse();
            if (resp != null)
            {
                response.Source = resp.SourceAddress;
                response.Network = resp.NetworkNumber;
                response.Trama = resp.DataReceived;
                response.Error = resp.Error.ToString();
                response.Header = resp.Data.Header.ToString();
                // Fewer than two bytes leaves no room for the CRC, so the result is failed with an
                // empty payload.
                if (resp.Data.Data == null || resp.Data.Data.Length < 2)
                {
                    response.Data = new byte[0];
                    response.Error = Errors.CRCFailed.ToString();
                    return response;
                }
                // The last two bytes are the CRC: with 5 data bytes, the first 3 are the payload
                // and bytes 3 and 4 must equal crc[0] and crc[1]. On a match, the error copied
                // from resp is kept.
                response.Data = new byte[resp.Data.Data.Length - 2];
                Array.Copy(resp.Data.Data, response.Data, resp.Data.Data.Length - 2);
                byte[] crc = CRC16.Get(response.Data);
                if (crc[0] != resp.Data.Data[resp.Data.Data.Length - 2] || crc[1] != resp.Data.Data[resp.Data.Data.Length - 1])
                    response.Error = Errors.CRCFailed.ToString();
            }
            return response;
        }
    }

    /// <summary>
    /// Turns each send into a timer-driven loop of transmissions. Replies and timeouts reach
    /// callers later, timeouts through OnReceivedAsyncResponse.
    /// </summary>
    public abstract class Mediator
    {
        public delegate void ReceivedAsyncResponse(ReceivedResponse response);
        public event ReceivedAsyncResponse OnReceivedAsyncResponse;
        private Communicator communicator;
        public LinkingResponse LastResponse = null;
        public byte ACKHeader;

        public Communicator Communicator { get { return communicator; } set { communicator = value; } }
        /// <summary>
        /// Both values are read from configuration again on every access.
        /// </summary>
        public byte TryTimes { get { return Convert.ToByte(Setting.GetConfiguration("TryTimes")); } }
        public int Timeout { get { return Convert.ToInt32(Setting.GetConfiguration("Timeout")); } }

        public static System.Configuration.Configuration config
        {
            // Opens the executable's configuration anew on each access, and section reads through
            // it each time.
            get { return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None); }
        }
        public static RouteSection section
        {
            get { return ((RouteSection)config.GetSection("customRoutes")); }
        }
        public static void LoadDevices()
        {
            if (section == null)
                return;
            // A later route with the same key replaces the earlier one.
            foreach (Route dev in section.Routes)
            {
                if (Routes.ContainsKey(dev.NetworkDeviceToShort))
                    Routes[dev.NetworkDeviceToShort] = dev;
                else
                    Routes.Add(dev.NetworkDeviceToShort, dev);
            }
        }
        public ReceivedResponse Send(LinkingMessage msg, byte tryTimes, byte seguidilla)
        {
            // The pending messages are shared with the timer and reception threads: every use of
            // them takes this lock, and the timer is assigned before its first firing can run.
            lock (messagesWaitingResponse)
            {
                // Resending an id that is already pending keeps its original retry settings, and
                // stops its retry timer so that only the new one goes on.
                if (!messagesWaitingResponse.ContainsKey(BitConverter.ToInt16(msg.Data.MessageID, 0)))
                {
                    messagesWaitingResponse.Add(BitConverter.ToInt16(msg.Data.MessageID, 0), msg);
                    msg.TryTimes = tryTimes;
                    msg.Seguidilla = seguidilla;
                }
                else if (messagesWaitingResponse[BitConverter.ToInt16(msg.Data.MessageID, 0)].Timer != null)
                    messagesWaitingResponse[BitConverter.ToInt16(msg.Data.MessageID, 0)].Timer.Dispose();
                // Due time 0 makes the first firing run at once on a thread-pool thread, so the
                // first transmission happens in Timer_Elapsed. Period Infinite makes it one-shot;
                // Timer_Elapsed re-arms it.
                msg.Timer = new Timer((_) => Timer_Elapsed(BitConverter.ToInt16(msg.Data.MessageID, 0)), null, 0, System.Threading.Timeout.Infinite);
            }
            // Returned before anything is sent; NoError here means only that the message was
            // queued.
            ReceivedResponse resp = new ReceivedResponse();
            resp.Sent = msg.DataToSend;
            resp.Error = Errors.NoError.ToString();
            return resp;
        }
        public ReceivedResponse Send(LinkingMessage msg)
        {
            // The retry count comes from configuration, while the burst count is kept from the
            // message.
            return Send(msg, TryTimes, msg.Seguidilla);
        }

        private void Timer_Elapsed(Int16 msgID)
        {
            ReceivedResponse timeoutResponse = null;
            lock (messagesWaitingResponse)
            {
                // An ID no longer in the dictionary makes this firing do nothing and arm no new
                // timer, which ends the loop.
                if (messagesWaitingResponse.ContainsKey(msgID))
                {
                    LinkingMessage msg = messagesWaitingResponse[msgID];
                    try
                    {
                        msg.Timer.Dispose();
                    }
                    catch { }
                    msg.Try++;
                    // With TryTimes 3 and Try at 0 when queued, firings raise Try to 1, 2 and 3
                    // and send each time; the fourth raises it to 4 and gives up.
                    if (msg.TryTimes - (msg.Try) < 0)
                    {
                        messagesWaitingResponse.Remove(BitConverter.ToInt16(msg.Data.MessageID, 0));
                        // Only messages that expect a reply raise the timeout event.
                        if (msg.WaitResponse)
                        {
                            ReceivedResponse resp = new ReceivedResponse();
                            resp.Sent = msg.DataToSend;
                            resp.Error = Errors.Timeout.ToString();
                            resp.Network = msg.NetworkAddress;
                            resp.Source = msg.DestinationAddress;
                            File.Log4Info(GetType(), String.Format("{0}: TIMEOUT MSG ID: {1}, HEADER: {2}, TRY: {3}", DateTime.Now, BitConverter.ToInt16(msg.Data.MessageID, 0), msg.Data.Header, msg.Try));
                            timeoutResponse = resp;
                        }
                    }
                    else
                    {
                        File.Log4Info(GetType(), String.Format("{0}: SEND MSG ID: {1}, HEADER: {2}, TRY: {3}", DateTime.Now, BitConverter.ToInt16(msg.Data.MessageID, 0), msg.Data.Header, msg.Try));
                        // Sends Seguidilla copies per round with 100 ms before each copy after the
                        // first. The sleeps run inside the lock, so other sends and firings wait;
                        // with Seguidilla 0 nothing is sent but the timer is still re-armed.
                        for (int i = msg.Seguidilla; i > 0; i--)
                        {
                            if(i < msg.Seguidilla)
                                Thread.Sleep(100);
                            try
                            {
                                Communicator.SendMessage(msg);
                            }
                            catch (Exception exc)
                            {
                                // A failed copy is logged and a reconnect is tried; the remaining
                                // copies still go out, and Try is not changed.
                                File.Log4Error(GetType(), "Error en el envio del mensaje.", exc);
                                try
                                {
                                    Communicator.ReConnect();
                                }
                                catch (Exception excc)
                                {
                                    File.Log4Error(GetType(), "Error en la re conexion.", excc);
                                }
                            }                        
                        }
                        // The next round waits three times the message's own Timeout in
                        // milliseconds, not Mediator.Timeout.
                        msg.Timer = new Timer((_) => Timer_Elapsed(BitConverter.ToInt16(msg.Data.MessageID, 0)), null, msg.Timeout * 3, System.Threading.Timeout.Infinite);
                    }
                }
            }
            // Raised outside the lock, so that a subscriber waiting on another thread that sends
            // cannot block it, and only when there is a subscriber.
            if (timeoutResponse != null && OnReceivedAsyncResponse != null)
                OnReceivedAsyncResponse(timeoutResponse);
        }
        /// <summary>
        /// Static, so pending messages are shared by all Mediator instances and threads; the key is
        /// the two MessageID bytes read as an Int16.
        /// </summary>
        public static Dictionary<Int16, LinkingMessage> messagesWaitingResponse = new Dictionary<Int16, LinkingMessage>();
        public static Dictionary<Int16, Int16> lastResponses = new Dictionary<Int16, Int16>();
        /// <summary>
        /// Filled by LoadDevices, keyed by each route's NetworkDeviceToShort.
        /// </summary>
        internal static Dictionary<Int16, Route> Routes = new Dictionary<Int16, Route>();

    }

    /// <summary>
    /// Stored in ReceivedResponse.Error as their names through ToString.
    /// </summary>
    public enum Errors
    {
        NoError,
        Timeout,
        IncorrectResponse,
        IncomingFromNotRegistredDevice,
        CRCFailed
    }
}
