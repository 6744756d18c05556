/*
 * Builds a request to read all route configurations. It has no payload, and its header comes from
 * the enum name with underscores turned into spaces.
 */
using PRILEDOR.Communication.Base;
using System;

namespace PRILEDOR.Communication.Mensajes
{

    public class LecturaRutas : LinkingMessage
    {
        public string HeaderName = Tramas.Lectura_Configuración_Rutas.ToString().Replace("_", " ");

        public LinkingMessage Build(Route device)
        {
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            return this;
        }

        
    }
}
