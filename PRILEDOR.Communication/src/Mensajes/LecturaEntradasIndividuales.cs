/*
 * Builds a request to read a single input's configuration. The only data byte is the input number,
 * and the header comes from the enum name with underscores turned into spaces.
 */
using PRILEDOR.Communication.Base;
using System;

namespace PRILEDOR.Communication.Mensajes
{

    public class LecturaEntradasIndividuales : LinkingMessage
    {

        public string HeaderName = Tramas.Lectura_Configuración_Entradas_Individual_ID.ToString().Replace("_", " ");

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
