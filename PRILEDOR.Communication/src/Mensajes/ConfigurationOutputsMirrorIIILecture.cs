/*
 * Builds a request to read the Mirror III output configuration. It carries no payload, only the
 * header derived from the enum name with underscores turned into spaces.
 */
using PRILEDOR.Communication.Base;
using System;

namespace PRILEDOR.Communication.Mensajes
{

    public class ConfigurationOutputsMirrorIIILecture : LinkingMessage
    {

        public string HeaderName = Tramas.Lectura_Configuración_Salidas_Mirror_III.ToString().Replace("_", " ");

        public LinkingMessage Build(Route device)
        {
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            return this;
        }
    }
}
