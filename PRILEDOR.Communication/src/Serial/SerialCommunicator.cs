/*
 * Sends LinkingMessage frames over a serial port and turns received bytes into LinkingResponse
 * objects. The port, the receive buffer and the receive timer are static, so all instances share
 * them. SendMessage opens the port if needed, clears the buffer and writes the frame.
 * Adapter_DataReceived adds incoming bytes to the buffer and restarts a 200 ms one-shot timer.
 * When the line stays quiet for that long, the timer calls ReceiveMessage, which reads a
 * length-prefixed frame from the buffer and raises OnDataReceived with the result.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using PRILEDOR.Communication.Base;
using PRILEDOR.Communication.Mensajes;
using PRILEDOR.Utils.Logs;
using PRILEDOR.Utils.Converters;

namespace PRILEDOR.Communication.Serial
{
    public class SerialCommunicator : Communicator
    {

        private string commPort;

        /// <summary>
        /// When the port name changes, the current port is closed and dropped, so the next
        /// GetSerialPort call opens the new one. Failures, such as a null Adapter, are ignored.
        /// </summary>
        public string CommPort { get { return commPort; } set { if (commPort != value) { try { Adapter.Close(); Adapter.Dispose(); Adapter = null; } catch { } } commPort = value; } }

        public int BaudRate { get; set; }

        public int DataBits { get; set; }

        public string Parity { get; set; }

        public string StopBit { get; set; }

        public int ReadTimeout { get; set; }

        public event DataReceived OnDataReceived;

        /// <summary>
        /// The quiet period in milliseconds after the last received byte before the buffer is
        /// treated as one complete reply.
        /// </summary>
        static int timerRecepcionInterval = 200;

        static Timer timerRecepcion;

        static List<byte> buffer = new List<byte>();

        /// <summary>
        /// The port is static, so every SerialCommunicator instance shares one port object.
        /// </summary>
        private static SerialPort adapter;

        public SerialPort Adapter { get { return adapter; } set { adapter = value; } }

        public void Connect()
        {
            Adapter = GetSerialPort();
        }

        public override void SendMessage(LinkingMessage msg)
        {
            // Clearing before writing drops leftover bytes, so the next reply starts at its length
            // byte. The buffer is locked wherever it is used: the serial, reception and retry
            // threads all reach it.
            lock (buffer)
                buffer.Clear();
            msg.SourceAddress = MyAddress;
            Adapter = GetSerialPort();            
            // Only msg.Lenght bytes of DataToSend are written.
            Adapter.Write(msg.DataToSend, 0, msg.Lenght);
            Utils.Logs.File.Log4Info(GetType(), ArrayConverters.ToString(msg.DataToSend));
        }

        /// <summary>
        /// Reads one frame whose first byte is its total length, counting itself. For example, a
        /// buffer of 04 A1 B2 C3 gives a length of 4 and DataReceived 04 A1 B2 C3. If the buffer is
        /// empty or too short, GetFromBuffer throws and the error becomes Timeout.
        /// </summary>
        public override LinkingResponse ReceiveMessage()
        {
            LinkingResponse response = new LinkingResponse();
            response.Error = Errors.IncorrectResponse;
            lock (buffer)
            {
                try
                {
                    response.Lenght = GetFromBuffer();
                    response.DataReceived = new byte[response.Lenght];
                    response.DataReceived[0] = response.Lenght;
                    // Bytes after the frame stay in the buffer until the next SendMessage clears
                    // it.
                    for (int i = 1; i < response.Lenght; i++)
                        response.DataReceived[i] = GetFromBuffer();
                    response.Error = Errors.NoError;
                    Utils.Logs.File.Log4Info(GetType(), ArrayConverters.ToString(response.DataReceived));
                }
                catch

                {
                    Utils.Logs.File.Log4Error(GetType(), ArrayConverters.ToString(response.DataReceived));
                    response.Error = Errors.Timeout;
                }
            }
            return response;
        }

        /// <summary>
        /// Takes the first byte off the front of the buffer. It throws ArgumentOutOfRangeException
        /// when the buffer is empty, and ReceiveMessage relies on this to detect a short frame.
        /// Callers must hold the buffer lock.
        /// </summary>
        private byte GetFromBuffer()
        {
            byte ret = buffer[0];
            buffer.RemoveAt(0);
            return ret;
        }

        /// <summary>
        /// Close leaves the port not open, so GetSerialPort creates and opens a new one. Close
        /// errors, such as a null Adapter, are ignored.
        /// </summary>
        public override void ReConnect()
        {
            try
            {
                Close();
            }
            catch { }
            GetSerialPort();
        }

        public override void Close()
        {
            Adapter.Close();
        }

        private SerialPort GetSerialPort()
        {
            
            // A new port is built both when none exists and when the current one has been closed.
            if (Adapter == null || !Adapter.IsOpen)
            {
                // When Adapter is null this throws and the catch ignores it.
                try { Adapter.Dispose(); }
                catch { }
                try
                {
                    // CommPort holds only the port number; for example, "3" opens COM3.
                    Adapter = new SerialPort("COM" + CommPort);                    
                    Adapter.BaudRate = BaudRate;
                    Adapter.DataBits = DataBits;
                    // An unrecognized parity or stop-bit string leaves SerialPort's default value
                    // unchanged.
                    switch (Parity)
                    {
                        case "Even":
                            Adapter.Parity = System.IO.Ports.Parity.Even;
                            break;
                        case "Mark":
                            Adapter.Parity = System.IO.Ports.Parity.Mark;
                            break;
                        case "None":
                            Adapter.Parity = System.IO.Ports.Parity.None;
                            break;
                        case "Odd":
                            Adapter.Parity = System.IO.Ports.Parity.Odd;
                            break;
                        case "Space":
                            Adapter.Parity = System.IO.Ports.Parity.Space;
                            break;
                        default:
                            break;
                    }
                    switch (StopBit)
                    {
                        case "None":
                            Adapter.StopBits = System.IO.Ports.StopBits.None;
                            break;
                        case "One":
                            Adapter.StopBits = System.IO.Ports.StopBits.One;
                            break;
                        case "OnePointFive":
                            Adapter.StopBits = System.IO.Ports.StopBits.OnePointFive;
                            break;
                        case "Two":
                            Adapter.StopBits = System.IO.Ports.StopBits.Two;
                            break;
                        default:
                            break;
                    }
                    Adapter.ReadTimeout = ReadTimeout;
                    // Set to 1 so that DataReceived fires as soon as any byte arrives.
                    Adapter.ReceivedBytesThreshold = 1;
                    // The handler is attached to each new port object, so the receive path runs
                    // for whichever port is currently open.
                    Adapter.DataReceived += new SerialDataReceivedEventHandler(Adapter_DataReceived);
                    Adapter.Open();

                }
                catch (Exception ex)
                {
                    Utils.Logs.File.Log4Error(GetType(), "Error en la configuración del puerto serie.", ex);
                    // The caught exception is only logged; the exception thrown here carries just
                    // the message.
                    throw new Exception("Error en la configuración del puerto serie.");
                }
            }
            return Adapter;
        }
        
        void Adapter_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Disposing the pending timer restarts the quiet period, so a reply that arrives
                // in several bursts is read only once, 200 ms after its last byte.
                if (timerRecepcion != null)
                    timerRecepcion.Dispose();
                
                lock (buffer)
                    while (Adapter.BytesToRead > 0)
                        buffer.Add(Convert.ToByte(Adapter.ReadByte()));
                // A one-shot timer with no period, because Timeout.Infinite disables repeating.
                timerRecepcion = new Timer((_) => timerRecepcion_Elapsed(), null, timerRecepcionInterval, Timeout.Infinite);
            }
            catch { }
        }

        void timerRecepcion_Elapsed()
        {
            // Runs on a timer thread. Handlers of OnDataReceived get the result on that thread,
            // including Timeout results.
            OnDataReceived(ReceiveMessage());
        }

    }
}
