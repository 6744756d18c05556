/*
 * Builds a "Configuración de Parámetros" frame for a route, copying its Seguidilla. The payload is
 * eight bytes in parameter order: three roads, dest, ackwait, ackmake, eventsequence and
 * ackenabled.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{

    public class ConfigurationParameters : LinkingMessage
    {
        public string HeaderName = "Configuración de Parámetros";

        public LinkingMessage Build(Route device, byte road1, byte road2, byte road3, byte dest, byte ackwait, byte ackmake, byte eventsequence, byte ackenabled)
        {
            Seguidilla = device.Seguidilla;
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            // The byte order here is the wire order, so reordering the parameters or the array
            // changes what the device reads.
            Data.Data = new byte[] { road1,
                                    road2,
                                    road3,
                                    dest,
                                    ackwait,
                                    ackmake,
                                    eventsequence,
                                    ackenabled
            };
            return this;
        }
    }
}
