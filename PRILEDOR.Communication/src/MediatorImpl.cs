/*
 * Runs a serial link to addressed devices and turns its traffic into ReceivedResponse events. Load
 * builds a SerialCommunicator from the SerialPort and Setting values, hooks
 * Communicator_DataReceived to it and connects. Each Send method builds a LinkingMessage with a
 * message-type class and passes it to the inherited Send; the result is raised on
 * OnReceivedAsyncResponseImpl only when it carries an error. Incoming frames first go through the
 * pending-message check under the messagesWaitingResponse lock. A frame that answers nothing
 * pending is then handled by its header: most such frames are acknowledged, and all of them are
 * forwarded except repeated alarms. Routes and lastResponses are keyed by a short packed from the
 * network and device numbers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Configuration;
using System.Data;
using System.Threading;
using PRILEDOR.Communication.Base;
using PRILEDOR.Communication.Serial;
using PRILEDOR.Utils.Logs;
using PRILEDOR.Utils.Configuration;
using PRILEDOR.Communication.Mensajes;

namespace PRILEDOR.Communication
{
    /// <summary>
    /// Send, Routes, Communicator, Headers, ACKHeader, LastResponse and messagesWaitingResponse are
    /// inherited from Mediator.
    /// </summary>
    public class MediatorImpl : Mediator
    {
        /// <summary>
        /// A subscriber must be attached before any frame arrives or any send fails. Only
        /// MediatorImpl_OnReceivedAsyncResponse checks this event for null; every other path
        /// invokes it directly.
        /// </summary>
        public event ReceivedAsyncResponse OnReceivedAsyncResponseImpl;

        /// <summary>
        /// Routes go in before the port opens, so frames arriving right after Connect already find
        /// their devices. AddRoute keeps the first route for each key.
        /// </summary>
        public MediatorImpl(List<Route> routes)
        {
            foreach (Route route in routes)
                AddRoute(route);

            Load();
        }

        /// <summary>
        /// Calls LoadDevices instead of taking a route list, then opens the port the same way.
        /// </summary>
        public MediatorImpl()
        {
            LoadDevices();
            Load();
        }

        /// <summary>
        /// Desconecta el puerto serie.
        /// </summary>
        public void Disconnect()
        {
            // Unsubscribing and closing are guarded separately, so a failure in one does not skip
            // the other; all errors are swallowed.
            try { OnReceivedAsyncResponse -= new ReceivedAsyncResponse(MediatorImpl_OnReceivedAsyncResponse); }
            catch { }

            try
            {
                // On the first Load no communicator has been assigned here yet, and any exception
                // from Close is absorbed.
                Communicator.Close();
            }
            catch { }
        }

        /// <summary>
        /// Reconecta el puerto serie.
        /// </summary>
        /// <returns></returns>
        public bool Reconnect()
        {
            try
            {
                // Disconnect removed the handler; it is subscribed again here, once.
                OnReceivedAsyncResponse -= new ReceivedAsyncResponse(MediatorImpl_OnReceivedAsyncResponse);
                OnReceivedAsyncResponse += new ReceivedAsyncResponse(MediatorImpl_OnReceivedAsyncResponse);
                // The cast holds because Load always assigns a SerialCommunicator. ReConnect runs
                // only when the adapter is closed.
                if (!((SerialCommunicator)Communicator).Adapter.IsOpen)
                    Communicator.ReConnect();

                // True also when the port was already open; any exception gives false.
                return true;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Recarga las configuraciones y levanta de nuevo el puerto serie.
        /// </summary>
        public void ReLoad()
        {
            // Goes through Load, so configuration is read again and a new communicator replaces
            // the old one.
            Load();
        }

        //Carga la configuración.
        private void Load()
        {
            // Disconnect first removes the handler and closes the old port, so the subscription
            // below is never doubled.
            Disconnect();

            OnReceivedAsyncResponse += new ReceivedAsyncResponse(MediatorImpl_OnReceivedAsyncResponse);
            // Cached for the inherited code; Headers.GetHeader looks headers up by display name,
            // as in Communicator_DataReceived.
            ACKHeader = Headers.GetHeader("ACK").Header;

            Communicator = new SerialCommunicator();
            ((SerialCommunicator)Communicator).CommPort = SerialPort.CommPort;
            ((SerialCommunicator)Communicator).BaudRate = Convert.ToInt32(SerialPort.BaudRate);
            ((SerialCommunicator)Communicator).DataBits = Convert.ToInt32(SerialPort.DataBits);
            ((SerialCommunicator)Communicator).Parity = SerialPort.Parity;
            ((SerialCommunicator)Communicator).StopBit = SerialPort.StopBit;
            // RoutingXmlPath and the addresses come from Setting; a missing or out-of-range
            // address makes Convert.ToByte throw, and Load stops before Connect.
            Communicator.RoutingXmlPath = Setting.GetConfiguration("RoutingXmlPath");
            Communicator.MyAddress = Convert.ToByte(Setting.GetConfiguration("MyAddress"));
            Communicator.MyNetWorAddress = Convert.ToByte(Setting.GetConfiguration("MyNetWorAddress"));
            ((SerialCommunicator)Communicator).OnDataReceived += new Base.Communicator.DataReceived(Communicator_DataReceived);

            ((SerialCommunicator)Communicator).Connect();
        }

        //Recibe las respuestas asincrónicas.
        private void MediatorImpl_OnReceivedAsyncResponse(ReceivedResponse response)
        {
            // A timeout comes here from a timer thread, where it is raised only to a subscriber.
            if (OnReceivedAsyncResponseImpl != null)
                OnReceivedAsyncResponseImpl(response);
        }

        //Recibe los datos.
        private void Communicator_DataReceived(LinkingResponse resp)
        {
            if (resp.Error == Errors.NoError)
            {
                // Every error-free frame is logged, including frames for other nodes. The ID is
                // the first two bytes of MessageID read with BitConverter.ToInt16, the same key
                // messagesWaitingResponse uses.
                File.Log4Info(GetType(), string.Format("{0}: RCV MSG ID: {1}, HEADER: {2}", DateTime.Now, BitConverter.ToInt16(resp.Data.MessageID, 0), resp.Data.Header));

                // Frames addressed elsewhere stop here after logging.
                if (resp.IsForMe())
                {
                    // A reply counts as the answer to a pending message only when both the ID and
                    // the expected header match; it is then removed so a repeated reply is not
                    // handled as an answer again. The lock is the one Send and the retry timer take.
                    bool answer;
                    lock (messagesWaitingResponse)
                    {
                        answer = messagesWaitingResponse.ContainsKey(BitConverter.ToInt16(resp.Data.MessageID, 0)) &&
                            messagesWaitingResponse[BitConverter.ToInt16(resp.Data.MessageID, 0)].Data.ExpectedHeader == resp.Data.Header;
                        if (answer)
                            messagesWaitingResponse.Remove(BitConverter.ToInt16(resp.Data.MessageID, 0));
                    }
                    if (answer)
                    {
                        // LastResponse is updated before subscribers see the reply.
                        LastResponse = resp;
                        OnReceivedAsyncResponseImpl(ReceivedResponse.GetDataResponse(resp));
                    }
                    else
                    {
                        // These four headers are unsolicited alarms. They are answered on a route
                        // built from the frame itself, so they are acknowledged even when the
                        // device is not in Routes.
                        if (resp.Data.Header == Headers.GetHeader("Alarma").Header ||
                            resp.Data.Header == Headers.GetHeader("Emergencia Médica").Header ||
                            resp.Data.Header == Headers.GetHeader("Sensor 24 horas").Header ||
                            resp.Data.Header == Headers.GetHeader("Alarma Domiciliaria").Header)
                        {
                            // Ack, device, network and path are copied from the incoming frame.
                            // AppSettings["Timeout"] gives 0 through Convert.ToInt32 when the key
                            // is missing.
                            Route route = new Route();
                            route.Ack = true;
                            route.Device = resp.SourceAddress;
                            route.Enabled = true;
                            route.Network = resp.NetworkNumber;
                            route.Path = resp.Route;
                            route.Timeout = Convert.ToInt32(ConfigurationManager.AppSettings["Timeout"]);

                            //Primero enviar el ACK para que el equipo no esté reenvíando la alarma.
                            SendAck(route, resp.Data.MessageID);


                            // The key packs network then device into two bytes. For network 2 and
                            // device 5, the bytes {2, 5} read as 0x0502, which is 1282 on a
                            // little-endian machine. An unknown source is still forwarded, marked
                            // IncomingFromNotRegistredDevice.
                            if (!Routes.ContainsKey(BitConverter.ToInt16(new byte[] { resp.NetworkNumber, resp.SourceAddress }, 0)))
                            {
                                resp.Error = Errors.IncomingFromNotRegistredDevice;
                                OnReceivedAsyncResponseImpl(ReceivedResponse.GetDataResponse(resp));
                            }
                            else if (!lastResponses.ContainsKey(resp.NetwrokDeviceToshort))
                            {
                                // lastResponses holds the last alarm message ID per device. The
                                // first alarm from a device is stored and forwarded.
                                lastResponses.Add(resp.NetwrokDeviceToshort, resp.Data.MessageIDToShort);
                                OnReceivedAsyncResponseImpl(ReceivedResponse.GetDataResponse(resp));
                            }
                            else if(lastResponses[resp.NetwrokDeviceToshort] != resp.Data.MessageIDToShort)
                            {
                                // A repeat with the same ID is acknowledged but not forwarded. For
                                // example, a device resending ID 17 after losing the ACK produces
                                // no second event.
                                lastResponses[resp.NetwrokDeviceToshort] = resp.Data.MessageIDToShort;
                                OnReceivedAsyncResponseImpl(ReceivedResponse.GetDataResponse(resp));
                            }
                                
                            // Set for every alarm frame, duplicates and unregistered devices
                            // included.
                            LastResponse = resp;
                        }

                        // These are separate if statements, so each header below is compared even
                        // after an alarm branch ran.
                        if (resp.Data.Header == Headers.GetHeader("Error de Memoria IC2").Header)
                        {
                            LastResponse = resp;
                            OnReceivedAsyncResponseImpl(ReceivedResponse.GetDataResponse(resp));
                        }

                        if (resp.Data.Header == Headers.GetHeader("Error RX Marx").Header)
                        {
                            LastResponse = resp;
                            OnReceivedAsyncResponseImpl(ReceivedResponse.GetDataResponse(resp));
                        }

                        if (resp.Data.Header == Headers.GetHeader("Proceso Completado").Header)
                        {
                            LastResponse = resp;
                            // Unlike alarms, this path and the ones below take the ACK route from
                            // Routes. The dictionary indexer throws KeyNotFoundException for a
                            // source that is not registered.
                            SendAck(Routes[BitConverter.ToInt16(new byte[] { resp.NetworkNumber, resp.SourceAddress }, 0)], resp.Data.MessageID);
                            OnReceivedAsyncResponseImpl(ReceivedResponse.GetDataResponse(resp));
                        }

                        // Acknowledged and forwarded without updating LastResponse.
                        if (resp.Data.Header == Headers.GetHeader("Enviar Comandos").Header)
                        {
                            SendAck(Routes[BitConverter.ToInt16(new byte[] { resp.NetworkNumber, resp.SourceAddress }, 0)], resp.Data.MessageID);
                            OnReceivedAsyncResponseImpl(ReceivedResponse.GetDataResponse(resp));
                        }

                        if (resp.Data.Header == Headers.GetHeader("Configuración Entradas Mirror II").Header)
                        {
                            SendAck(Routes[BitConverter.ToInt16(new byte[] { resp.NetworkNumber, resp.SourceAddress }, 0)], resp.Data.MessageID);
                            // Mirror II configuration replies are forwarded through
                            // GetDataResponseWithCRC instead of GetDataResponse.
                            OnReceivedAsyncResponseImpl(ReceivedResponse.GetDataResponseWithCRC(resp));
                        }

                        if (resp.Data.Header == Headers.GetHeader("Configuración Rutas Mirror II").Header)
                        {
                            SendAck(Routes[BitConverter.ToInt16(new byte[] { resp.NetworkNumber, resp.SourceAddress }, 0)], resp.Data.MessageID);
                            OnReceivedAsyncResponseImpl(ReceivedResponse.GetDataResponseWithCRC(resp));
                        }
                    }
                }
            }
            else
                File.Log4Info(GetType(), string.Format("RCV ERROR: {0}", resp.Error));
        }

        
        /// <summary>
        /// Sends without waiting for a reply and passes 1 and 1 as Send's extra arguments. In the
        /// SendStatusLecture overload those two places carry a try count and message.Seguidilla.
        /// </summary>
        public void SendSyncTransmisor(Route destination, UInt16 sync)
        {
            SyncronismoTransmisor messageType = new SyncronismoTransmisor();
            LinkingMessage message = messageType.Build(destination, sync);
            message.WaitResponse = false;
            ReceivedResponse response = Send(message, 1, 1);

            // Error is a string here, so it is compared with the enum name. A failed send reaches
            // subscribers on the same event as device replies.
            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Fire-and-forget like SendSyncTransmisor. Communicator_DataReceived calls this before
        /// forwarding a frame, so the device stops resending.
        /// </summary>
        public void SendAck(Route destination, byte[] msgID)
        {
            ACK messageType = new ACK();
            LinkingMessage message = messageType.Build(destination, msgID);
            message.WaitResponse = false;

            ReceivedResponse response = Send(message, 1, 1);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Takes no Route; the network goes in through NetworkAddress before Build, which receives
        /// only the device address.
        /// </summary>
        public void SendAddressAssigner(byte network, byte address)
        {
            AddressAssigner messageType = new AddressAssigner();
            messageType.NetworkAddress = network;
            LinkingMessage message = messageType.Build(address);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// The reply, if any, arrives later through Communicator_DataReceived, as for the other
        /// waiting sends below.
        /// </summary>
        public void SendNetworkAddressAssigner(Route destination, byte newNetwork)
        {
            NetworkAddressAssigner messageType = new NetworkAddressAssigner();
            LinkingMessage message = messageType.Build(destination, newNetwork);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// The nine bytes are passed to ConfigurationParameters.Build in the order given.
        /// </summary>
        public void SendConfigurationParameters(Route destination, byte road1, byte road2, byte road3, byte dest, byte ackwait, byte ackmake, byte eventsequence, byte ackenabled)
        {
            ConfigurationParameters messageType = new ConfigurationParameters();
            LinkingMessage message = messageType.Build(destination, road1, road2, road3, dest, ackwait, ackmake, eventsequence, ackenabled);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Uses Send's default arguments; only an immediate error is raised here.
        /// </summary>
        public void SendSync(Route destination)
        {
            Sync messageType = new Sync();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// The two 16-bit times are passed to Build as ushort values.
        /// </summary>
        public void SendSyncronismoID1(Route destination, UInt16 time1, UInt16 time2)
        {
            SyncronismoID1 messageType = new SyncronismoID1();
            LinkingMessage message = messageType.Build(destination, time1, time2);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Asks the device for its configuration; the data comes back asynchronously.
        /// </summary>
        public void SendConfigurationLecture(Route destination)
        {
            ConfigurationLecture messageType = new ConfigurationLecture();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        public void SendTimeRELEAssigner(Route destination, UInt16 time1, UInt16 time2)
        {
            TimeRELEAssigner messageType = new TimeRELEAssigner();
            // Unlike SendSyncronismoID1, the times become two bytes each through
            // BitConverter.GetBytes, in machine byte order. For example, 300 becomes {0x2C, 0x01}
            // on a little-endian machine.
            LinkingMessage message = messageType.Build(destination, BitConverter.GetBytes(time1), BitConverter.GetBytes(time2));
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }
        /// <summary>
        /// Requests the relay times written by SendTimeRELEAssigner.
        /// </summary>
        public void SendTimeRELELecture(Route destination)
        {
            TimeRELELecture messageType = new TimeRELELecture();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        public void SendCommand(Route destination, byte rele1, byte rele2, bool ack)
        {
            SendCommand messageType = new SendCommand();
            // The two relay values are packed into one byte as rele2 * 4 + rele1. For example,
            // rele1 1 and rele2 2 give 9. Convert.ToByte throws once the sum passes 255, for
            // example when rele2 is 64.
            LinkingMessage message = messageType.Build(destination, Convert.ToByte((rele2 * 4) + rele1));
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        public void SendStatusLecture(Route destination, byte tryTimes)
        {
            StatusLecture messageType = new StatusLecture();
            LinkingMessage message = messageType.Build(destination);
            // Lets the caller set the try count; the other argument comes from the built message's
            // Seguidilla.
            ReceivedResponse response = Send(message, tryTimes, message.Seguidilla);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }
        
        /// <summary>
        /// Same request with Send's default retry arguments.
        /// </summary>
        public void SendStatusLecture(Route destination)
        {
            StatusLecture messageType = new StatusLecture();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        public void SendAltaControl(Route destination, Control control)
        {
            // Registers the destination, so later frames from it pass the Routes lookups in
            // Communicator_DataReceived. An existing entry for the same key is kept.
            if (!Routes.ContainsKey(destination.NetworkDeviceToShort))
                Routes.Add(destination.NetworkDeviceToShort, destination);

            AltaControl messageType = new AltaControl();
            LinkingMessage message = messageType.Build(destination, control);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        public void SendBajaControl(Route destination, Control control)
        {
            // Same registration as SendAltaControl before the removal message goes out.
            if (!Routes.ContainsKey(destination.NetworkDeviceToShort))
                Routes.Add(destination.NetworkDeviceToShort, destination);

            BajaControl messageType = new BajaControl();
            LinkingMessage message = messageType.Build(destination, control);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Each of the three slots carries a destination, three flags and an output number, passed
        /// to Build in order.
        /// </summary>
        public void SendConfigurationInputsMirrorII(Route destination,
                                                    byte input,
                                                    byte dest1, bool ack1, bool func1, bool sync1, byte output1,
                                                    byte dest2, bool ack2, bool func2, bool sync2, byte output2,
                                                    byte dest3, bool ack3, bool func3, bool sync3, byte output3)
        {

            ConfigurationInputsMirrorII messageType = new ConfigurationInputsMirrorII();
            LinkingMessage message = messageType.Build(destination, input,
                                                    dest1, ack1, func1, sync1, output1,
                                                    dest2, ack2, func2, sync2, output2,
                                                    dest3, ack3, func3, sync3, output3);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Reads back what SendConfigurationInputsMirrorII writes; the reply takes the
        /// GetDataResponseWithCRC path.
        /// </summary>
        public void SendConfigurationInputsMirrorIILecture(Route destination)
        {
            ConfigurationInputsMirrorIILecture messageType = new ConfigurationInputsMirrorIILecture();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// outputsync is passed to Build as given.
        /// </summary>
        public void SendConfigurationOutputsMirrorIII(Route destination, byte output, byte outputstate, byte[] outputsync)
        {
            ConfigurationOutputsMirrorIII messageType = new ConfigurationOutputsMirrorIII();
            LinkingMessage message = messageType.Build(destination, output, outputstate, outputsync);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        public void SendConfigurationOutputsMirrorIIILecture(Route destination)
        {
            ConfigurationOutputsMirrorIIILecture messageType = new ConfigurationOutputsMirrorIIILecture();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }


        /// <summary>
        /// Writes three roads and a destination; SendConfiguracionRutas builds the same message.
        /// </summary>
        public void SendConfigurationRoutesMirrorII(Route destination, byte road1, byte road2, byte road3, byte dest)
        {
            ConfigurationRoutesMirrorII messageType = new ConfigurationRoutesMirrorII();
            LinkingMessage message = messageType.Build(destination, road1, road2, road3, dest);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        public void SendConfigurationRoutesMirrorIILecture(Route destination)
        {
            ConfigurationRoutesMirrorIILecture messageType = new ConfigurationRoutesMirrorIILecture();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Reads the configuration of one input, selected by entrada.
        /// </summary>
        public void SendLecturaConfiguracionEntradaIndividual(Route destination, byte entrada)
        {
            LecturaEntradasIndividuales messageType = new LecturaEntradasIndividuales();
            LinkingMessage message = messageType.Build(destination, entrada);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Same as the input read, but for one output; the parameter keeps the name entrada.
        /// </summary>
        public void SendLecturaConfiguracionSalidaIndividual(Route destination, byte entrada)
        {
            LecturaSalidasIndividuales messageType = new LecturaSalidasIndividuales();
            LinkingMessage message = messageType.Build(destination, entrada);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        public void SendLecturaConfiguracionEntradas(Route destination)
        {
            LecturaEntradas messageType = new LecturaEntradas();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Like the other sends here, a failure is only reported through the event.
        /// </summary>
        public void SendResetRutas(Route destination)
        {
            ResetRutas messageType = new ResetRutas();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        public void SendLecturaConfiguracionSalidas(Route destination)
        {
            LecturaSalidas messageType = new LecturaSalidas();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Builds the same ConfigurationInputsMirrorII message as SendConfigurationInputsMirrorII.
        /// </summary>
        public void SendConfigurationInputsID(Route destination,
                                                    byte input,
                                                    byte dest1, bool ack1, bool func1, bool sync1, byte output1,
                                                    byte dest2, bool ack2, bool func2, bool sync2, byte output2,
                                                    byte dest3, bool ack3, bool func3, bool sync3, byte output3)
        {

            ConfigurationInputsMirrorII messageType = new ConfigurationInputsMirrorII();
            LinkingMessage message = messageType.Build(destination, input,
                                                    dest1, ack1, func1, sync1, output1,
                                                    dest2, ack2, func2, sync2, output2,
                                                    dest3, ack3, func3, sync3, output3);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }


        /// <summary>
        /// Builds the same ConfigurationOutputsMirrorIII message as
        /// SendConfigurationOutputsMirrorIII.
        /// </summary>
        public void SendConfigurationOutputsOD(Route destination, byte output, byte outputstate, byte[] outputsync)
        {
            ConfigurationOutputsMirrorIII messageType = new ConfigurationOutputsMirrorIII();
            LinkingMessage message = messageType.Build(destination, output, outputstate, outputsync);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }
        
        public void SendLecturaRutas(Route destination)
        {
            LecturaRutas messageType = new LecturaRutas();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// destino selects which stored route the device reports.
        /// </summary>
        public void SendLecturaRutaIndividual(Route destination, byte destino)
        {
            LecturaRutaIndividual messageType = new LecturaRutaIndividual();
            LinkingMessage message = messageType.Build(destination, destino);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Builds the same ConfigurationRoutesMirrorII message as SendConfigurationRoutesMirrorII.
        /// </summary>
        public void SendConfiguracionRutas(Route destination, byte road1, byte road2, byte road3, byte dest)
        {
            ConfigurationRoutesMirrorII messageType = new ConfigurationRoutesMirrorII();
            LinkingMessage message = messageType.Build(destination, road1, road2, road3, dest);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// SendDesconectarse below mirrors this with a Desconectarse message.
        /// </summary>
        public void SendConectarse(Route destination)
        {
            Conectarse messageType = new Conectarse();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        public void SendDesconectarse(Route destination)
        {
            Desconectarse messageType = new Desconectarse();
            LinkingMessage message = messageType.Build(destination);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }



        /// <summary>
        /// The flags are filtered before Build: when energia is true, bajoConsumo is sent as false;
        /// when aviso is false, limTx and bateria are both sent as false. For example, energia true
        /// and bajoConsumo true send false.
        /// </summary>
        public void SendBateriaBajaID2(Route destination, ushort cantTx, ushort limiteTx, bool energia, bool bajoConsumo, bool aviso, bool limTx, bool bateria, byte tiempoDespierto, byte vrcon)
        {
            BateriaBajaID2 messageType = new BateriaBajaID2();
            LinkingMessage message = messageType.Build(destination, cantTx, limiteTx, (energia)? false:bajoConsumo, (aviso)?limTx:false,  (aviso)?bateria:false, tiempoDespierto, vrcon);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }

        /// <summary>
        /// Carries only the awake time.
        /// </summary>
        public void SendBateriaBajaID2Low(Route destination, byte tiempoDespierto)
        {
            BateriaBajaID2Low messageType = new BateriaBajaID2Low();
            LinkingMessage message = messageType.Build(destination, tiempoDespierto);
            ReceivedResponse response = Send(message);

            if (response.Error != Errors.NoError.ToString())
                OnReceivedAsyncResponseImpl(response);
        }
        
        /// <summary>
        /// The first route stored for a network and device pair wins; later routes with the same
        /// key are ignored.
        /// </summary>
        public void AddRoute(Route route)
        {
            if (!Routes.ContainsKey(route.NetworkDeviceToShort))
                Routes.Add(route.NetworkDeviceToShort, route);
        }
    }
}
