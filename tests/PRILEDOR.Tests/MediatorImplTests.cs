/*
 * Tests MediatorImpl over the shared Line fixture, which is a pty pair with the test at the unit's
 * end. Each test sends requests and reads the exact frames the unit receives, or writes unit
 * frames and checks the events MediatorImpl raises. A frame holds length, control byte, source,
 * destination, network, three route bytes, header, two ID bytes and payload. The control byte is
 * 128 with no hops and rises with each hop. The routes, timeouts and seguidilla counts come from
 * the configuration and routing files MediatorImpl loads. The test's own constructor calls Reset,
 * so retries and events left by an earlier test do not reach the next one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using PRILEDOR.Communication;
using PRILEDOR.Communication.Base;
using PRILEDOR.Communication.Mensajes;
using Xunit;

namespace PRILEDOR.Tests
{
    [Collection("Line")]
    public class MediatorImplTests
    {
        readonly Line line;

        /// <summary>
        /// xUnit builds a new instance for each test, so Reset runs before every test on the one
        /// shared line.
        /// </summary>
        public MediatorImplTests(Line line)
        {
            this.line = line;
            line.Reset();
        }

        /// <summary>
        /// Two ID bytes as BitConverter gives them, low byte first here: 700 = 2 × 256 + 188 gives
        /// 188, 2.
        /// </summary>
        static byte[] Id(short id)
        {
            return BitConverter.GetBytes(id);
        }

        [Fact]
        public void RequestToRoutedUnitIsFramedWithHopsRouteHeaderIdAndPayload()
        {
            line.Mediator.SendCommand(Line.Route(6), 1, 2, true);
            // The ID of the message just sent is taken as one less than the current counter.
            byte[] id = Id((short)(DataMessage.CurrentMessageID - 1));

            // 2 hops: 128 + 9 × 2 = 146; relays 1 and 2 pack as 2 × 4 + 1 = 9.
            byte[] frame = { 12, 146, 1, 6, 1, 4, 7, 0, 0x02, id[0], id[1], 9 };
            // Route bytes 4, 7, 0 are route 6's path, and 0x02 is the command header.
            Assert.Equal(frame, line.Read());
            // Route 6 sends two copies in a row (seguidilla 2).
            Assert.Equal(frame, line.Read());

            line.Mediator.SendLecturaConfiguracionSalidaIndividual(Line.Route(5), 3);
            id = Id((short)(DataMessage.CurrentMessageID - 1));
            // Route 5 has no hops: control 128 and route bytes 0, 0, 0, with the output number 3
            // as payload.
            Assert.Equal(new byte[] { 12, 128, 1, 5, 1, 0, 0, 0, 0x23, id[0], id[1], 3 }, line.Read());
        }

        [Fact]
        public void ReplyWithPendingIdAndExpectedHeaderRaisesOneEvent()
        {
            line.Mediator.SendStatusLecture(Line.Route(5));
            byte[] request = line.Read();
            byte[] id = { request[9], request[10] };

            // The ID matches the pending request, but the header is not the one it expects, so
            // nothing is raised.
            line.Write(5, Headers.GetHeader("Estados de Salidas").Header, id, 7);
            Assert.Empty(line.Raised());

            line.Write(5, Headers.GetHeader("Estados de Entradas y Salidas").Header, id, 3, 4);
            // The second identical reply finds nothing pending, so only one event is raised.
            line.Write(5, Headers.GetHeader("Estados de Entradas y Salidas").Header, id, 3, 4);
            ReceivedResponse response = Assert.Single(line.Raised(1));
            Assert.Equal("NoError", response.Error);
            // Header is reported as a decimal string.
            Assert.Equal("52", response.Header);
            Assert.Equal(5, response.Source);
            Assert.Equal(new byte[] { 3, 4 }, response.Data);
        }

        [Fact]
        public void UnansweredRequestIsSentTryTimesWithItsSeguidillaThenTimesOutOnce()
        {
            // Reconnect has to subscribe again the handler that Disconnect removed.
            line.Mediator.Disconnect();
            Assert.True(line.Mediator.Reconnect());
            Stopwatch watch = Stopwatch.StartNew();
            line.Mediator.SendStatusLecture(Line.Route(6));

            // TryTimes 2, seguidilla 2: two copies per try, tries 3 × Timeout (900 ms) apart.
            List<long> sent = new List<long>();
            // Four frames arrive: two tries of two copies each.
            for (int i = 0; i < 4; i++)
            {
                line.Read();
                sent.Add(watch.ElapsedMilliseconds);
            }
            // The first gap is between copies of one try, and the second is the wait before the
            // next try.
            Assert.InRange(sent[1] - sent[0], 80, 500);
            Assert.InRange(sent[2] - sent[1], 700, 1500);

            Thread.Sleep(1500);
            ReceivedResponse response = Assert.Single(line.Raised());
            Assert.Equal("Timeout", response.Error);
            Assert.Equal(6, response.Source);
            // The unit's read timeout is 3 s, so this shows no fifth copy was sent after the tries
            // ran out.
            Assert.Throws<TimeoutException>(() => line.Read());

            // Disconnected while a request is pending: its timeout finds no subscriber and raises
            // nothing, instead of bringing the process down.
            line.Mediator.SendStatusLecture(Line.Route(6));
            line.Read();
            line.Mediator.Disconnect();
            Thread.Sleep(2500);
            // The only event is still the earlier Timeout; the request pending at Disconnect
            // raised nothing.
            Assert.Single(line.Raised());
            // Reconnect restores the subscription for the tests that follow.
            Assert.True(line.Mediator.Reconnect());
        }

        [Fact]
        public void RequestsSentFromSeveralThreadsAtOnceLeaveWholeFramesAndNothingPending()
        {
            // Four callers at once, while the retry timers send and drop the same pending messages.
            List<Thread> senders = Enumerable.Range(0, 4).Select(t => new Thread(() =>
            {
                // IDs 3000 + 100 × t + i never collide across threads, because i stays below 100.
                for (int i = 0; i < 50; i++)
                    line.Mediator.SendAck(Line.Route(5), Id((short)(3000 + 100 * t + i)));
            })).ToList();
            senders.ForEach(sender => sender.Start());
            senders.ForEach(sender => sender.Join());

            HashSet<short> ids = new HashSet<short>();
            for (int i = 0; i < 200; i++)
            {
                // Each read must start on a length byte and carry the ACK header at byte 8, so
                // interleaved frames would fail here.
                byte[] frame = line.Read();
                Assert.Equal(Headers.GetHeader("ACK").Header, frame[8]);
                ids.Add(BitConverter.ToInt16(frame, 9));
            }
            // 200 reads with 200 distinct IDs means each ACK was sent once, with none lost or
            // duplicated.
            Assert.Equal(200, ids.Count);
            Thread.Sleep(1500);
            // After the waiting time passes, no sent message is still pending.
            Assert.Empty(Mediator.messagesWaitingResponse);
        }

        [Fact]
        public void AlarmsAreAcknowledgedAndRaisedOncePerMessageId()
        {
            byte alarma = Headers.GetHeader("Alarma").Header;
            byte ack = Headers.GetHeader("ACK").Header;

            // Unit 5 is registered only by the customRoutes section that MediatorImpl() reads.
            line.Write(5, alarma, Id(700), 1, 2, 3, 4, 5);
            // The ACK reuses the alarm's ID (700 as 188, 2) and has no payload: length 11.
            Assert.Equal(new byte[] { 11, 128, 1, 5, 1, 0, 0, 0, ack, 188, 2 }, line.Read());
            // The unit sends the alarm again once the first ACK is no longer pending (3 × Timeout).
            Thread.Sleep(1000);
            // The repeated alarm with the same ID is acknowledged again but does not raise a
            // second event.
            line.Write(5, alarma, Id(700), 1, 2, 3, 4, 5);
            Assert.Equal(new byte[] { 11, 128, 1, 5, 1, 0, 0, 0, ack, 188, 2 }, line.Read());
            line.Write(5, Headers.GetHeader("Emergencia Médica").Header, Id(701), 0, 0, 0, 0, 0);
            line.Read();

            line.Write(77, Headers.GetHeader("Sensor 24 horas").Header, Id(702), 0, 0, 0, 0, 0);
            // Unit 77 has no route, yet its report is acknowledged with its own ID, 702 as 190, 2.
            Assert.Equal(new byte[] { 11, 128, 1, 77, 1, 0, 0, 0, ack, 190, 2 }, line.Read());

            List<ReceivedResponse> raised = line.Raised(3);
            // Three events: the first alarm, the medical emergency, and unit 77's report flagged
            // as not registered.
            Assert.Equal(new[] { "NoError", "NoError", "IncomingFromNotRegistredDevice" }, raised.Select(r => r.Error));
            Assert.Equal(new[] { "53", "59", "60" }, raised.Select(r => r.Header));
            // The raised data is the payload after the header and ID.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, raised[0].Data);
        }

        [Fact]
        public void ConfigurationReportsAreAcknowledgedAndTheirCrcChecked()
        {
            byte header = Headers.GetHeader("Configuración Entradas Mirror II").Header;
            byte[] data = { 1, 5, 0x21, 6, 0x42, 7, 0x13 };

            // CRC-16/MODBUS of the data is 0xF354, sent low byte first.
            line.Write(5, header, Id(800), data.Concat(new byte[] { 0x54, 0xF3 }).ToArray());
            // A report whose CRC matches is acknowledged.
            Assert.Equal(Headers.GetHeader("ACK").Header, line.Read()[8]);
            // The same two CRC bytes in swapped order fail the check.
            line.Write(5, header, Id(801), data.Concat(new byte[] { 0xF3, 0x54 }).ToArray());
            // The report with a failed CRC is still acknowledged, since a frame is read here.
            line.Read();
            line.Write(5, Headers.GetHeader("Proceso Completado").Header, Id(802));
            line.Read();
            line.Write(5, Headers.GetHeader("Error RX Marx").Header, Id(803));

            List<ReceivedResponse> raised = line.Raised(4);
            Assert.Equal(new[] { "NoError", "CRCFailed", "NoError", "NoError" }, raised.Select(r => r.Error));
            Assert.Equal(data, raised[0].Data);
            Assert.Equal(new[] { "21", "21", "58", "57" }, raised.Select(r => r.Header));
            // No frame follows Error RX Marx: it is raised but not acknowledged.
            Assert.Throws<TimeoutException>(() => line.Read());
        }

        [Fact]
        public void AddressAssignmentTakesItsHopsFromTheRoutingFile()
        {
            // The test takes the destination of this request from the frame it checks.
            line.Mediator.SendAddressAssigner(1, 6);
            byte[] id = Id((short)(DataMessage.CurrentMessageID - 1));

            // Routing.xml routes 255 through 2 and 3; a unit listed twice before it does not stop
            // the file's loading.
            Assert.Equal(new byte[] { 12, 146, 1, 255, 1, 2, 3, 0, 0xfd, id[0], id[1], 6 }, line.Read());
        }

        [Fact]
        public void AltaControlCarriesTheControlAddressAndFlags()
        {
            // The address string is stored as four bytes, and the flags are combined into one
            // properties byte.
            Control control = new Control { DireccionToString = "10.1.2.3", Habilitado = true, Luces = true, Perdido = true };
            Assert.Equal("10.1.2.3", control.DireccionToString);
            line.Mediator.SendAltaControl(Line.Route(5), control);
            // The payload is the four address bytes and then 0x15, the byte for Habilitado, Luces
            // and Perdido.
            Assert.Equal(new byte[] { 10, 1, 2, 3, 0x15 }, line.Read().Skip(11).ToArray());

            control.Luces = false;
            control.Registrado = true;
            line.Mediator.SendBajaControl(Line.Route(5), control);
            byte[] frame = line.Read();
            Assert.Equal(Headers.GetHeader("Baja Control").Header, frame[8]);
            // From 0x15 to 0x31, Luces removes 0x04 and Registrado adds 0x20.
            Assert.Equal(new byte[] { 10, 1, 2, 3, 0x31 }, frame.Skip(11).ToArray());

            control.Registrado = false;
            // As asserted, clearing Registrado leaves Properties at 0xff, and setting it again
            // gives 0x20 alone.
            Assert.Equal(0xff, control.Properties);
            Assert.False(control.Registrado);
            control.Registrado = true;
            Assert.True(control.Registrado);
            Assert.Equal(0x20, control.Properties);
        }

        [Fact]
        public void StartsFromAListOfRoutesAndReconnectsAndReloads()
        {
            Route route = new Route { Network = 1, Device = 12, Path = new byte[] { 0, 0, 0 }, Ack = true, Enabled = true };
            // This mediator is built from an explicit route list instead of the configuration
            // section, and it opens the same port as the fixture's mediator.
            MediatorImpl mediator = new MediatorImpl(new List<Route> { route });
            mediator.OnReceivedAsyncResponseImpl += line.Collect;
            try
            {
                line.Write(12, Headers.GetHeader("Alarma Domiciliaria").Header, Id(900), 0, 0, 0, 0, 0);
                line.Read();
                // Unit 12 is known only through the list, and its alarm is raised without error.
                Assert.Equal("NoError", Assert.Single(line.Raised(1)).Error);

                mediator.Disconnect();
                Assert.True(mediator.Reconnect());
                // ReLoad after Reconnect still leaves a mediator that can send on the port.
                mediator.ReLoad();
                mediator.SendSync(route);
                Assert.Equal(Headers.GetHeader("Sync").Header, line.Read()[8]);
            }
            finally
            {
                // The serial port is shared: give it back to the collection's mediator.
                line.Mediator.ReLoad();
            }
        }

        [Fact]
        public void RoutesCollectionAndRouteAttributes()
        {
            // A section created in code gives an empty collection to fill, unrelated to any file.
            RoutesCollection routes = new RouteSection().Routes;
            Route first = new Route { Network = 3, Device = 1, Ack = true, Enabled = true };
            first.Path = new byte[] { 4, 7, 9 };
            routes.Add(first);
            routes.Add(new Route { Network = 3, Device = 2 });
            // 259 = 3 × 256 + 1: network in the high byte, device in the low byte.
            Assert.Equal(259, first.NetworkDeviceToShort);
            Assert.Equal(new byte[] { 4, 7, 9 }, first.Path);

            // Removal is by that combined key, so removing 259 deletes the first route.
            routes.Remove((short)259);
            Assert.Equal(2, Assert.Single(routes.Cast<Route>()).Device);
            // Key 1 matches no route, so the remaining route stays.
            routes.Remove((short)1);
            Assert.Single(routes.Cast<Route>());
            routes.Clear();
            Assert.Empty(routes.Cast<Route>());

            Route partial = new Route();
            partial.Path = new byte[] { 4, 0, 0 };
            Assert.Equal(new byte[] { 4, 0, 0 }, partial.Path);
            Assert.False(partial.Enabled);
            // A new route is disabled and sends one copy per try.
            Assert.Equal(1, partial.Seguidilla);

            // A route without timeout falls back to the "Timeout" setting.
            Assert.Equal(0, partial.Timeout);
            // With the route's Timeout at 0, the built message takes 300 from the setting.
            Assert.Equal(300, new Sync().Build(partial).Timeout);
            partial.Timeout = 50;
            Assert.Equal(50, new Sync().Build(partial).Timeout);
        }
    }
}
