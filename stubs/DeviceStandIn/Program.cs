// Stand-in for the radio units (Mirror II / III boards) at the far end of the serial line: a
// device, not rebuilt. It opens the unit's end of a socat pty pair and answers the PC's frames
// from the Headers catalogue, for the unit addresses given on its command line.
//   dotnet DeviceStandIn.dll <port> <unit> [<unit> ...] [--alarma]
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using PRILEDOR.Communication.Base;
using PRILEDOR.Communication.Mensajes;
using PRILEDOR.Utils.Converters;

namespace DeviceStandIn
{
    class Program
    {
        static SerialPort port;

        static void Main(string[] args)
        {
            bool alarma = args.Contains("--alarma");
            List<byte> units = args.Skip(1).Where(a => a != "--alarma").Select(byte.Parse).ToList();
            Dictionary<byte, byte[]> lastPayload = new Dictionary<byte, byte[]>();

            port = new SerialPort(args[0]);
            port.ReadTimeout = SerialPort.InfiniteTimeout;
            port.Open();
            Console.WriteLine("Unidades {0} en {1}", string.Join(", ", units), args[0]);

            while (true)
            {
                byte[] frame = new byte[port.ReadByte()];
                frame[0] = (byte)frame.Length;
                for (int i = 1; i < frame.Length; i++)
                    frame[i] = (byte)port.ReadByte();
                Console.WriteLine("RX " + ArrayConverters.ToString(frame));
                if (frame.Length < 11 || !units.Contains(frame[3]))
                    continue;

                byte header = frame[8];
                byte[] payload = frame.Skip(11).ToArray();
                AbstractHeader request = Find(header);
                lastPayload[header] = payload;
                if (request == null || request.ExpectedHeaderResponse == 0)
                    continue;

                byte expected = request.ExpectedHeaderResponse;
                byte[] data = lastPayload.ContainsKey(expected) ? lastPayload[expected] : new byte[Find(expected).Lenght];
                Send(frame[3], frame[2], frame[4], expected, new[] { frame[9], frame[10] }, data);

                if (alarma)
                {
                    alarma = false;
                    Thread.Sleep(400);
                    Send(frame[3], frame[2], frame[4], Headers.GetHeader("Alarma").Header, BitConverter.GetBytes((short)500), new byte[Headers.GetHeader("Alarma").Lenght]);
                }
            }
        }

        /// <summary>
        /// The first catalogue entry with this header byte.
        /// </summary>
        static AbstractHeader Find(byte header)
        {
            return Headers.HeaderList.Values.FirstOrDefault(h => h.Header == header);
        }

        /// <summary>
        /// Length, control byte (no hops), source, destination, network, route 0-0-0, header, ID
        /// and payload.
        /// </summary>
        static void Send(byte source, byte destination, byte network, byte header, byte[] id, byte[] data)
        {
            List<byte> frame = new List<byte> { 0, 128, source, destination, network, 0, 0, 0, header, id[0], id[1] };
            frame.AddRange(data);
            frame[0] = (byte)frame.Count;
            port.Write(frame.ToArray(), 0, frame.Count);
            Console.WriteLine("TX " + ArrayConverters.ToString(frame.ToArray()));
        }
    }
}
