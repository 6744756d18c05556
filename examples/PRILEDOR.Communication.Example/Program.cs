/*
 * Demonstrates MediatorImpl against real units. It subscribes one handler that prints every raised
 * response, then takes the routes from the shared section. It sends a series of requests to the
 * first route, each followed by a one-second pause, and a Sync to a second route if the section
 * has one. The replies, timeouts and alarms arrive on the handler while Main sleeps, and Main ends
 * by disconnecting.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PRILEDOR.Communication;
using PRILEDOR.Communication.Base;
using PRILEDOR.Utils.Converters;

namespace PRILEDOR.Communication.Example
{
    /// <summary>
    /// Sends a few requests to the units of the customRoutes section and prints every reply,
    /// timeout and alarm that MediatorImpl raises.
    /// </summary>
    class Program
    {
        static void Main()
        {
            MediatorImpl mediator = new MediatorImpl();
            mediator.OnReceivedAsyncResponseImpl += Mediator_OnReceivedAsyncResponseImpl;

            List<Route> routes = new List<Route>();
            // Copied into a list so the first and second routes can be taken by position;
            // routes[0] throws if the section lists none.
            foreach (Route route in Mediator.section.Routes)
                routes.Add(route);
            Route unit = routes[0];

            Enviar("Sync", () => mediator.SendSync(unit));
            Enviar("Lectura de Estados de Entradas y Salidas", () => mediator.SendStatusLecture(unit));
            Enviar("Configuración de Tiempos RELE 1500 / 3000", () => mediator.SendTimeRELEAssigner(unit, 1500, 3000));
            Enviar("Lectura de Tiempos RELE", () => mediator.SendTimeRELELecture(unit));
            Enviar("Enviar Comandos", () => mediator.SendCommand(unit, 1, 2, true));
            Enviar("Alta Control 10.0.0.7", () => mediator.SendAltaControl(unit, new Control { DireccionToString = "10.0.0.7", Habilitado = true, Sirena = true }));
            // This request takes two plain numbers instead of a Route.
            Enviar("Asignación de Dirección de Equipo 6", () => mediator.SendAddressAssigner(1, 6));
            if (routes.Count > 1)
                Enviar("Sync a la unidad " + routes[1].Device + ", que no responde", () => mediator.SendSync(routes[1]));

            // The last request to a silent unit times out after TryTimes sends, 3 × timeout apart.
            Thread.Sleep(5000);
            // Called only after the final wait, so pending retries and the last timeout can still
            // be printed.
            mediator.Disconnect();
        }

        /// <summary>
        /// Prints the description, sends, then waits a second so that the replies appear after the
        /// request they answer.
        /// </summary>
        static void Enviar(string descripcion, Action send)
        {
            Console.WriteLine("-> " + descripcion);
            send();
            Thread.Sleep(1000);
        }

        static void Mediator_OnReceivedAsyncResponseImpl(ReceivedResponse response)
        {
            // Data is shown through ArrayConverters.ToString, since printing the byte array
            // directly would show only its type name.
            Console.WriteLine("<- Error: {0}, Header: {1}, Source: {2}, Network: {3}, Data: {4}",
                response.Error, response.Header, response.Source, response.Network, ArrayConverters.ToString(response.Data));
        }
    }
}
