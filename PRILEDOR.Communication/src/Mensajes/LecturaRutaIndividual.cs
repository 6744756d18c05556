/*
 * Builds a request to read one route's configuration. The only data byte is the destination, and
 * the header comes from the enum name with underscores turned into spaces.
 */
using PRILEDOR.Communication.Base;
using System;

namespace PRILEDOR.Communication.Mensajes
{

    public class LecturaRutaIndividual : LinkingMessage
    {
        public string HeaderName = Tramas.Lectura_Configuración_Ruta_Individual.ToString().Replace("_", " ");

        public LinkingMessage Build(Route device, byte destino)
        {
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);            
            Data.Data = new byte[] { destino };
            return this;
        }

        
    }
}
