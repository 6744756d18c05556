/*
 * Builds a "Configuración Salidas Mirror III" frame. The four-byte payload is the output, its
 * state, and the first two bytes of outputsync.
 */
using PRILEDOR.Communication.Base;
using System;
namespace PRILEDOR.Communication.Mensajes
{

    public class ConfigurationOutputsMirrorIII : LinkingMessage
    {

        public string HeaderName = Tramas.Configuración_Salidas_Mirror_III.ToString().Replace("_", " ");

        public LinkingMessage Build(Route device, byte ouput, byte outputstate, byte[] outputsync)
        {
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            // outputsync must have at least two elements, or this throws. Any elements after the
            // second are ignored.
            Data.Data = new byte[] { ouput, outputstate, outputsync[0], outputsync[1] };
            return this;
        }
    }
}
