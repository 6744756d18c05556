/*
 * Builds a request to read one output's configuration. Although the parameter is named entrada, it
 * is sent as the only data byte, under a header derived from the enum name.
 */
using PRILEDOR.Communication.Base;
using System;

namespace PRILEDOR.Communication.Mensajes
{

    public class LecturaSalidasIndividuales : LinkingMessage
    {

        public string HeaderName = Tramas.Lectura_Configuración_Salidas_Individual_OD.ToString().Replace("_", " ");
        
        public LinkingMessage Build(Route device, byte entrada)
        {
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            Data.Data = new byte[] { entrada };
            return this;
        }

        
    }
}
