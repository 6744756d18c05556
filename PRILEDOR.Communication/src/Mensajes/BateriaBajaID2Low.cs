/*
 * Builds a "Bateria Baja ID2 Low" frame whose payload is a single byte, tiempoDespierto, sent with
 * the route and its Seguidilla.
 */
using PRILEDOR.Communication.Base;
using System;
using System.Collections.Generic;

namespace PRILEDOR.Communication.Mensajes
{

    public class BateriaBajaID2Low : LinkingMessage
    {

        public string HeaderName = Tramas.Bateria_Baja_ID2_Low.ToString().Replace("_", " ");

        public LinkingMessage Build(Route device, byte tiempoDespierto)
        {
            Seguidilla = device.Seguidilla;
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            
            // A list holding one byte is used here, which gives the same result as a one-element
            // array.
            List<byte> lst = new List<byte>();
            lst.Add(tiempoDespierto);
            Data.Data = lst.ToArray();
            
            return this;
        }
    }

}
