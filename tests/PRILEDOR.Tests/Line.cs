using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using PRILEDOR.Communication;
using PRILEDOR.Communication.Base;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PRILEDOR.Tests
{
    /// <summary>
    /// A socat pty pair stands for the cable: MediatorImpl opens COM8 (CommPort 8), the test reads
    /// and writes the unit's end, unit8.
    /// </summary>
    public sealed class Line : IDisposable
    {
        readonly Process socat;
        readonly SerialPort unit;
        public MediatorImpl Mediator;
        public readonly List<ReceivedResponse> Events = new List<ReceivedResponse>();

        public Line()
        {
            // Serial events, reception timers and retries all run on the thread pool.
            ThreadPool.SetMinThreads(16, 16);
            // Links left by an earlier run's socat would point at ptys that are gone.
            File.Delete("COM8");
            File.Delete("unit8");
            socat = Process.Start("socat", "pty,raw,echo=0,link=COM8 pty,raw,echo=0,link=unit8");
            while (!File.Exists("COM8") || !File.Exists("unit8"))
                Thread.Sleep(20);
            unit = new SerialPort("unit8") { ReadTimeout = 3000 };
            unit.Open();
            Mediator = new MediatorImpl();
            Mediator.OnReceivedAsyncResponseImpl += Collect;
        }

        public void Collect(ReceivedResponse response)
        {
            lock (Events)
                Events.Add(response);
        }

        /// <summary>
        /// Drops what earlier tests left pending, so that no retry of theirs reaches this one.
        /// </summary>
        public void Reset()
        {
            lock (Communication.Base.Mediator.messagesWaitingResponse)
                Communication.Base.Mediator.messagesWaitingResponse.Clear();
            Thread.Sleep(150);
            unit.DiscardInBuffer();
            lock (Events)
                Events.Clear();
        }

        public static Route Route(byte device)
        {
            return Communication.Base.Mediator.section.Routes.Cast<Route>().First(r => r.Device == device);
        }

        public byte[] Read()
        {
            byte[] frame = new byte[unit.ReadByte()];
            frame[0] = (byte)frame.Length;
            for (int i = 1; i < frame.Length; i++)
                frame[i] = (byte)unit.ReadByte();
            return frame;
        }

        /// <summary>
        /// Writes a frame from the unit to MyAddress 1 on network 1, and waits past the 200 ms
        /// quiet gap after which MediatorImpl handles it.
        /// </summary>
        public void Write(byte source, byte header, byte[] id, params byte[] data)
        {
            byte[] frame = new byte[] { (byte)(11 + data.Length), 128, source, 1, 1, 0, 0, 0, header, id[0], id[1] }.Concat(data).ToArray();
            unit.Write(frame, 0, frame.Length);
            Thread.Sleep(450);
        }

        /// <summary>
        /// The events raised so far, once there are at least count of them or 3 s have passed.
        /// </summary>
        public List<ReceivedResponse> Raised(int count = 0)
        {
            for (int i = 0; i < 60 && Events.Count < count; i++)
                Thread.Sleep(50);
            lock (Events)
                return Events.ToList();
        }

        public void Dispose()
        {
            Mediator.Disconnect();
            unit.Close();
            socat.Kill();
        }
    }

    [CollectionDefinition("Line")]
    public class LineCollection : ICollectionFixture<Line>
    {
    }
}
